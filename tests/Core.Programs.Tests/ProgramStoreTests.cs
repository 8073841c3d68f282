/*
 * Checks what the program database keeps. A program reads back with its weeks, sessions, contents,
 * goal sets and status. A status from the server adds its task completions while keeping those
 * made on the phone.
 */
using System;
using System.Linq;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Services;
using CYRINO.ProgramService.Dto;
using Xunit;

namespace Core.Programs.Tests
{
    public class ProgramStoreTests
    {
        [Fact]
        public void StoredProgramReadsBackFromTheFileWithItsWeeksSessionsTasksAndStatus()
        {
            using (var world = new ProgramWorld())
            {
                // A second service over the world's database file, so the read shows what reached
                // the file.
                var db = new ProgramDbService(new DbWorker(world.DbPath));
                var program = db.GetProgramWithChildrens(world.Program.ProgramId);

                Assert.Equal("Walk", program.Name);
                // Weeks and contents are sorted by OrderBy before comparing, so the assertions do
                // not rest on read order.
                var weeks = program.SessionGroups.OrderBy(g => g.OrderBy).ToList();
                Assert.Equal(new[] { "Start Strong", "Keep Going", "Finish" }, weeks.Select(w => w.Theme));
                Assert.Equal(new[] { ContentType.WebUrl, ContentType.SetSessionGroupGoal },
                    weeks[1].Sessions.Single().SessionContent.OrderBy(c => c.OrderBy).Select(c => c.ContentType));
                // The second week has a single goal set, with the text "Walk daily".
                Assert.Equal("Walk daily", weeks[1].SessionGroupGoalSets.Single().GoalText);
                Assert.Equal(UserProgramStatus.UserProgramStates.Started, db.GetUserProgramStatus(world.Status.UserProgramStatusId).CurrentStatus);
            }
        }

        [Fact]
        public void ServerStatusCompletesTasksButKeepsTheOnesCompletedOnThePhone()
        {
            using (var world = new ProgramWorld())
            {
                var tasks = world.WeekNo(1).Sessions.Single().SessionContent.ToList();
                // The first task is completed through the status manager, as on the phone.
                world.StatusManager.CompleteContent(tasks[0].SessionContentId);

                // The status object gains a completion only for the second task, as a status from
                // the server would bring.
                world.Status.SessionContentStatuses.Add(new UserSessionContentStatus
                {
                    UserProgramStatusId = world.Status.UserProgramStatusId,
                    SessionId = tasks[1].SessionId,
                    SessionContentId = tasks[1].SessionContentId,
                    CompletionDate = DateTime.UtcNow,
                });
                world.Db.SaveProgramStatus(world.Status);

                var statuses = world.Db.GetUserSessionContentStatuses(world.Status.UserProgramStatusId);
                // Every task of the session ends up completed: saving the status marked the second
                // task and did not undo the first.
                Assert.All(tasks, t => Assert.True(statuses.Single(s => s.SessionContentId == t.SessionContentId).IsCompleted));
            }
        }
    }
}
