/*
 * Lets the member call or email a coach, building on ContactService. The number used is the given
 * one, else the member's coaching phone, else a resource default. Email goes to a fixed address,
 * and the default subject carries the membership id.
 */
using System.Threading.Tasks;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Plugins.PhoneCall;

namespace CYRINO.Health.Core.Services
{
    public class CoachCommunicationService : ContactService, ICoachCommunicationService, IContactService
    {
        private readonly IMembershipService _membershipService;
        public CoachCommunicationService(IMembershipService membershipService, ISettingsService settingsService, IComposeEmailTask composeEmailTask, IMvxPhoneCallTask phoneCallTask,
            IAlertDialogService alertService)
            : base(settingsService, composeEmailTask, phoneCallTask, alertService)
        {
            _membershipService = membershipService;
        }

        public Task MakeCoachCallAsync(string phone = null)
        {
            Task taskCall;
            var callNumber = phone.IsEmpty() ? GetCoachPhoneOrDefault() : phone;
            // On iOS the call is started and a completed task is returned at once; other platforms
            // use the dialog-based call and return its task.
            if (AppRes.Platform == PlatformType.iOS)
            {
                MakeCall(callNumber);
                taskCall = Task.FromResult(true);
            }
            else
            {
                // Android OS doesn't allow to check if phone call done, we need to undertake this action manually.
                taskCall = MakeCallWithDialogAsync(callNumber);
            }

            return taskCall;
        }

        private string GetCoachPhoneOrDefault()
        {
            // Any missing link in this chain, including a null membership service, yields a null
            // phone here.
            var coachPhone = _membershipService?.CurrentMember?.CoachingStatus?.Phone;
            if (!coachPhone.IsEmpty()) return coachPhone;
            return AppRes.Strings.DefaultCoachPhoneNumber;

        }

        public Task SendCoachEmailAsync(string subject = null)
        {
            const string emailAddress = "Coaching@wellness-program.example";
            // With no current member the id is null and interpolates as empty, giving empty
            // brackets.
            var defaultSubject = $"Schedule Coaching Session - [{_membershipService?.CurrentMember?.MembershipId}]";
            var finalSubject = subject.IsEmpty() ? defaultSubject : subject;
            return SendEmailAsync(emailAddress, finalSubject);
        }
    }
}
