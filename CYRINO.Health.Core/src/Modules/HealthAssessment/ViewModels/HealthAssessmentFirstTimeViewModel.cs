/*
 * Supplies the landing screen shown before a member's first health assessment. It provides fixed
 * heading, analytics and button texts, a greeting built from the current member's first name, and
 * two styles. Initialize records the screen view for analytics and then runs the base
 * initialization. The create-profile command fetches a cancellation token and opens the
 * questionnaire for the current member's party id.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Util;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels
{
    public class HealthAssessmentFirstTimeViewModel : AlbevanViewModel
    {
        public string Title
        {
            get
            {
                return "Health Assessment";
            }
        }

        public string TitleAnalytics
        {
            get
            {
                return "Health Assessment Landing Page";
            }
        }

        public string TextButton
        {
            get
            {
                return "Begin Health Assessment";
            }
        }

        private readonly IMembershipService _membershipService;


        public HealthAssessmentFirstTimeViewModel(IMembershipService membershipService)
        {
            _membershipService = membershipService;
           
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            // Both titles are assigned before TrackView, so the logged view name is the one
            // AnalyticsTitle now holds.
            AnalyticsTitle = TitleAnalytics;
            DisplayTitle = Title;
            Analytics.TrackView(AnalyticsTitle, null);
            await base.Initialize();
        }

        private AlbevanAsyncCommand _createProfile;
        /// <summary>
        /// The command is built lazily on first read and cached in _createProfile, so every binding
        /// gets the same instance.
        /// </summary>
        public System.Windows.Input.ICommand CreateProfileCommand
            => _createProfile ?? (_createProfile = new AlbevanAsyncCommand(async () =>
            {
                // The token is requested under the key OpenHealthAssessment; the opener receives
                // this view model, the current member's party id and that token.
                var ctoken = TokensController.GetCToken("OpenHealthAssessment");
                await AlbevanViewModelHealthAssessementOpener.OpenHealthAssessmentQuestionnaire<AlbevanViewModelParameter>(this, _membershipService.CurrentMember.PartyId, ctoken);
            }));

        public string CoachComment
        {
            get
            {
                // The membership service is resolved from the container on each read rather than
                // taken from _membershipService, and the text is rebuilt every time, so a changed
                // first name shows on the next read.
                return $"Hi, {Mvx.Resolve<IMembershipService>().CurrentMember.MemberFirstName}!\nI’m Coach Morgan. Fill out this quick questionnaire and I’ll make some personalized recommendations for you. It only takes a few minutes, I promise!";
            }
        }

        /// <summary>
        /// Copies the primary button style and overrides only the disabled background with green,
        /// so the button keeps a green fill while disabled.
        /// </summary>
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle)
        {
            Background_Disabled = AppRes.ColorGuide.Green,
        };

        /// <summary>
        /// The same gray is used for normal, pressed and disabled text, so the comment looks the
        /// same in every state.
        /// </summary>
        public XStyle CoachCommentStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14f,
            LetterSpacing = 0.2f,
            LineHeight = 21
        };
    }
}
