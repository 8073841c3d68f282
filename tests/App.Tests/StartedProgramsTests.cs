// Run from the start as jamie (Healthy Habits and Run Ready started): behaviour goals, measurement
// history, program completion and recap, contacting the coach.
using System.Linq;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Each test logs jamie in on a fresh data folder and then works inside one started program
    /// chosen by its list index.
    /// </summary>
    [Collection("App")]
    public class StartedProgramsTests
    {
        private readonly AppFixture _app;

        public StartedProgramsTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>Logs jamie in (the redirect interrupter answered "Later") and opens a started program from the list;
        /// screen [6] is the program overview.</summary>
        private string[] RunInProgram(int program, params string[] commands)
        {
            // Nine commands come before the test's own: the five login commands, Later on the
            // redirect interrupter, then the list, its first section, and the program at the given
            // index.
            var login = AppFixture.Login("jamie").Concat(new[]
                { "do NegativeButtonCommand", "do OpenProgramsListCommand", "in Sections[0]", $"do OpenProgramCommand Programs[{program}]" });
            var screens = _app.Run(_app.NewDataFolder(), login.Concat(commands).ToArray());
            // Screen 9 follows the ninth command, the program opening, so an index that does not
            // open the overview fails here, before the test's own asserts.
            Assert.Contains("fragment: ProgramOverviewView  ProgramOverviewViewModel", screens[9]);
            // Drops the login screens: s[0] of the result is the overview, and s[k] is the screen
            // after the k-th command passed in.
            return screens.Skip(9).ToArray();
        }

        [Fact]
        public void ACustomBehaviourGoalIsSetFromTheWeekTask_AfterACancelAndATooLongText()
        {
            // The first week item's fifth task opens goal selection: a suggested goal is picked
            // and then cancelled, and the custom goal, item 2, is written twice, the first text
            // being too long.
            var s = RunInProgram(0, "in Tabs[0]", "do OpenWeekDetailsCommand Items[0]", "do ClickOnTaskCommand Tasks[4]", "do SelectCommand Items[0]", "tap Button2",
                "do SelectCommand Items[2]", "tap save_goal_button", "set GoalText Walk to work every day and take the stairs at the office every time",
                "set GoalText Walk to work three days this week", "tap save_goal_button", "tap Button1", "do ButtonCommand", "back", "in Tabs[0]", "do OpenWeekDetailsCommand Items[0]");
            Assert.Contains("fragment: BehaviourGoalSelectionView  BehaviorGoalSelectionViewModel", s[3]);
            Assert.Contains("ReasonText=\"Movement after meals helps digestion\"", s[3]);
            Assert.Contains("ReasonText=\"Hydration keeps energy up\"", s[3]);
            Assert.Contains("BehaviorCustomGoalItemViewModel", s[3]);
            // Picking a suggested goal asks for confirmation; CANCEL returns to the selection at
            // s[5] with no dialog.
            Assert.Contains("taps: Button1 \"SET GOAL\", Button2 \"CANCEL\"", s[4]);
            Assert.Contains("fragment: BehaviourGoalSelectionView", s[5]);
            Assert.DoesNotContain("dialog:", s[5]);
            Assert.Contains("fragment: CreateBehaviourGoalView  CreateBehaviorGoalViewModel", s[6]);
            // Save with no text yet is refused: the screen reports that the button is not enabled
            // and stays on the create view.
            Assert.Contains("save_goal_button is not enabled\nactivity: RootNavigationView  RootNavigationViewModel\nfragment: CreateBehaviourGoalView", s[7]);
            // The long text keeps Save inactive, and the shorter one makes it active at s[9].
            Assert.Contains("IsSaveButtonActive = False", s[8]);
            Assert.Contains("IsSaveButtonActive = True", s[9]);
            Assert.Contains("fragment: WeekDetailsView  WeekDetailsViewModel", s[11]);
            Assert.Contains("dialog: GoalSetConfirmationView  GoalSetConfirmationViewModel", s[11]);
            Assert.Contains("Text = \"Walk to work three days this week\"", s[11]);
            Assert.DoesNotContain("CreateBehaviourGoalView", s[11]);
            // Reopening the week at s[15] shows the goal task completed, one of six.
            Assert.Contains("WeeklyProgress = \"1/6 complete\"", s[15]);
            Assert.Contains("TaskListItemSetWeekGoalViewModel { IsDailyTaskCompleted=True", s[15]);
        }

        [Fact]
        public void MeasurementHistoryListsTheWeeks_RefusesAnOutOfRangeWeight_KeepsTodaysValue()
        {
            // The third item of the progress tab is the weight history: 2000 is entered and
            // refused, 178.4 is accepted, and after going back the history is opened again.
            var s = RunInProgram(0, "in Tabs[1]", "in Items[2]", "do ClickCommand", "in Items[1]", "set MeasureValue 2000", "set MeasureValue 178.4", "up", "back",
                "in Tabs[1]", "in Items[2]", "do ClickCommand");
            Assert.Contains("activity: MeasureHistoryWeightView  MeasureHistoryWeightViewModel", s[3]);
            // Earlier weeks' values are listed at s[3], among them 181 and 183.5 lbs.
            Assert.Contains("MeasureHistoryItemViewModel { MeasureValue=\"181 lbs\"", s[3]);
            Assert.Contains("MeasureHistoryItemViewModel { MeasureValue=\"183.5 lbs\"", s[3]);
            // 2000 is refused, so the value is left empty.
            Assert.Contains("MeasureValue=\"\", MeasureUnit=\"lbs\"", s[5]);
            Assert.Contains("MeasureValue=\"178.4\", MeasureUnit=\"lbs\"", s[6]);
            Assert.Contains("fragment: ProgramOverviewView", s[8]);
            // Reopened at s[11], today's item still holds 178.4, with ValueEdited false.
            Assert.Contains("MeasureHistoryItemTodayViewModel { Placeholder=\"add\", ValueEdited=False, MeasureValue=\"178.4\"", s[11]);
        }

        [Fact]
        public void CompletingAProgramAsksFirst_ThenCongratulates_AndShowsTheRecapTabs()
        {
            // List index 1, which the congratulation note names Run Ready: the first completion is
            // cancelled with Button2, the second is confirmed with Button1, and the
            // congratulation's button opens the recap and its pages.
            var s = RunInProgram(1, "do CompleteProgramAsync", "tap Button2", "do CompleteProgramAsync", "tap Button1", "do ButtonCommand", "in Pages[0]", "up", "in Pages[1]");
            Assert.Contains("taps: Button1 \"COMPLETE\", Button2 \"CANCEL\"", s[1]);
            Assert.Contains("fragment: ProgramOverviewView", s[2]);
            // Cancel leaves the overview with no dialog.
            Assert.DoesNotContain("dialog:", s[2]);
            Assert.Contains("dialog: ProgramCongratulationView  ProgramCongratulationViewModel", s[4]);
            Assert.Contains("Note = \"Remember, Run Ready content is", s[4]);
            Assert.Contains("fragment: ProgramRecapView  ProgramRecapViewModel", s[5]);
            // Page 0 shows weight progress; page 1 lists the materials by week, with the week's
            // video.
            Assert.Contains("MeasureProgressItemWeightViewModel", s[6]);
            Assert.Contains("ProgramMaterialsListItemHeaderViewModel { SessionName=\"Week 1", s[8]);
            Assert.Contains("ProgramRecapTaskListItemViewModel { ContentType=Video, ContentName=\"Running form\"", s[8]);
        }

        [Fact]
        public void CoachIsContactedFromTheProgramMenu_TheEmailWarningReturnsUntilAccepted()
        {
            // The menu's first action opens the coach screen; SendEmail shows a warning, which is
            // cancelled, then shown again and accepted with OK, and a third send follows.
            var s = RunInProgram(0, "tap menuAction0", "do SendEmailCommand", "tap Button2", "do SendEmailCommand", "tap Button1", "do SendEmailCommand");
            Assert.Contains("menu: menuAction0 \"Talk to your coach\"", s[0]);
            Assert.Contains("fragment: ContactCoachLaurenView  ContactCoachLaurenViewModel", s[1]);
            Assert.Contains("ButtonName = \"Email Lauren\"", s[1]);
            Assert.Contains("taps: Button1 \"OK\", Button2 \"CANCEL\"", s[2]);
            Assert.Contains("taps: Button1 \"OK\", Button2 \"CANCEL\"", s[4]);
            // Once OK was given, the third SendEmail brings no warning.
            Assert.DoesNotContain("dialog:", s[6]);
        }
    }
}
