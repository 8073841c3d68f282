/*
 * Follows a behaviour goal through a program: the week screen opens the goal picker, the picker
 * saves a goal only after confirmation, and the week then shows the confirmation screen and the
 * task as done. Two further tests read the progress tab through the overview model after a goal
 * has been stored, once through the synchronizer's callback and once written straight into the
 * saved status. ProgramWorld supplies the database, status manager, messenger and the record of
 * shown screens, and it is disposed at the end of each test.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.DailyTasks;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.ProgramService.Dto;
using MvvmCross.Core.ViewModels;
using Xunit;

namespace Core.Programs.Tests
{
    public class GoalTests
    {
        [Fact]
        public async Task ABehaviourGoalIsSetOnlyOnceConfirmedAndTheWeekThenShowsItAsSet()
        {
            using (var world = new ProgramWorld())
            {
                var week = new WeekDetailsViewModel(world.Messenger, world.Manager);
                // Opens week 2 of the world's program for its current status; the two strings are
                // the screen's display texts.
                week.Prepare(new WeekDetailsViewModel.WeekDetailsNavigationParameter(world.Program.ProgramId, world.Status.UserProgramStatusId, world.WeekNo(2).SessionGroupId, "Keep Going", "Week 2"));
                await week.Initialize();
                var goalTask = week.Tasks.OfType<TaskListItemSetWeekGoalViewModel>().Single();
                // Opening the behaviour and then selecting the task should show exactly one
                // screen, the goal picker.
                goalTask.OpenBehaviour.Open(goalTask, week);
                week.SelectedTask = goalTask;

                var opened = Assert.Single(world.Shown);
                Assert.Equal(typeof(BehaviorGoalSelectionViewModel), opened.Screen);
                var picker = new BehaviorGoalSelectionViewModel(world.Manager, world.Messenger);
                // The picker is prepared with the parameter the week passed, as navigation would
                // hand it over.
                picker.Prepare((DailyTaskNavigationParameter)opened.Parameter);
                await picker.Initialize();
                var suggestion = picker.Items.OfType<BehaviorGoalItemViewModel>().Single();

                // A declined confirmation leaves the status without any week goal.
                world.ConfirmAnswer = false;
                await ((MvxAsyncCommandBase)picker.SelectCommand).ExecuteAsync(suggestion);
                Assert.Empty(world.StatusManager.GetStatusDetails().UserSessionGroupGoals);

                world.ConfirmAnswer = true;
                // A confirmed choice stores the suggestion's text as the week's goal.
                await ((MvxAsyncCommandBase)picker.SelectCommand).ExecuteAsync(suggestion);
                Assert.Equal("Walk daily", world.StatusManager.GetStatusDetails().UserSessionGroupGoals.Single().GoalText);

                // The week picks up the goal-set message only when it processes messages, so the
                // confirmation screen is checked afterwards.
                await week.ProcessMessages();
                var confirmation = world.Shown.Last();
                Assert.Equal(typeof(GoalSetConfirmationViewModel), confirmation.Screen);
                Assert.Equal("Your goal is set!", ((InfoInterrupterParams)confirmation.Parameter).Title);
                Assert.Equal("Walk daily", ((InfoInterrupterParams)confirmation.Parameter).Body);
                Assert.True(goalTask.IsDailyTaskCompleted);
                Assert.Equal("Behavior goal set", goalTask.TaskName);
                // The goal task now counts as one of the week's two tasks done.
                Assert.Equal("1/2 complete", week.WeeklyProgress);
            }
        }

        [Fact]
        public async Task ASetWeekGoalStaysOnTheProgressTabOnceTheSyncedStatusIsReadBack()
        {
            using (var world = new ProgramWorld())
            {
                // The toggle is turned on and the program written back to the database before the
                // goal is added.
                world.Program.FeatureToggle.HasSessionGroupGoals = true;
                await world.Db.FullUpdateDbProgramAsync(world.Program, CancellationToken.None);
                var week = world.WeekNo(2);
                // The goal uses week 2's single goal set and the id of its set-goal content item.
                world.StatusManager.AddUserSessionGroupGoal(week.SessionGroupId, "Walk daily", week.SessionGroupGoalSets.Single().SessionGroupGoalSetId,
                    week.Sessions.Single().SessionContent.Single(c => c.ContentType == ContentType.SetSessionGroupGoal).SessionContentId);

                // What the synchronizer hands over once the status is sent.
                ((IOnUserProgramContentStatusChangedListener)world.StatusManager).OnStatusSyncronizationFinished(world.Db.GetUserProgramStatusWithChildren(world.Status.UserProgramStatusId));

                // The progress tab is read through the status manager after it has been given the
                // status read back from the database.
                var items = await new OverviewModel(world.StatusManager).GetProgressListingAsync(CancellationToken.None);
                Assert.Equal("Walk daily", items.OfType<ProgressWeekItemViewModel>().Single().GoalText);
            }
        }

        [Fact]
        public async Task AWeekGoalWhoseWeekTheProgramNoLongerHasStillLeavesTheProgressTabListed()
        {
            using (var world = new ProgramWorld())
            {
                world.Program.FeatureToggle.HasSessionGroupGoals = true;
                await world.Db.FullUpdateDbProgramAsync(world.Program, CancellationToken.None);
                // One goal belongs to week 2; the other names a session group that the program
                // does not contain. Both are saved straight into the status, and the assertion
                // expects both goals listed in that order.
                world.Status.UserSessionGroupGoals.Add(new UserSessionGroupGoal { UserProgramStatusId = world.Status.UserProgramStatusId, SessionGroupId = world.WeekNo(2).SessionGroupId, GoalText = "Walk daily", OrderBy = 2 });
                world.Status.UserSessionGroupGoals.Add(new UserSessionGroupGoal { UserProgramStatusId = world.Status.UserProgramStatusId, SessionGroupId = Guid.NewGuid(), GoalText = "Sleep early", OrderBy = 4 });
                world.Db.SaveProgramStatus(world.Status);

                var items = await new OverviewModel(world.StatusManager).GetProgressListingAsync(CancellationToken.None);
                Assert.Equal(new[] { "Walk daily", "Sleep early" }, items.OfType<ProgressWeekItemViewModel>().Select(w => w.GoalText));
            }
        }
    }
}
