/*
 * Adds header, link, warning and disclaimer texts with their styles to the tracking exercises view
 * model. Also defines the item model for one exercise row. Each item subscribes to two messenger
 * messages: a started message for its workout supplies the user-workout key, and completion
 * messages matching both its exercise id and that key update Completed. Every item must receive
 * OnFinished to drop its subscriptions.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Messages;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    public partial class StrengthWorkoutTrackingExercisesViewModel : IDataSourceViewModel
    {
        public string HeaderText { get; private set; } = "";
        public string Link { get; private set; } = "";

        public string WarningMessageText { get; private set; } = "Warning message text is limited to a five line box. For more information, see support.";
        public string DisclaimerMessageText { get; private set; } = "Disclaimer message text is limited to five lines.";

        public XStyle WarningMessageStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Yellow,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Medium,
            Size = 15,
        };

        public XStyle WarningLinkStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Medium,
            Size = 15,
        };
        
        public XStyle DisclaimerMessageStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Gray11,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Medium,
            Size = 15,
        };
    }

    /// <summary>
    /// One exercise row. Its Completed state follows completion messages for its exercise and its
    /// user-workout key.
    /// </summary>
    public class StrengthWorkoutExerciseItemModel : AlbevanViewModel
    {
        /// <summary>
        /// Weak, so an item does not keep the list that created it alive.
        /// </summary>
        private readonly System.WeakReference _weakModel;
        private readonly IMvxMessenger _messenger;
        private readonly int _workoutId;
        /// <summary>
        /// Completion messages are matched against this key. It is replaced when a started message
        /// for this workout arrives.
        /// </summary>
        private string _userWorkoutKey;
        private bool _workoutStarted;
        private readonly MvxSubscriptionToken _onWorkoutIsStartedSubscriptionToken;
        private readonly MvxSubscriptionToken _onExerciseDidCompleteChangedMessageSubscriptionToken;

        public static bool IsInPageTransition { get; private set; }

        /// <summary>
        /// Returns null when no reference was given, when the target has been collected, or when
        /// the target is not a StrengthWorkoutTrackingExercisesViewModel.
        /// </summary>
        public StrengthWorkoutTrackingExercisesViewModel ParentModel
        {
            get
            {
                if (_weakModel == null || !_weakModel.IsAlive) { return null; }

                return _weakModel.Target as StrengthWorkoutTrackingExercisesViewModel;
            }
        }

        public int ExerciseID { get; private set; }
        public string Name { get; private set; }
        public string ThumbnailURL { get; private set; }
        public bool Completed { get; private set; }

        
        public XStyle PressedOverlayStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent30,
        };
        
        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17,
        };

        /// <summary>
        /// The row is considered started when IsEmpty reports the key as not empty. An exercise
        /// without a video gets an empty thumbnail URL before ToThumbnailUrl converts it. The
        /// subscriptions made here stay active until OnFinished.
        /// </summary>
        public StrengthWorkoutExerciseItemModel(System.WeakReference weakParent, IMvxMessenger messenger, DBExercise e, int workoutID, string userWorkoutKey, bool userExerciseCompleted)
        {
            _weakModel = weakParent;
            _messenger = messenger;
            _workoutId = workoutID;
            _userWorkoutKey = userWorkoutKey;
            ExerciseID = e.Id;
            _workoutStarted = !userWorkoutKey.IsEmpty();
            Name = e.Name;
            var thumbUrl = e.Video != null ? e.Video.ThumbUrl : string.Empty;
            ThumbnailURL = thumbUrl.ToThumbnailUrl();
            Completed = userExerciseCompleted;

            _onWorkoutIsStartedSubscriptionToken = _messenger.Subscribe<WorkoutIsStartedMessage>(OnWorkoutIsStarted);
            _onExerciseDidCompleteChangedMessageSubscriptionToken = _messenger.Subscribe<ExerciseDidCompleteChangedMessage>(OnCompletedChanged);
        }

        /// <summary>
        /// Ignores other workouts and takes the new user-workout key from the message.
        /// </summary>
        private void OnWorkoutIsStarted(WorkoutIsStartedMessage message)
        {
            if (_workoutId != message.WorkoutID)
            {
                return;
            }

            SetWorkoutIsStarted(message.UserWorkoutKey);
        }

        /// <summary>
        /// Only the key and the started flag change; Completed is left as is and no notification is
        /// raised.
        /// </summary>
        public void SetWorkoutIsStarted(string userWorkoutKey)
        {
            _workoutStarted = true;
            _userWorkoutKey = userWorkoutKey;
        }

        /// <summary>
        /// Example: an item for exercise 12 with key "k" accepts (12, "k", true) and becomes
        /// completed, but ignores (12, "other", true) and (13, "k", true).
        /// </summary>
        private void OnCompletedChanged(ExerciseDidCompleteChangedMessage message)
        {
            if (message.ExerciseID != ExerciseID || message.UserWorkoutKey != _userWorkoutKey)
            {
                return;
            }

            Completed = message.DidComplete;
            // Completed has an auto-implemented setter with no notification, so the change is
            // raised here.
            RaisePropertyChanged(() => Completed);
        }

        /// <summary>
        /// Removes both subscriptions taken in the constructor.
        /// </summary>
        public override void OnFinished()
        {
            base.OnFinished();

            if (_onWorkoutIsStartedSubscriptionToken != null)
            {
                _messenger.Unsubscribe<WorkoutIsStartedMessage>(_onWorkoutIsStartedSubscriptionToken);
            }

            if (_onExerciseDidCompleteChangedMessageSubscriptionToken != null)
            {
                _messenger.Unsubscribe<ExerciseDidCompleteChangedMessage>(_onExerciseDidCompleteChangedMessageSubscriptionToken);
            }
        }
    }
}
