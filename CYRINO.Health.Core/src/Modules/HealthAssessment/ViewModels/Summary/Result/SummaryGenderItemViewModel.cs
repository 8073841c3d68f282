/*
 * Header row for a summary that holds a first name and a fixed "Gender: " label. It also offers
 * name, regular and bold label, and text styles for the view to bind.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result
{
    public class SummaryGenderItemViewModel: MvxViewModel
    {
        public string Name { get; }

        /// <summary>
        /// Unlike Name, Title stays settable after construction.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Fixed label text, with a trailing space so a value placed after it in the view is spaced
        /// apart.
        /// </summary>
        public string Gender { get; } = "Gender: ";

        public XStyle NameStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21f,
            LetterSpacing = 0.25f,
            LineHeight = 15f
        };

        public XStyle GenderStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12f,
            LetterSpacing = 0.2f,
            LineHeight = 9f
        };

        /// <summary>
        /// Same colour, size and spacing as GenderStyle, only in bold.
        /// </summary>
        public XStyle GenderStyleBold { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Bold,
            Size = 12f,
            LetterSpacing = 0.2f,
            LineHeight = 9f
        };

        public XStyle TextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Bold,
            Size = 12f,
            LetterSpacing = 0.2f,
            LineHeight = 9f
        };

        /// <summary>
        /// Only the first name is taken. Title is left unset until a caller assigns it.
        /// </summary>
        public SummaryGenderItemViewModel(string memberFirstName)
        {
            Name = memberFirstName;
        }
    }
}
