/*
 * Web page screen that shows a program survey and, on leaving, may mark the survey content as
 * complete. Initialize adds the member's partyId to the parameter URL before calling the base,
 * copies ids and titles from the parameter, and resolves the status manager and program details
 * for the program. Pressing back asks the user, except in challenge programs, whether the survey
 * was done; a yes completes the session content and publishes a SurveyMessage, and the page closes
 * in every case.
 */
using System;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Messages;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.ProgramService.Dto;
using MvvmCross.Plugins.Messenger;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks
{
    public class DailyTaskSurveyWebViewModel : BaseWebViewModel<DailyTaskSurveyWebViewModel.DailyTaskSurveyWebViewModelParameters>
    {
        private readonly IMembershipService _membershipService;
        private readonly IProgramsManager _manager;
        private readonly IMvxMessenger _messenger;

        public Guid ProgramId { get; private set; }
        public Guid SessionContentId { get; private set; }
        public Guid UserProgramStatusId { get; set; }

        protected IProgramStatusDataManager ProgramStatusManager { get; private set; }
        protected IProgramDetailsModel ProgramDetails { get; private set; }

        public DailyTaskSurveyWebViewModel(
            IMembershipService membershipService,
            IProgramsManager manager,
            IMvxMessenger messenger)
        {
            _membershipService = membershipService;
            _manager = manager;
            _messenger = messenger;
        }

        public override Task Initialize()
        {
            UserProgramStatusId = Parameter.UserProgramStatusId;
            // Appending to Parameter.Url changes the parameter object itself: a Url ending in
            // /survey becomes /survey?partyId= followed by the member's PartyId.
            Parameter.Url += "?partyId=" + MembershipService.CurrentMember.PartyId;

            // The base Initialize copies the parameter's Url for the page, so it runs once the
            // partyId is added; its task is returned at the end.
            var initTask = base.Initialize();

            DisplayTitle = Parameter.Title;
            AnalyticsTitle = Parameter.Title;

            SessionContentId = Parameter.SessionContentId;
            ProgramId = Parameter.ProgramId;

            // The logged text includes the full URL, partyId and all.
            AnalyticsEx.TrackAction($"Open surve {DisplayTitle} with url {Parameter.Url}", AnalyticsTitle);

            LoadingMessage = "Writing the questions as fast as we can. Hold please!";

            var userProgramsManager = _manager.CurrentUserProgramsManager;
            // The status manager and program details come from the current user's programs
            // manager, keyed by the ids just copied from the parameter; OnBackPressed and the
            // dialog need both.
            ProgramStatusManager = userProgramsManager.GetProgramStatusDataManager(UserProgramStatusId, ProgramId);
            ProgramDetails = userProgramsManager.GetProgramDetails(ProgramId);

            return initTask;
        }

        public override async Task<bool> OnBackPressed()
        {
            // Challenge programs close with no prompt. For any other type the dialog is shown,
            // and the page closes whatever the answer.
            if (ProgramDetails.ProgramType != ProgramTypes.Challenge)
            {
                await OpenConfirmationDialog();
            }

            return await NavigationService.Close(this);
        }

        private async Task<bool> OpenConfirmationDialog()
        {
            // A true result completes the session content through the status manager and publishes
            // a SurveyMessage carrying true; false does neither.
            var result = await AlertDialogService.ShowConfirmationDialog(null,
                "Did you complete the survey?",
                "Yes",
                "No");

            if (result)
            {
                ProgramStatusManager.CompleteContent(SessionContentId);
                _messenger.Publish(new SurveyMessage(this, true));
            }

            return result;
        }

        /// <summary>
        /// Adds program, session content and status ids to the base web parameters of URL and name.
        /// </summary>
        public class DailyTaskSurveyWebViewModelParameters : BaseWebViewModelParameters
        {
            public DailyTaskSurveyWebViewModelParameters(string url, string name) : base(url, name)
            {
            }

            public Guid ProgramId { get; set; }
            public Guid SessionContentId { get; set; }
            public Guid UserProgramStatusId { get; set; }
        }
    }
}
