/*
 * Shows a hint item in the scheduler's time-slot list with "Call Us" and "Email Us" buttons. Each
 * button's command first records an analytics action and then hands off to the injected coach
 * communication service. The texts and styles are fixed once, when the instance is created.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler
{
    public class SchedulerBubbleHintViewModel : MvxNotifyPropertyChanged, ISchedulerTimeSlotItem
    {
        private readonly ICoachCommunicationService _ccService;

        public SchedulerBubbleHintViewModel(ICoachCommunicationService ccService)
        {
            _ccService = ccService;
        }

        public string CallUsButtonText { get; } = "Call Us";
        public string EmailUsButtonText { get; } = "Email Us";
        /// <summary>
        /// Starts from the shared secondary button style and overrides it with a 1-unit border,
        /// 4-unit corner radius and 12-point text for the small bubble buttons.
        /// </summary>
        public XStyle BubbleButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
        {
            BorderWidth = 1,
            BorderRadius = 4,
            LetterSpacing = 0.2f,
            Size = 12
        };

        public XStyle CoachCommentStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f,
            LineHeight = 21,
        };

        /// <summary>
        /// This text is static, unlike the other texts, so it can be read without an instance.
        /// </summary>
        public static string HintText { get; } = "Not seeing a time that works?";

        private IMvxCommand _makeCallCommand;

        /// <summary>
        /// The command is built on first read and then cached, so every binding gets the same
        /// instance. The tap is tracked before the call is awaited, so it is recorded even if the
        /// call throws.
        /// </summary>
        public IMvxCommand MakeCallCommand => _makeCallCommand ?? (_makeCallCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Call Us - During Consult Scheduling", "Coaching: Scheduler - Calendar");
            await _ccService.MakeCoachCallAsync();
        }));

        private IMvxCommand _sendMailCommand;

        public IMvxCommand SendMailCommand => _sendMailCommand ?? (_sendMailCommand = new AlbevanAsyncCommand(async () =>
        {
            AnalyticsEx.TrackAction("Button: Email Us - During Consult Scheduling", "Coaching: Scheduler - Calendar");
            await _ccService.SendCoachEmailAsync();
        }));
    }
}
