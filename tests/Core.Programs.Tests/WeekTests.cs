/*
 * Checks how week completion is worked out from completed session content. It covers which weeks
 * the overview model shows as open, in progress or done, how an added NoContent item is left out
 * of the counts, and how the week-details screen turns yes and no votes into completion, progress
 * text and a congratulation screen. Each test builds a fresh ProgramWorld, completes content
 * through its status manager and reads the result back.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.ProgramService.Dto;
using Xunit;

namespace Core.Programs.Tests
{
    public class WeekTests
    {
        [Fact]
        public void TheFirstUnfinishedWeekIsCurrentAndLaterWeeksWaitForIt()
        {
            using (var world = new ProgramWorld())
            {
                var week1 = world.WeekNo(1).Sessions.Single().SessionContent.ToList();
                // Renders each week as open or locked plus +done or +going, so the whole program's
                // state is one string; IsCompleted is checked first, so done wins over going.
                string Weeks() => string.Join(" ", new OverviewModel(world.StatusManager).GetSessionGroupItems()
                    .Select(w => (w.Enabled ? "open" : "locked") + (w.IsCompleted ? "+done" : w.IsInProgress ? "+going" : "")));

                // Before anything is completed only week 1 is open.
                Assert.Equal("open locked locked", Weeks());
                world.StatusManager.CompleteContent(week1[0].SessionContentId);
                Assert.Equal("open+going locked locked", Weeks());
                world.StatusManager.CompleteContent(week1[1].SessionContentId);
                // Week 1's day has two items; once both are completed the week is done and week 2
                // opens, while week 3 stays locked.
                Assert.Equal("open+done open locked", Weeks());
            }
        }

        [Fact]
        public async Task ACompletedRecoveryItemDoesNotCountTowardsTheWeekOrTheProgram()
        {
            using (var world = new ProgramWorld())
            {
                var day = world.WeekNo(1).Sessions.Single();
                // Adds a third, NoContent item with OrderBy 2 to week 1's only day, then rewrites
                // the program in the store so the status manager works from the list that holds
                // it.
                day.SessionContent.Add(new SessionContent { SessionId = day.SessionId, ContentType = ContentType.NoContent, ContentName = "Rest", OrderBy = 2 });
                await world.Db.FullUpdateDbProgramAsync(world.Program, CancellationToken.None);
                // The added Rest item is last in this list, at index 2.
                var week1 = day.SessionContent.ToList();
                string Weeks() => string.Join(" ", new OverviewModel(world.StatusManager).GetSessionGroupItems()
                    .Select(w => (w.Enabled ? "open" : "locked") + (w.IsCompleted ? "+done" : w.IsInProgress ? "+going" : "")));

                // Completing the Rest item first does not move the week: after one real item it is
                // only going, and it is done only after the second real one.
                world.StatusManager.CompleteContent(week1[2].SessionContentId);
                world.StatusManager.CompleteContent(week1[0].SessionContentId);
                Assert.Equal("open+going locked locked", Weeks());
                world.StatusManager.CompleteContent(week1[1].SessionContentId);
                Assert.Equal("open+done open locked", Weeks());
                // The test pins the program-wide progress at 40 percent with the Rest item among
                // the completed ones.
                Assert.Equal(40f, world.StatusManager.GetStatusDetails().CompletionProgress.GetProgressPercent());
            }
        }

        [Fact]
        public async Task AYesVoteCompletesTheTaskAndTheLastTaskOfTheWeekRaisesTheCongratulation()
        {
            using (var world = new ProgramWorld())
            {
                var screen = new WeekDetailsViewModel(world.Messenger, world.Manager);
                screen.Prepare(new WeekDetailsViewModel.WeekDetailsNavigationParameter(world.Program.ProgramId, world.Status.UserProgramStatusId, world.WeekNo(1).SessionGroupId, "Start Strong", "Week 1"));
                await screen.Initialize();

                // The index counts only votable tasks, so other kinds of task in the list do not
                // shift it.
                async Task Vote(int index, bool yes)
                {
                    // The app syncs to the server in the background after each change and then
                    // reloads its status; the member's next tap comes once that has settled.
                    await Task.Delay(300);
                    var task = screen.Tasks.OfType<TaskListItemVotableViewModel>().ElementAt(index);
                    task.OpenBehaviour.Open(task, screen);
                    await screen.DoVoting();
                    Assert.True(task.IsCompleteDialogVisible);
                    if (yes) task.PerformYesAsync(); else task.PerformNo();
                }

                await Vote(0, true);
                Assert.True(screen.Tasks.OfType<TaskListItemVotableViewModel>().First().IsDailyTaskCompleted);
                Assert.Equal("1/2 complete", screen.WeeklyProgress);
                // A no on the second task leaves the count at 1/2 and shows nothing, and the same
                // task can still be voted on afterwards.
                await Vote(1, false);
                Assert.Equal("1/2 complete", screen.WeeklyProgress);
                Assert.Empty(world.Shown);

                await Vote(1, true);
                Assert.Equal("2/2 complete", screen.WeeklyProgress);
                // The yes that finishes the week's last task shows exactly one screen, the week
                // congratulation, with a title and body built from the week title given to
                // Prepare.
                var shown = Assert.Single(world.Shown);
                Assert.Equal(typeof(WeekCongratulationViewModel), shown.Screen);
                Assert.Equal("Start Strong Complete!", ((InfoInterrupterParams)shown.Parameter).Title);
                Assert.Equal("Start Strong done", ((InfoInterrupterParams)shown.Parameter).Body);
            }
        }
    }
}
