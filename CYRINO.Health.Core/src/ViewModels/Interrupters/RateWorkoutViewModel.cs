/*
 * Screen shown after a workout that collects a numeric rating and a free-text comment, then closes
 * and hands both back to the caller as a RateStateInfoResult. Both values are written to the
 * MvvmCross bundle on save and read back on reload, so they survive the view model being
 * recreated. The texts and lazily cached XStyle objects it exposes are for the view to bind to.
 * The BottomNavigation attribute ties the screen to the training tab.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels.Interrupters
{
    [BottomNavigation(TabBarType.Training)]
    public class RateWorkoutViewModel : AlbevanViewModelResult<RateStateInfoResult>
        , IInterruptionDialogNavigation
    {
        public RateWorkoutViewModel()
        {
            // The comment starts as an empty string rather than null, so a user who never types
            // still returns "" in the result.
            _comment = string.Empty;
        }

        public XColor MessageTintColor { get; } = AppRes.ColorGuide.Green;

        private int _rating;
        public int Rating
        {
            get => _rating;
            set
            {
                _rating = value;
                RaisePropertyChanged(() => Rating);
            }
        }

        private string _comment;
        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                RaisePropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// A new command is built on each read; it only forwards to ContinueButtonAction so
        /// subclasses can override the action.
        /// </summary>
        public virtual ICommand ContinueButtonCommand => new AlbevanCommand(() =>
        {
            ContinueButtonAction();
        });

        /// <summary>
        /// Snapshots the current Rating and Comment into a new result object and closes this screen
        /// with it; later edits to the properties do not reach the caller.
        /// </summary>
        protected virtual void ContinueButtonAction()
        {
            var result = new RateStateInfoResult(Rating, Comment);
            NavigationService.Close(this, result);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            bundle.Data[nameof(Comment)] = Comment;
            // The bundle stores strings, so the rating is written as text and parsed back in
            // ReloadFromBundle.
            bundle.Data[nameof(Rating)] = Rating.ToString();
            base.SaveStateToBundle(bundle);
        }

        /// <summary>
        /// Each value is restored only if present; a missing key, or a rating string that does not
        /// parse as an int, leaves the current value untouched. Restoring goes through the property
        /// setters, so bound views receive change notifications.
        /// </summary>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            if (state.Data.TryGetValue(nameof(Comment), out var comment))
            {
                Comment = comment;
            }
            if (state.Data.TryGetValue(nameof(Rating), out var ratingStr)
                && int.TryParse(ratingStr, out var rating))
            {
                Rating = rating;
            }
            base.ReloadFromBundle(state);
        }

        public string RatingTitle => AppRes.Strings.WorkoutFinishedCongrats;

        public string RatingDescription => $"How was it?";

        /// <summary>
        /// Each style is created on first read and cached in the matching field at the end of the
        /// class, so all later reads return the same instance.
        /// </summary>
        public XStyle RatingCardStyle => _ratingCardStyle ?? (_ratingCardStyle = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Focused = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            BorderColor = AppRes.ColorGuide.Gray11,
            BorderColor_Pressed = AppRes.ColorGuide.Gray11,
            BorderColor_Focused = AppRes.ColorGuide.Gray11,
            BorderRadius = 4,
            BorderWidth = 1,
        });

        public XStyle RatingDescriptionStyle => _ratingDescriptionStyle ?? (_ratingDescriptionStyle = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14,
            Text = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
        });

        public XStyle RatingTitleStyle => _ratingTitleStyle ?? (_ratingTitleStyle = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            Text = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
        });

        public XStyle CommentStyle => _commentStyle ?? (_commentStyle = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Hint = AppRes.ColorGuide.Green,
            Text_Hint_Pressed = AppRes.ColorGuide.Green,
            LetterSpacing = 0.2f,
            LineHeight = 21,
        });

        public XStyle ButtonStyle => _buttonStyle ?? (_buttonStyle = new XStyle
        {
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,

            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray12,

            Size = 16,
            Font = FontType.System_Regular,
            BorderRadius = 3,
        });

        private XStyle _ratingCardStyle;
        private XStyle _ratingDescriptionStyle;
        private XStyle _ratingTitleStyle;
        private XStyle _commentStyle;
        private XStyle _buttonStyle;
    }

    /// <summary>
    /// Value returned to the caller of the rating screen; the parameterless constructor leaves
    /// Comment null and Rating 0.
    /// </summary>
    public class RateStateInfoResult
    {
        public RateStateInfoResult()
        {
        }

        public RateStateInfoResult(
            int rating,
            string comment)
        {
            Rating = rating;
            Comment = comment;
        }

        public string Comment { get; set; }
        public int Rating { get; set; }
    }
}
