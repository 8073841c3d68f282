/*
 * Runs the coach scheduler from the server's slot list through to booking, with FakeServer
 * answering routes by method and path and recording each request. The slots array is serialized
 * again on every GET, so changing its entries between steps changes what the next request sees.
 * The test checks four things: free slots are grouped by day and merged by start time, booking
 * re-reads availability, it refuses when every event of a slot is taken, and otherwise it posts a
 * registration for a free event with the member's sign-in header.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Coach;
using CYRINO.Health.Core.Modules.Coach.Models;
using CYRINO.Health.Core.Modules.Coach.Services;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Core.Modules.Tests
{
    public class CoachSchedulerTests
    {
        [Fact]
        public async Task FreeSlotsAreOfferedByDay_BusySlotIsRefused_FreeSlotIsBooked()
        {
            // 9:00 local time tomorrow, and day2 is the same hour a day later.
            var day1 = new DateTimeOffset(DateTime.Today.AddDays(1).AddHours(9));
            var day2 = day1.AddDays(1);
            var taken = new { id = "someone" };
            object Slot(string id, DateTimeOffset start, object member) => new { id, start, end = start.AddMinutes(30), member };
            // e1 and e2 share a start time; e3 is taken.
            var slots = new[] { Slot("e1", day1, null), Slot("e2", day1, null), Slot("e3", day1.AddHours(1), taken), Slot("e4", day2, null) };

            var server = new FakeServer();
            // The lambda reads slots each time a request arrives, not when the route is
            // registered.
            server.Routes["GET schedules/totalhealth/consultant-calls"] = _ => JsonConvert.SerializeObject(slots);
            server.Routes["POST registration"] = _ => JsonConvert.SerializeObject(new { id = "r1", status = "pending", @event = new { id = "e2" } });
            var membership = new FakeMembership();
            Mvx.RegisterSingleton<IMembershipService>(membership);
            var manager = new CoachSchedulerDataManager(new CoachSchedulerApiService(new WebWorker(server)), membership);
            var overview = new SchedulerOverviewModel(manager);

            var days = (await overview.GetAvailableCoachConsultationsAsync(CancellationToken.None)).Result;

            // Only days with a free slot are listed, and the taken e3 adds no slot on day 1.
            Assert.Equal(new[] { day1.Date, day2.Date }, days.Select(d => d.TargetDate));
            var slot = Assert.Single(days[0].TimeSlots);
            // e1 and e2 both start at 9:00, so they make one slot carrying both ids, with its
            // start in local time.
            Assert.Equal((day1.LocalDateTime, "e1,e2"), (slot.From, string.Join(",", slot.EventIds)));
            // Given default(DateTime), the first available date returned is day 1.
            Assert.Equal(day1.Date, overview.GetFirstAvailableDate(days, default(DateTime)));

            // Both events got taken meanwhile: nothing is booked.
            slots[0] = Slot("e1", day1, taken);
            slots[1] = Slot("e2", day1, taken);
            var busy = (await slot.BookTimeSlotAsync("M-7", CancellationToken.None)).Result;
            Assert.Equal((BookingState.Failed, (BadRequestValidationError?)BadRequestValidationError.AlreadyRegistered), (busy.State, busy.BadRequestValidationError));
            // No POST was sent, so the refusal came from re-reading the schedule before
            // registering.
            Assert.DoesNotContain(server.Requests, r => r.Request.Method.Method == "POST");

            // e2 is free again: it is booked for the member under the member's sign-in.
            slots[1] = Slot("e2", day1, null);
            var booked = (await slot.BookTimeSlotAsync("M-7", CancellationToken.None)).Result;
            // e1 is still taken, so the booking goes to e2 and returns the server's reservation
            // r1.
            Assert.Equal((BookingState.Success, "r1"), (booked.State, booked.Reservation.Id));
            var post = server.Requests.Single(r => r.Request.Method.Method == "POST");
            var body = JObject.Parse(post.Body);
            Assert.Equal(("e2", "M-7", "pending"), ((string)body["eventId"], (string)body["attendee"]["id"], (string)body["status"]));
            // The sign-in header carries the SSO id from the membership service, sso-7 here.
            Assert.Equal("sso-7", post.Request.Headers.GetValues("X-ALBEVAN-SSOID").Single());
        }
    }
}
