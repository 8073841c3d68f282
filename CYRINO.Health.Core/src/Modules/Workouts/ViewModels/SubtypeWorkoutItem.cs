/*
 * Describes one row in a workout subtype list: the subtype, its display text, the command run when
 * the row is tapped, and fixed visual styles for the row and its text.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels
{
    public class SubtypeWorkoutItem : MvxNotifyPropertyChanged
    {
        public string Name { get; set; }

        public WorkoutSubType SubType { get; set; }

        public ICommand ClickCommand { get; set; }

        public virtual XStyle BackgroundStyle { get; } = AppRes.StyleGuide.SingleLineLayoutItemStyle;
        public XColor BackgroundColor { get; } = AppRes.ColorGuide.Gray12;

        /// <summary>
        /// The text stays Gray4 and the background stays transparent in the normal, pressed and
        /// disabled states, so the row text does not change its look when pressed.
        /// </summary>
        public XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Size = 17,
            LetterSpacing = 0,
            LineHeight = 13,
            Font = FontType.System_Regular,
        };


        public XStyle LayoutStyle { get; } = AppRes.StyleGuide.SingleLineLayoutItemStyle;

        public SubtypeWorkoutItem(WorkoutSubType subType)
        {
            // Name starts as the subtype's display name but stays settable, so callers can
            // override it after construction.
            Name = subType.DisplayName();
            SubType = subType;
        }
    }
}
