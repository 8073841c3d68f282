/*
 * Holds the header card of a program recap: the program name, start date and completed date as
 * bindable strings. It also defines fixed styles for the name text, the dates text and the card.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap
{
    public class RecapInfoHeaderItemViewModel : BaseListItemElementViewModel
    {
        private string _programName;
        /// <summary>
        /// Both dates are kept as ready-made strings and are shown as given, with no formatting
        /// here.
        /// </summary>
        private string _startDate;
        private string _completedDate;

        public string ProgramName
        {
            get => _programName;
            set => SetProperty(ref _programName, value);
        }

        public string StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public string CompletedDate
        {
            get => _completedDate;
            set => SetProperty(ref _completedDate, value);
        }

        /// <summary>
        /// Every interaction state repeats the same colour. The name text therefore looks the same
        /// when pressed, disabled or focused.
        /// </summary>
        public XStyle ProgramNameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.3f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4
        };

        /// <summary>
        /// The dates use the system font at size 12 in Gray5, which sets them below the larger
        /// name.
        /// </summary>
        public XStyle DatesStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5
        };

        /// <summary>
        /// The card has a 1-unit Gray10 border on a white background in every state, so tapping it
        /// gives no visual feedback.
        /// </summary>
        public XStyle CardStyle { get; } = new XStyle
        {
            BorderWidth = 1,
            BorderColor = AppRes.ColorGuide.Gray10,
            BorderColor_Disabled = AppRes.ColorGuide.Gray10,
            BorderColor_Focused = AppRes.ColorGuide.Gray10,
            BorderColor_Pressed = AppRes.ColorGuide.Gray10,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Background_Focused = AppRes.ColorGuide.White,
        };
    }
}
