/*
 * Builds the URLs and request bodies used by the coach scheduler, all rooted at
 * AppSettings.MobileAzureApiUrl. Schedule queries serialize their range bounds with Json.NET and
 * percent-escape them, while attendee queries use the sortable "s" format. Registration endpoints
 * share one path, whose last segment depends on the reservation status.
 */
using System;
using Newtonsoft.Json;
using CYRINO.Health.Core.Enums;
using CYRINO.GoalService.Dto;
using CYRINO.Health.Core.Entity.Net;
using System.Net.Http;
using CYRINO.Health.Core.Entity.Net.Edge;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;

namespace CYRINO.Health.Core.Modules.Coach.Services
{
	public static class CoachSchedulerApiConfigurations
    { 
		public const string TotalHealthConsultation = "consultant-calls";

		public const string TotalHealthCoachCall = "coach-calls";

		public static string GetConsultationSchedulerUrl(DateTimeOffset rangeStart, DateTimeOffset rangeEnd)
		{
			// Json.NET writes the DateTimeOffset as a quoted ISO string, and EscapeDataString
			// encodes those quotes along with the colons and the offset sign; the include value
			// selects consultant calls.
			return $"{AppSettings.MobileAzureApiUrl}/schedules/totalhealth/consultant-calls?start={Uri.EscapeDataString(JsonConvert.SerializeObject(rangeStart))}&end={Uri.EscapeDataString(JsonConvert.SerializeObject(rangeEnd))}&include={TotalHealthConsultation}";
		}

        public static string GetCoachCallSchedulerUrl(DateTimeOffset rangeStart, DateTimeOffset rangeEnd)
        {
            // Same endpoint and range encoding as GetConsultationSchedulerUrl; only the include
            // value differs, selecting coach calls.
            return $"{AppSettings.MobileAzureApiUrl}/schedules/totalhealth/consultant-calls?start={Uri.EscapeDataString(JsonConvert.SerializeObject(rangeStart))}&end={Uri.EscapeDataString(JsonConvert.SerializeObject(rangeEnd))}&include={TotalHealthCoachCall}";
        }

		public static string GetCompletedCoachingConsultationUrl()
		{
			return $"{AppSettings.MobileAzureApiUrl}/coach/coaching/CompletedCoachingConsultation";
		}

		public static string GetUpdatePhoneNumberUrl()
		{
			return $"{AppSettings.MobileAzureApiUrl}/coach/coaching/phone";
		}

		/// <summary>
		/// Completed and Cancelled address one registration and need registrationId; with the empty
		/// default the path ends in a slash.
		/// </summary>
		public static string GetSendReservationStatusUrl(CoachSchedulerReservationStatus status, string registrationId = "")
		{
			switch (status)
			{
				case CoachSchedulerReservationStatus.Pending:
					return $"{AppSettings.MobileAzureApiUrl}/registration";

				case CoachSchedulerReservationStatus.Completed:
				case CoachSchedulerReservationStatus.Cancelled:
					return $"{AppSettings.MobileAzureApiUrl}/registration/{registrationId}";

				// Any status other than the three handled above throws.
				default:
					throw new ArgumentOutOfRangeException($"Wrong type of {nameof(GetSendReservationStatusUrl)}. Type {nameof(status)}");
			}
		}

		public static string GetAttendeeEventsUrl(string memberId, DateTime startDate, DateTime endDate)
		{
			// The "s" format gives local date and time to the second with no offset, and it is
			// placed into the query unescaped.
			var startDateString = startDate.ToString("s");
			var endDateString = endDate.ToString("s");

			return $"{AppSettings.MobileAzureApiUrl}/registration/attendee/{memberId}?start={startDateString}&end={endDateString}";
		}

		public static string GetAttendeesOfEventUrl(string eventId)
		{
			return $"{AppSettings.MobileAzureApiUrl}/registration/{eventId}/attendees";
		}

		public static string GetReservationStatusUrl(string eventRegistrationId)
		{
			// Same path shape as the Completed and Cancelled case of GetSendReservationStatusUrl.
			return $"{AppSettings.MobileAzureApiUrl}/registration/{eventRegistrationId}";
		}

		public static MemberPhoneUpdateRequest GetMemberPhoneNumberRequest(string phone)
		{
			return new MemberPhoneUpdateRequest { PhoneNumber = phone };
		}

		/// <summary>
		/// The attendee is identified by the member id with the type "memberId", and the status is
		/// sent as the raw string the caller passes.
		/// </summary>
		public static ReservationRegistrationRequest GetSendReservationStatusRequest(string eventId, string memberId, string status)
		{
			return new ReservationRegistrationRequest
			{
				Status = status,
				EventId = eventId,
				Attendee = new EdgeIdentity
				{
					Id = memberId,
					Type = "memberId"
				}
			};
		}
    }
}
