/*
 * Represents one favorited workout in a list, built either from a stored workout or from a cardio
 * zone workout template, and lets the user open it or toggle it for deletion. Both public
 * constructors chain to a private one that sets the shared fields, creates the empty Tags list and
 * wires the two commands, and then fill in the time-and-difficulty text and the tags from their
 * source. Type, fixed at construction, later chooses the navigation target in View. Mark flips
 * MarkedForDelete and publishes a WorkoutMarkedMessage carrying this item, its type, its id and
 * the new flag.
 */
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.ViewModels;
using System;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites.Messages;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Commands;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites
{
    public class FavoriteWorkoutItemModel
        : AlbevanViewModel
    {
        private bool _markedForDelete = false;

        private List<PoolItem> _tags;

        /// <summary>
        /// Only the template constructor sets this, and it gets the same value as ID; for stored
        /// workouts it stays 0, and it is read only by the Cardio case of View.
        /// </summary>
        private readonly int _cardioZoneWorkoutTemplateId;
        public XStyle NameLabelStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Bold,
            Size = 12
        };
        private readonly IMvxMessenger _messenger = null;

        /// <summary>
        /// This runs before the body of either public constructor, so Tags is already an empty list
        /// when SetTags adds to it.
        /// </summary>
        private FavoriteWorkoutItemModel(IMvxMessenger messenger, int id, string name, WorkoutType type, DateTime dateFavavorited)
        {
            _messenger = messenger;

            ID = id;
            Name = name;
            DateFavorited = dateFavavorited;
            Type = type;

            Tags = new List<PoolItem>();
            ViewCommand = new AlbevanCommand(View);
            MarkCommand = new AlbevanCommand(Mark);
        }

        public FavoriteWorkoutItemModel(IMvxMessenger messenger, DBWorkout workout)
            :this(messenger,workout.Id, workout.Name, WorkoutType.Strength, workout.DateFavorited)
        {
            SetTimeAndDifficulty(workout);
            SetTags(workout);

            // Records whose Type is 3 start as Strength but are switched here to WithoutHR, which
            // View sends to the no-heart-rate cardio screen instead of strength details; their
            // tags stay those of a strength workout.
            if (workout.Type == 3)
            {
                Type = WorkoutType.WithoutHR;
            }
        }

        public FavoriteWorkoutItemModel(IMvxMessenger messenger, DBZoneWorkoutTemplate workoutTemplate)
            : this(messenger,workoutTemplate.Id, workoutTemplate.WorkoutName, WorkoutType.Cardio, workoutTemplate.DateFavorited)
        {

            _cardioZoneWorkoutTemplateId = workoutTemplate.Id;
            SetTimeAndDifficulty(workoutTemplate);
            SetTags(workoutTemplate);
        }

        public int ID { get; }
        public string Name { get; }
        public string TimeAndDifficulty { get; private set; }
        public DateTime DateFavorited { get; }
        public WorkoutType Type { get; }
        public List<PoolItem> Tags
        {
            get { return _tags; }
            set
            {
                _tags = value;
                RaisePropertyChanged(() => Tags);
            }
        }

        public ICommand ViewCommand { get; }
        public ICommand MarkCommand { get; }
        public bool MarkedForDelete
        {
            get { return _markedForDelete; }
            set
            {
                _markedForDelete = value;
                RaisePropertyChanged(() => MarkedForDelete);
            }
        }


        public XStyle TimeAndDifficultyStyle
        {
            get { return AppRes.Styles.Caption2; }
        }
        public XStyle LayoutStyle
        {
            get { return AppRes.StyleGuide.SingleLineLayoutItemStyle; }
        }
        public XColor DividerColor
        {
            get { return AppRes.ColorGuide.Gray10; }
        }

        private void SetTimeAndDifficulty(DBWorkout workout)
        {
            var durationTag = workout.Tags.FirstOrDefault(t => t.type == Constants.DIFFICULTY_TAG_NAME);
            // Uses the first difficulty tag: a Duration of "45" with a tag value of Hard gives "45
            // min - Hard", while without the tag the Duration text is used as it is, with no unit
            // appended.
            if (durationTag != null)
            {
                TimeAndDifficulty = string.Format("{0} min - {1}", workout.Duration, durationTag.value);
            }
            else
            {
                TimeAndDifficulty = workout.Duration;
            }

            RaisePropertyChanged(() => TimeAndDifficulty);
        }

        /// <summary>
        /// Duration is divided by 60 before formatting, so a template Duration of 1800 shows as "30
        /// min".
        /// </summary>
        private void SetTimeAndDifficulty(DBZoneWorkoutTemplate workoutTemplate)
        {
            TimeAndDifficulty = string.Format("{0} min", workoutTemplate.Duration / 60);
        }
        
        private void SetTags(DBWorkout workout)
        {
            var muscleGroupTag = workout.Tags.FirstOrDefault(t => t.type == Constants.MUSCLE_GROUP_TAG_NAME);

            if (muscleGroupTag != null)
            {
                Tags.Add(PoolItem.Focus(muscleGroupTag.value));
            }


            Tags.Add(PoolItem.Category(WorkoutType.Strength));
        }

        /// <summary>
        /// Templates get no tags from their source here, so every one gets the same total-body
        /// focus tag followed by the Cardio category tag.
        /// </summary>
        private void SetTags(DBZoneWorkoutTemplate workoutTemplate)
        {
            Tags.Add(PoolItem.Focus(AppRes.Strings.TotalBodyTag));
            Tags.Add(PoolItem.Category(WorkoutType.Cardio));
        }

        private void View()
        {
            // Each type opens a different screen with a different id source; a Type outside the
            // three handled values throws NotSupportedException naming the enum value.
            switch (Type)
            {
                case WorkoutType.Cardio:
                    // Cardio templates open CardioWorkoutViewModel but pass the no-heart-rate
                    // screen's parameter type, filled with the template id.
                    var c = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr { Id = _cardioZoneWorkoutTemplateId ,ActivityType= -1 };
                    NavigationService.Navigate<CardioWorkoutViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(c); 
                    break;
                case WorkoutType.WithoutHR:
                    var g = new CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr { Id = ID,ActivityType = -1 };
                    NavigationService.Navigate<CardioWorkoutWithoutHRViewModel, CardioWorkoutWithoutHRViewModel.CardioWorkoutParametr>(g);
                    break;
                case WorkoutType.Strength:
                    var p = new StrengthWorkoutDetailsViewModel.Parameters { WorkoutId = ID };
                    NavigationService.Navigate<StrengthWorkoutDetailsViewModel, StrengthWorkoutDetailsViewModel.Parameters>(p);
                    break;
                default:
                    throw new NotSupportedException(string.Format("{0}.{1} is not supported.", typeof(WorkoutType).Name, Type.ToString()));
            }
           
        }

        private void Mark()
        {
            // The flag is flipped before publishing so the message carries the new state; calling
            // Mark twice restores the flag and publishes a second message with false.
            MarkedForDelete = !MarkedForDelete;
            _messenger.Publish(
                new WorkoutMarkedMessage(
                    this, Type, ID, MarkedForDelete));
        }
        


    }
}
