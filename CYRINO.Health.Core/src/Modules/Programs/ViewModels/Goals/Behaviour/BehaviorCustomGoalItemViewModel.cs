/*
 * Bindable list item inviting the user to create a custom behavior goal, with two fixed texts: a
 * small green prompt and a larger gray main line, each with its own style.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour
{
    public class BehaviorCustomGoalItemViewModel : MvxNotifyPropertyChanged
    {
        public string SubText { get; } = "Not seeing one you like?";

        public string MainText { get; } = "Create custom behavior goal.";

        /// <summary>
        /// Virtual so a derived item can change the look while keeping the same texts.
        /// </summary>
        public virtual XStyle SubTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,

            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };

        public virtual XStyle MainTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LineHeight = 21,

            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
        };
    }
}
