// Rules that the start tests do not reach: the read-only measure history, a custom behaviour
// goal and the recap without tabs.
using System;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.DB;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;
using MvvmCross.Core.ViewModels;
using Xunit;

namespace Core.Programs.Tests
{
    /// <summary>
    /// Each test builds its own ProgramWorld, so database state does not carry from one test to the
    /// next.
    /// </summary>
    public class RecapAndHistoryTests
    {
        [Fact]
        public async Task ReadOnlyHistoryListsWeeksNewestFirstWithoutTodayAndDropsMeasuresBeforeTheStart()
        {
            using (var world = new ProgramWorld())
            {
                // A Started history entry dates the program's start 30 days back; measures are
                // judged against that date.
                var started = DateTime.UtcNow.AddDays(-30);
                world.Status.UserProgramStatusHistory.Add(new UserProgramStatusHistory { UserProgramStatusId = world.Status.UserProgramStatusId, HistoryStatus = UserProgramStatus.UserProgramStates.Started, HistoryStatusDate = started });
                // Weights from 40, 21 and 14 days ago: only the 40-day one falls before the start,
                // so 190 is dropped and 183.5 and 181 remain.
                foreach (var (days, value) in new[] { (40, 190m), (21, 183.5m), (14, 181m) })
                {
                    world.Status.UserMeasures.Add(new UserMeasure { UserMeasureId = Guid.NewGuid(), MeasurementType = MeasurementType.Weight, MeasureValue = value, MeasureDate = DateTime.UtcNow.AddDays(-days), Active = true });
                }
                // A waist measure on the same day as a kept weight must not appear in the weight
                // history.
                world.Status.UserMeasures.Add(new UserMeasure { UserMeasureId = Guid.NewGuid(), MeasurementType = MeasurementType.Waist, MeasureValue = 34m, MeasureDate = DateTime.UtcNow.AddDays(-14), Active = true });
                world.Db.SaveProgramStatus(world.Status);

                var history = new MeasureHistoryWeightViewModel(world.Manager, Fake.Of<IWebOpener>());
                // IsEditEnabled false opens the history read-only, and Name ends up as
                // DisplayTitle.
                history.Prepare(new BaseMeasureHistoryViewModel.MeasureHistoryParameter(world.Program.ProgramId, world.Status.UserProgramStatusId) { Name = "Weight", IsEditEnabled = false });
                await history.Initialize();

                // Two header-and-row pairs: the two kept weights fall in different weeks, and each
                // week gets a header above its row.
                Assert.Equal(new[] { typeof(MeasureHistoryItemHeaderViewModel), typeof(MeasureHistoryItemViewModel), typeof(MeasureHistoryItemHeaderViewModel), typeof(MeasureHistoryItemViewModel) },
                    history.Items.Select(i => i.GetType()));
                // Newest first, so 14 days ago (181) comes before 21 days ago (183.5), each with
                // the lbs unit.
                Assert.Equal(new[] { "181 lbs", "183.5 lbs" }, history.Items.OfType<MeasureHistoryItemViewModel>().Select(i => i.MeasureValue));
                Assert.Equal("Weight", history.DisplayTitle);
            }
        }

        [Fact]
        public async Task ACustomBehaviourGoalIsSavedWithoutAGoalSetOnceConfirmed_AndClosesTheSelection()
        {
            using (var world = new ProgramWorld())
            {
                // Week 2 is the one with SetSessionGroupGoal content, and the parameters below
                // point at that content.
                var week = world.WeekNo(2);
                var goal = new CreateBehaviorGoalViewModel(world.Manager, world.Messenger);
                goal.Prepare(new CreateBehaviorGoalViewModel.Parameters
                {
                    SessionGroupId = week.SessionGroupId,
                    SessionContentId = week.Sessions.Single().SessionContent.Single(c => c.ContentType == ContentType.SetSessionGroupGoal).SessionContentId,
                    ProgramId = world.Program.ProgramId,
                    UserProgramStatusId = world.Status.UserProgramStatusId
                });
                await goal.Initialize();

                // 61 characters keep the save button off; the 23-character text turns it on and
                // leaves a counter of 37.
                goal.GoalText = new string('a', 61);
                Assert.False(goal.IsSaveButtonActive);
                goal.GoalText = "Walk to work three days";
                Assert.True(goal.IsSaveButtonActive);
                Assert.Equal(37, goal.CharCounter);

                // Declining the confirmation saves nothing, so the goal list is still empty after
                // the first run of the command.
                world.ConfirmAnswer = false;
                await ((MvxAsyncCommandBase)goal.SaveCommand).ExecuteAsync();
                Assert.Empty(world.StatusManager.GetStatusDetails().UserSessionGroupGoals);

                world.ConfirmAnswer = true;
                await ((MvxAsyncCommandBase)goal.SaveCommand).ExecuteAsync();
                var saved = world.StatusManager.GetStatusDetails().UserSessionGroupGoals.Single();
                Assert.Equal("Walk to work three days", saved.GoalText);
                // No SessionGroupGoalSetId, because the text was typed in rather than picked from
                // the week's goal set.
                Assert.Null(saved.SessionGroupGoalSetId);
                // After saving, exactly one Close went to navigation, and it names the selection
                // screen type.
                var close = ((Fake)(object)world.Navigation).Calls.Single(c => c.Method.Name == "Close");
                Assert.Equal(typeof(BehaviorGoalSelectionViewModel), close.Args[0]);
            }
        }

        [Fact]
        public async Task RecapWithoutProgressOverviewListsTheHeaderThenEachWeeksMaterials()
        {
            using (var world = new ProgramWorld())
            {
                // This recap puts everything in one Items collection instead of tabs.
                var recap = new ProgramRecapNoTabsViewModel(world.Manager);
                recap.Prepare(new ProgramsNavigationParameter(world.Program.ProgramId, world.Status.UserProgramStatusId));
                await recap.Initialize();

                // The recap info model is the very first item.
                Assert.Same(recap.RecapInfoModel, recap.Items[0]);
                // Headers join week name and theme with a dash, one per week in order.
                Assert.Equal(new[] { "Week 1 - Start Strong", "Week 2 - Keep Going", "Week 3 - Finish" },
                    recap.Items.OfType<ProgramMaterialsListItemHeaderViewModel>().Select(h => h.SessionName));
                // Four task items: week 1's two web links, then one each from weeks 2 and 3. Week
                // 2's goal content is not among them.
                Assert.Equal(new[] { "WebUrl 1", "WebUrl 1", "WebUrl 2", "WebUrl 3" },
                    recap.Items.OfType<BaseTaskListItemViewModel>().Select(t => t.ContentName));
            }
        }
    }
}
