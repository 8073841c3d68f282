/*
 * Lets the user type an AT value as text, keeping a parsed integer copy next to the text, and
 * allows moving on only when that integer lies between Constants.MINIMUM_AT and
 * Constants.MAXIMUM_AT. Every assignment to EnteredAT goes through ParseAT, which decides both the
 * stored text and the number. Next hands the integer to ZoneProfileViewATZonesViewModel, which
 * builds zones from it, while BackToOverviewCommand closes this screen.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT
{
    public class ZoneProfileEnterATViewModel : AlbevanViewModel
    {
        #region data

        /// <summary>
        /// Text shown in the field; it is always rebuilt from the parsed number, so characters that
        /// failed to parse are never kept.
        /// </summary>
        private string _enteredAT;
        /// <summary>
        /// Integer read by CanProceed and Next; 0 when the field is empty.
        /// </summary>
        private int numericEnteredAT;

        #endregion

        #region parameters

        public string EnteredAT
        {
            get
            {
                return _enteredAT;
            }
            set
            {
                // ParseAT returns null only for empty input, which clears both fields; typing a
                // value above MAXIMUM_AT stores MAXIMUM_AT in both, so the typed text is replaced.
                var result = ParseAT(value);

                _enteredAT = result != null ? result.ToString() : string.Empty;
                numericEnteredAT = result != null ? (int)result : 0;

                // Raised even when the stored text differs from what was typed, so the bound field
                // is overwritten with the normalized value.
                RaisePropertyChanged(() => EnteredAT);
                RaisePropertyChanged(() => CanProceed);
            }
        }

        public bool CanProceed
        {
            get
            {
                return numericEnteredAT >= Constants.MINIMUM_AT && numericEnteredAT <= Constants.MAXIMUM_AT;
            }
        }

        public ICommand NextCommand { get; private set; }
        public ICommand BackToOverviewCommand { get; private set; }

        #endregion

        #region styles
        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21
        };

        public XStyle TextFieldStyle { get; } = new XStyle
        {
            Text_Hint = AppRes.ColorGuide.Gray7,
            Text_Hint_Pressed = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Font = FontType.System_Regular,
            Size = 14
        };
        #endregion

        #region ctors

        public ZoneProfileEnterATViewModel()
        {
            AnalyticsTitle = AppRes.Strings.CreateProfile + " AT";
            DisplayTitle = AppRes.Strings.CreateProfile;

            NextCommand = new AlbevanCommand(Next);
            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });
        }
        #endregion

        void Next()
        {
            var param = new ZoneProfileViewATZonesViewModel.ZoneProfileATParametr
            {
                AT = numericEnteredAT
            };
            NavigationService.Navigate<ZoneProfileViewATZonesViewModel, ZoneProfileViewATZonesViewModel.ZoneProfileATParametr>(param);
        }

        private int? ParseAT(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            var newAT = 0;
            // Unparseable text returns the current number, so the field falls back to it; if the
            // field was empty this yields 0 and the text becomes "0".
            if (!int.TryParse(value, out newAT))
            {
                return numericEnteredAT;
            }

            // Only the upper bound is clamped; values below MINIMUM_AT are kept as typed and are
            // rejected only by CanProceed.
            if (newAT > Constants.MAXIMUM_AT)
            {
                return Constants.MAXIMUM_AT;
            }

            return newAT;
        }
    }
}
