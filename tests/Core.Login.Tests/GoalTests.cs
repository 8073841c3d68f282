/*
 * Exercises the user goal data manager: it creates goals from a set or from the member's own text,
 * stores them in a test database, and sends them to a stubbed goal API. The tests also cover
 * tracking a day, refusing an end date before the start, and how the month model and the calendar
 * view model lay out days and months. The last test checks that the tracking-history request
 * writes its dates so that an invariant-culture parse reads them back, even when the current
 * culture is British. Each test uses its own database, and its files are deleted when xUnit
 * disposes the test instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using CYRINO.GoalService.Dto.Request;
using CYRINO.GoalService.Dto.Response;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using Xunit;

namespace Core.Login.Tests
{
    /// <summary>Creating, ending and tracking a goal, and the goal calendar's days.</summary>
    public class GoalTests : IDisposable
    {
        /// <summary>
        /// The Id is random but fixed for the class, so every test files its goals under the same
        /// set and category.
        /// </summary>
        private static readonly DBGoalSet Fitness = new DBGoalSet { Id = Guid.NewGuid(), Category = "Fitness" };

        /// <summary>
        /// xUnit creates and disposes an instance per test, so each test's database files are
        /// removed once that test ends.
        /// </summary>
        public void Dispose() => TestDb.DeleteFiles();

        [Fact]
        public async Task GoalsAreCreatedFromTheSetKeptOnDiskAndSentToTheServer()
        {
            var db = new GoalDbService(TestDb.Create());
            var sent = new List<UserGoalRequest>();
            // The list call answers with an empty server list, and the create call records its
            // request (the third argument) and returns that goal's id as text; any other method
            // answers null.
            var api = Recorder.Of<IGoalApiService>((m, a) => m.Name == nameof(IGoalApiService.GetUserGoalListAsync)
                ? Task.FromResult(new ResponseWrapper<List<UserGoalResponse>>(NetworkStatus.Success, new List<UserGoalResponse>()))
                : m.Name == nameof(IGoalApiService.CreateUserGoalAsync)
                    ? Task.FromResult(new ResponseWrapper<object>(NetworkStatus.Success, Add(sent, (UserGoalRequest)a[2]).UserGoalId.ToString()))
                    : (object)null);
            // Every membership call gets party 42's local state with an SSO id, which is what the
            // sync needs to reach the API.
            var members = Recorder.Of<IMembershipService>((m, a) => new DBMemberLocalState { PartyId = 42, SsoId = "sso" });
            var manager = new UserGoalDataManager(42, members, api, db);

            var walkId = manager.CreateUserGoal(Fitness, new DBGoal { Id = Guid.NewGuid(), Text = "Walk daily" });
            var ownId = manager.CreateCustomUserGoal(Fitness, "Stretch");
            // Sync runs in the background, so the test awaits its completion task before it reads
            // the results.
            manager.StartDelayedSyncronization();
            await manager.SyncCompletionTask;

            // A second manager over the same database shows that the goals were stored on disk,
            // not only kept in the first manager.
            var goals = new UserGoalDataManager(42, members, api, db).UserGoalsData;
            var walk = goals.Single(g => g.Id == walkId);
            Assert.Equal(("Fitness", "Walk daily", DateTimeOffset.Now.Date, false), (walk.Category, walk.Text, walk.StartDate.Date, walk.IsEnded));
            // A goal made from a set's goal has a parent; a custom goal has none.
            Assert.NotNull(walk.ParentGoalId);
            Assert.Null(goals.Single(g => g.Id == ownId).ParentGoalId);
            // The requests are sent in creation order, each with the set's category.
            Assert.Equal(new[] { "Walk daily", "Stretch" }, sent.Select(r => r.GoalText));
            Assert.All(sent, r => Assert.Equal("Fitness", r.Category));
        }

        [Fact]
        public void EndingBeforeTheStartIsRefusedAndADayIsTrackedOnce()
        {
            // Membership and API are null because nothing here syncs.
            var manager = new UserGoalDataManager(42, null, null, new GoalDbService(TestDb.Create()));
            var id = manager.CreateCustomUserGoal(Fitness, "Sleep 8 hours");

            // Two tracks on the same day leave one entry, and it holds the later value, false.
            manager.TrackUserGoal(id, true, DateTimeOffset.Now);
            manager.TrackUserGoal(id, false, DateTimeOffset.Now);
            Assert.False(manager.UserGoalsData.Single().UserGoalTrackingHistory.Single().Completed);

            // An end two days before the start is refused and the goal stays open; ending with the
            // default date succeeds.
            Assert.False(manager.StopTrackingUserGoal(id, DateTimeOffset.Now.AddDays(-2)));
            Assert.False(manager.UserGoalsData.Single().IsEnded);
            Assert.True(manager.StopTrackingUserGoal(id));
            Assert.True(manager.UserGoalsData.Single().IsEnded);
        }

        [Fact]
        public void MonthDaysAreAlignedToTheWeekdayAndActiveFromTheStart()
        {
            var id = Guid.NewGuid();
            // The goal starts on 10 May, day 12 is tracked done and day 13 not done.
            var goal = new UserGoalModel
            {
                Id = id,
                StartDate = new DateTimeOffset(2024, 5, 10, 0, 0, 0, TimeSpan.Zero),
                UserGoalTrackingHistory = new List<IUserGoalTrackingModel>
                {
                    new UserGoalTrackingModel(id, true, new DateTimeOffset(2024, 5, 12, 0, 0, 0, TimeSpan.Zero)),
                    new UserGoalTrackingModel(id, false, new DateTimeOffset(2024, 5, 13, 0, 0, 0, TimeSpan.Zero)),
                }
            };

            var days = new GoalMonthModel(new DateTime(2024, 5, 1), goal).Days;

            // 1 May 2024 is a Wednesday: three blank cells, then 31 days.
            Assert.Equal(3, days.TakeWhile(d => d.IsHidden).Count());
            // Three hidden cells plus 31 days make 34.
            Assert.Equal(34, days.Count);
            // Range(10, 22) is days 10 through 31, the days from the start to the month's end.
            Assert.Equal(Enumerable.Range(10, 22), days.Where(d => d.IsActive).Select(d => d.Date.Day));
            // Only the two tracked days carry a completion value, in date order.
            Assert.Equal(new bool?[] { true, false }, days.Where(d => d.IsCompleted != null).Select(d => d.IsCompleted));

            // The assertion expects that, once an end date is set, no day in the month shows as
            // active.
            goal.EndDate = new DateTimeOffset(2024, 5, 20, 0, 0, 0, TimeSpan.Zero);
            Assert.DoesNotContain(new GoalMonthModel(new DateTime(2024, 5, 1), goal).Days, d => d.IsActive);
        }

        [Fact]
        public async Task CalendarShowsOneMonthFromTheStartThroughTheEnd()
        {
            var manager = new UserGoalDataManager(42, null, null, new GoalDbService(TestDb.Create()));
            var id = manager.CreateCustomUserGoal(Fitness, "Drink water");
            // The end is two months ahead, so the calendar is expected to hold three month items,
            // with a month offset of 2.
            manager.StopTrackingUserGoal(id, DateTimeOffset.Now.AddMonths(2));
            // The goal service stub hands back this manager for every call, so the calendar reads
            // the goal just created.
            var calendar = new GoalCalendarViewModel(Recorder.Of<IGoalService>((m, a) => manager));
            calendar.Prepare(new GoalCalendarViewModel.Parameters { UserGoalId = id, GoalNumber = 1 });

            await calendar.Initialize();

            Assert.Equal(3, calendar.Items.Count);
            Assert.Equal(2, calendar.MonthOffset);
            Assert.Equal("Goal 1", calendar.DisplayTitle);
            Assert.Equal("End Goal", calendar.ActionMenuText);
        }

        [Fact]
        public async Task TrackingHistoryAsksForDatesTheServerReadsAlike_OnABritishDevice()
        {
            var server = new GoalServer();
            var culture = CultureInfo.CurrentCulture;
            // The British culture writes dates day-first; the old culture is put back in finally
            // so later code does not inherit it.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                var response = await new GoalApiService(new WebWorker(server)).GetUserGoalTrackingHistoryAsync("sso", 42, Guid.NewGuid(),
                    new DateTime(2024, 5, 13), new DateTime(2024, 5, 19, 23, 59, 59), CancellationToken.None);
                Assert.Equal(NetworkStatus.Success, response.Status);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // Both dates must parse under the invariant culture to the values sent, which a
            // day-first format such as 13/05/2024 would not do.
            var query = HttpUtility.ParseQueryString(server.Asked.Query);
            Assert.Equal(new DateTime(2024, 5, 13), DateTime.Parse(query["startDate"], CultureInfo.InvariantCulture));
            Assert.Equal(new DateTime(2024, 5, 19, 23, 59, 59), DateTime.Parse(query["endDate"], CultureInfo.InvariantCulture));
        }

        /// <summary>The goal server: answers with an empty goal and keeps the address asked for.</summary>
        private class GoalServer : HttpMessageHandler, IHttpClientProvider
        {
            /// <summary>
            /// Holds the URI of the most recent request.
            /// </summary>
            public Uri Asked;

            /// <summary>
            /// Passing false keeps the handler undisposed when a client is disposed, so each new
            /// client can reuse it.
            /// </summary>
            public HttpClient GetClient() => new HttpClient(this, false);

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Asked = request.RequestUri;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{}") });
            }
        }

        /// <summary>
        /// Returns the item so the add can sit inside the stub's expression lambda.
        /// </summary>
        private static T Add<T>(List<T> list, T item)
        {
            list.Add(item);
            return item;
        }
    }
}
