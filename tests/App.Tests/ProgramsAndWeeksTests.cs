// Run from the start as alex: the programs list, details and starting a program; the
// program overview with its tabs; week details and its daily tasks. The tests share one backend, so
// each works whether Run Ready is still purchased or already started.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Placed in the xUnit collection named App, so these tests run one at a time with the other
    /// classes marked the same way, and the AppFixture handed to the constructor is the one that
    /// collection shares.
    /// </summary>
    [Collection("App")]
    public class ProgramsAndWeeksTests
    {
        /// <summary>
        /// The commands that log alex in, put before every run; with them counted, a test's first
        /// own command gives screen 6.
        /// </summary>
        private static readonly string[] Login = AppFixture.Login("alex");
        private readonly AppFixture _app;

        public ProgramsAndWeeksTests(AppFixture app)
        {
            _app = app;
        }

        // Screen i of the result is the one after command i of the list (the login's five commands first).
        // alex's list puts the programs with the latest activity first, and other tests add activity, so a
        // command names a program by the end of its status id ({11} Healthy Habits, {12} Run Ready, {13} Sleep
        // Reset started, {14} Sleep Reset expired), found in the list as it stands before the run.
        private string[] RunAsAlex(params string[] commands)
        {
            // Reads the list in a run of its own: index 0 is the screen before any command, so
            // with the five login commands and the two here, index 7 is the screen after "in
            // Sections[0]", the programs list.
            var list = _app.Run(_app.NewDataFolder(), Login.Concat(new[] { "do OpenProgramsListCommand", "in Sections[0]" }).ToArray())[7];
            // Maps a {NN} match to a list index: it takes the line holding a ProgramViewModel
            // whose id contains -0000000100, then NN, then a comma, and keeps the text before the
            // first ], less the [. For example, a line "[2] ProgramViewModel { ... -000000010012,
            // ..." turns {12} into 2. First throws when no line matches, so a program missing from
            // the list fails the test here.
            string Item(Match id) => list.Split('\n').Select(l => l.Trim()).First(l => l.Contains("] ProgramViewModel {") && l.Contains("-0000000100" + id.Groups[1].Value + ",")).Split(']')[0].TrimStart('[');
            // Every {NN} in a command becomes that index, so "Programs[{12}]" in the example above
            // becomes "Programs[2]"; the acting run again starts from a new data folder with the
            // login first, so its screen indices count the login too.
            return _app.Run(_app.NewDataFolder(), Login.Concat(commands.Select(c => Regex.Replace(c, @"\{(\d\d)\}", Item))).ToArray());
        }

        [Fact]
        public void ProgramsListDetailsAndStart_EnrolledIsRefused_ExpiredAsksForEnrollment()
        {
            // Opens Healthy Habits and tries to start it, opens the expired Sleep Reset and goes
            // through enrolling, then starts Run Ready; command k of this list gives screen k + 5,
            // so the final up is screen 22.
            var s = RunAsAlex("do OpenProgramsListCommand", "in Sections[0]", "do OpenProgramCommand Programs[{11}]", "up", "tap btnStart", "tap Button1",
                "in Sections[0]", "do OpenProgramCommand Programs[{14}]", "up", "do EnrollCommand", "do ButtonCommand", "back",
                "in Sections[0]", "do OpenProgramCommand Programs[{12}]", "up", "tap btnStart", "up");
            Assert.Contains("Programs [4]", s[7]);
            Assert.Contains("fragment: ProgramDetailsView  ProgramDetailsViewModel", s[8]);
            Assert.Contains("SubheaderDuration = \"4 weeks - Enrolled\"", s[8]);
            // Starting a program already enrolled in brings an alert instead of the overview, and
            // Button1 on it returns to the list at screen 11.
            Assert.Contains("dialog: AlertDialogFragment", s[10]);
            Assert.Contains("fragment: ProgramListView  ProgramsListViewModel", s[11]);
            Assert.Contains("SubheaderDuration = \"2 weeks - Expired\"", s[13]);
            // The expired program asks for enrollment: EnrollCommand, command 10 here, shows the
            // confirmation interrupter at screen 15.
            Assert.Contains("dialog: ProgramConfirmationInterrupterView  ProgramConfirmationInterrupterViewModel", s[15]);
            Assert.Contains("fragment: ProgramOverviewView  ProgramOverviewViewModel", s[22]);
            Assert.Contains("SubheaderDuration=\"3 weeks - In Progress\", Title=\"Run Ready\"", s[22]);
        }

        [Fact]
        public void OverviewTabsOfAStartedProgram_AndTheOverviewWithoutTabs()
        {
            // Starts Run Ready and walks its three tabs, then goes back and opens the started
            // Sleep Reset.
            var s = RunAsAlex("do OpenProgramsListCommand", "in Sections[0]", "do OpenProgramCommand Programs[{12}]", "up", "tap btnStart", "up",
                "in Tabs[0]", "up", "in Tabs[1]", "do SelectItemCommand Items[0]", "up", "in Tabs[2]", "up", "back",
                "in Sections[0]", "do OpenProgramCommand Programs[{13}]");
            Assert.Contains("in Tabs[0]: SessionsTabViewModel", s[12]);
            Assert.Contains("Items [3]", s[12]);
            Assert.Contains("Theme=\"Finish line\"", s[12]);
            Assert.Contains("in Tabs[1]: ProgressTabViewModel", s[14]);
            Assert.Contains("Name=\"Measurements\"", s[14]);
            // Selecting the first progress item, command 10 here, leaves the overview on screen.
            Assert.Contains("fragment: ProgramOverviewView  ProgramOverviewViewModel", s[15]);
            Assert.Contains("in Tabs[2]: ProgramDetailsTabViewModel", s[17]);
            Assert.Contains("Title = \"Run Ready\"", s[17]);
            // The started Sleep Reset opens on the layout without tabs, in read-only mode, at
            // screen 21.
            Assert.Contains("fragment: ProgramOverviewNoTabsView  ProgramOverviewNoTabsViewModel", s[21]);
            Assert.Contains("IsReadOnlyMode=True", s[21]);
            Assert.Contains("Theme=\"Keep the rhythm\"", s[21]);
        }

        [Fact]
        public void WeekTasksVideoSurveyMeasurementRun_VotesAndCheers_WeekCongratulation_ReadOnlyWeek()
        {
            // Does all four tasks of Run Ready's second week item in the order video, survey,
            // measurements, run, then opens two Sleep Reset weeks; command k gives screen k + 5,
            // so OpenWeekDetailsCommand, the 8th, gives screen 13.
            var s = RunAsAlex("do OpenProgramsListCommand", "in Sections[0]", "do OpenProgramCommand Programs[{12}]", "up", "tap btnStart", "up",
                "in Tabs[0]", "do OpenWeekDetailsCommand Items[1]",
                "do ClickOnTaskCommand Tasks[1]", "back", "in Tasks[1]", "in DialogModel", "do YesCommand", "up", "up", "do ButtonCommand",
                "do ClickOnTaskCommand Tasks[3]", "back", "tap Button1", "do ButtonCommand",
                "do ClickOnTaskCommand Tasks[4]", "in Items[0]", "set MeasureValue 1200", "set MeasureValue 182.5", "up",
                "in Items[1]", "set MeasureValue 34", "up", "in Items[2]", "set MeasureValue 22", "up", "back", "do ButtonCommand",
                "do ClickOnTaskCommand Tasks[2]", "do ManualEntryCommand", "in Source[1]", "set DistanceMiles 0", "up",
                "in Source[2]", "set Duration 00:32:00", "up", "in Source[1]", "set DistanceMiles 3.1", "up",
                "tap save_menu_item", "set Rating 4", "do ContinueButtonCommand", "do ButtonCommand", "do ButtonCommand",
                "back", "in Sections[0]", "do OpenProgramCommand Programs[{13}]", "do OpenWeekDetailsCommand Items[0]",
                "back", "do OpenWeekDetailsCommand Items[1]", "do ClickOnTaskCommand Tasks[1]");
            Assert.Contains("fragment: WeekDetailsView  WeekDetailsViewModel", s[13]);
            // Nothing done yet: 0 of the week's 4 tasks.
            Assert.Contains("WeeklyProgress = \"0/4 complete\"", s[13]);
            Assert.Contains("activity: DailyTaskVideoView  DailyTaskVideoViewModel", s[14]);
            // Back from the video, the task item asks whether it was completed; Yes there, the
            // 13th command, brings the cheer dialog at screen 18.
            Assert.Contains("IsCompleteDialogVisible = True", s[16]);
            Assert.Contains("dialog: TaskCheerMessageView  TaskCheerMessageViewModel", s[18]);
            Assert.Contains("Text = \"Nice\"", s[18]);
            Assert.Contains("activity: DailyTaskSurveyWebView  DailyTaskSurveyWebViewModel", s[22]);
            Assert.Contains("Url = \"https://survey.local/run-ready-week1?partyId=1001\"", s[22]);
            Assert.Contains("Text = \"Thanks for telling us\"", s[24]);
            Assert.Contains("activity: DailyTaskMeasurementViewView  DailyTaskMeasurementViewModel", s[26]);
            // 1200 is refused and leaves the field empty, while 182.5 at the next screen is kept.
            Assert.Contains("MeasureValue = \"\"", s[28]);
            Assert.Contains("MeasureValue = \"182.5\"", s[29]);
            Assert.Contains("Text = \"Logged\"", s[37]);
            Assert.Contains("fragment: DailyTaskRunSelectCardioView  DailyTaskRunSelectCardioViewModel", s[39]);
            // With a duration of 32 minutes but a distance of 0 miles the run cannot be saved;
            // setting 3.1 miles gives screen 48, and after up, Save is enabled at 49.
            Assert.Contains("IsSaveButtonEnabled = False", s[46]);
            Assert.Contains("IsSaveButtonEnabled = True", s[49]);
            Assert.Contains("dialog: RateWorkoutView  RateWorkoutViewModel", s[50]);
            Assert.Contains("Text = \"Great run\"", s[52]);
            // The rating's continue button shows the run's cheer and brings the week to 4 of 4,
            // and the next ButtonCommand shows the week congratulation.
            Assert.Contains("WeeklyProgress = \"4/4 complete\"", s[52]);
            Assert.Contains("dialog: WeekCongratulationView  WeekCongratulationViewModel", s[53]);
            Assert.Contains("TextHeader = \"Longer runs Complete!\"", s[53]);
            Assert.Contains("fragment: ProgramOverviewView  ProgramOverviewViewModel", s[54]);
            // Sleep Reset's weeks open as the read-only week view.
            Assert.Contains("fragment: WeekDetailsReadOnlyView  WeekDetailsReadOnlyViewModel", s[58]);
            Assert.Contains("ContentName=\"A calm bedtime routine\"", s[58]);
            // A document task: its file comes from the backend at the API base and opens in the PDF viewer, no toast or snackbar.
            Assert.Contains("ContentType=Document, ContentName=\"Sleep diary (PDF)\", ContentUri=\"" + _app.BaseAddress + "/docs/sleep/diary.pdf\"", s[60]);
            Assert.Contains("fragment: WeekDetailsReadOnlyView", s[61]);
            Assert.Contains("intent: Intent { act=android.intent.action.VIEW dat=content://", s[61]);
            Assert.Contains("diary.pdf typ=application/pdf }", s[61]);
            Assert.DoesNotContain("toast:", s[61]);
            Assert.DoesNotContain("snackbar:", s[61]);
        }
    }
}
