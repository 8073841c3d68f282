/*
 * Backs the "Contact a Coach" screen, which offers call and email buttons. Both commands log an
 * analytics action under the AnalyticsTitle set in the constructor, then delegate to the injected
 * coach communication service. The texts and most styles are fixed once, when the instance is
 * created.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    public class ScheduleCoachViewModel : AlbevanViewModel
    {
        private readonly ICoachCommunicationService _callService;

        public ScheduleCoachViewModel(ICoachCommunicationService callService)
        {
            _callService = callService;
            // Both commands below use this title as the screen name in their analytics actions.
            AnalyticsTitle = "Contact a Coach";
        }

        public string ScheduleEmail { get; } = "Email";
        public string ScheduleCall { get; } = "Call";
        public string Description { get; } = "Have a question?\nCall or email a Health Coach.";
        public string SensitiveInformation { get; } = "Don't worry, this doesn't count as one of\nyour available calls.";

        #region Styles

        public XStyle HeaderStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.2f,
        };

        public XStyle SensitiveInformationStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
            LineHeight = 18,
            LetterSpacing = 0.2f,
        };

        /// <summary>
        /// A text-only button style: green normally, dark green when pressed and gray when
        /// disabled, with no background set.
        /// </summary>
        public XStyle TextButtonStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.GreenDark,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 12,
        };

        #endregion

        /// <summary>
        /// Unlike the styles above, this is computed and reads the color each time it is accessed.
        /// </summary>
        public XColor BorderColor => AppRes.ColorGuide.Gray11;

        private ICommand _callCoachCommand;

        /// <summary>
        /// Built on first read and then cached, so bindings share one instance. The tap is tracked
        /// before the call starts, so it is logged even if the call fails.
        /// </summary>
        public ICommand CallCoachCommand =>
            _callCoachCommand ?? (_callCoachCommand = new AlbevanAsyncCommand(
                async () =>
                {
                    AnalyticsEx.TrackAction("Button: Call Health Coach", AnalyticsTitle);
                    await _callService.MakeCoachCallAsync();
                }));

        private ICommand _emailCoachCommand;

        /// <summary>
        /// Same lazy, cached pattern as the call command, but it records the email action and
        /// requests a coach email instead.
        /// </summary>
        public ICommand EmailCoachCommand =>
            _emailCoachCommand ?? (_emailCoachCommand = new AlbevanAsyncCommand(
                async () =>
                {
                    AnalyticsEx.TrackAction("Button: Email Health Coach", AnalyticsTitle);
                    await _callService.SendCoachEmailAsync();
                }));
    }
}
