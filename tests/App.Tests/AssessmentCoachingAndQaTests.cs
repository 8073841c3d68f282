// Run from the start: the health assessment with each answer kind, two coaching bookings of
// which the second asks for a slot the first took, and a QA switch with its effect. The seed member robin
// is theirs, so what they post leaves alex as other tests find him.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The class runs in the shared App collection, one test at a time with the other classes,
    /// against the single backend.
    /// </summary>
    [Collection("App")]
    public class AssessmentCoachingAndQaTests
    {
        /// <summary>
        /// This class's own seed member logs in first in every test here, so screen 5 is Home.
        /// </summary>
        private static readonly string[] Login = AppFixture.Login("robin");
        /// <summary>
        /// Up leaves a chosen answer and the step's model, then enters the step's current model
        /// again, so the next "in Elements[...]" starts from the step and not from inside the last
        /// answer.
        /// </summary>
        private static readonly string[] Up = { "up", "up", "in CurrentModel" };
        private readonly AppFixture _app;

        public AssessmentCoachingAndQaTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void HealthAssessment_FirstTimeEveryAnswerKindSubmitted_SummaryShowsResultsAndRecommendations()
        {
            // Index 8 is the first-time assessment opened from the first message, 10 step 1 after
            // Next, 13 step 2 after the first answer, 18 step 3, 23 and 26 two answers on that
            // step, 29 step 4 after Next, 32 the summary after the last answer, 33 and 35 its two
            // pages, 36 after Back.
            var s = _app.Run(_app.NewDataFolder(), Login.Concat(new[]
            {
                "do ViewMessagesCommand", "do ReloadCommand", "do ClickCommand Messages[0]", "do CreateProfileCommand", "do NextCommandClicked",
                "in CurrentModel", "in Elements[2]", "do ChooseItem" }).Concat(Up).Concat(new[] { "in Elements[3]", "do ChooseItem" }).Concat(Up)
                .Concat(new[] { "in Elements[1]", "do ChooseItem", "up", "in Elements[3]", "do ChooseItem", "up", "up", "do NextCommandClicked",
                "in CurrentModel", "in Elements[1]", "do ChooseItem", "in Pages[0]", "up", "in Pages[1]", "back" }).ToArray());
            Assert.Contains("fragment: HealthAssessmentFirstTimeView  HealthAssessmentFirstTimeViewModel", s[8]);
            Assert.Contains("Title = \"Step 1 of 4\"", s[10]);
            Assert.Contains("Title = \"Step 2 of 4\"", s[13]);
            Assert.Contains("Title = \"Step 3 of 4\"", s[18]);
            Assert.Contains("Title=\"Reduce stress\"", s[26]);
            Assert.Contains("Title = \"Step 4 of 4\"", s[29]);
            Assert.Contains("fragment: HealthAssessmentSummaryView  HealthAssessmentSummaryViewModel", s[32]);
            Assert.Contains("ProgramRecommendViewModel { Title=\"Healthy Habits\"", s[33]);
            Assert.Contains("ArticleRecommendViewModel { Title=\"Why sleep matters\"", s[33]);
            Assert.Contains("SummaryResultsItemViewModel { Description=\"1-2 times a week\", Title=\"Fitness\" }", s[35]);
            Assert.Contains("SummaryResultsItemViewModel { Description=\"Good\", Title=\"Nutrition\" }", s[35]);
            // The two answers picked on step 3 appear in one Description, joined by a newline.
            Assert.Contains("SummaryResultsItemViewModel { Description=\"Lose weight\\nReduce stress\", Title=\"Goals\" }", s[35]);
            Assert.Contains("SummaryResultsItemViewModel { Description=\"Low Under 6 hours\", Title=\"Sleep\" }", s[35]);
            Assert.Contains("fragment: HealthAssessmentFirstTimeView", s[36]);
        }

        [Fact]
        public void Coaching_SecondDeviceAsksForTheSlotTheFirstBooked_IsToldItIsTakenAndGetsTheFreeSlots()
        {
            // The login plus the four commands that reach the first schedule's time slots; both
            // phones run these, so they see the same list.
            var toSlots = Login.Concat(new[] { "do ItemClickCommand Source[1]", "do DismissButtonCommand", "do ScheduleConsultationCommand", "in Schedules[0]" });
            // Both phones send this same command for the first slot: otherPhone books it through
            // Run, and phone sends it only after that run has finished.
            var (otherPhone, book) = (_app.NewDataFolder(), "do TimeSlotClickCommand TimeSlots[0]");
            // phone is started directly rather than through Run, so it keeps running while
            // otherPhone's whole run completes; it is disposed at the end of the block.
            using (var phone = _app.StartApp(_app.NewDataFolder()))
            {
                foreach (var command in toSlots)
                {
                    phone.StandardInput.WriteLine(command);
                }

                // ReadUntil reads line by line up to the slot list header and leaves the stream
                // open, so more commands can be written later.
                var shown = ReadUntil(phone, "  TimeSlots [");
                // The next read stops on the first slot's line, which is the last line of that
                // text; it is kept to compare with the list after booking.
                var slot = ReadUntil(phone, "    [0] SchedulerTimeSlotItemViewModel").Split('\n').Last();

                // Index 10 is contact info after booking, 13 after submitting a confirmation that
                // differs from the phone number, 15 after submitting matching numbers.
                var s = _app.Run(otherPhone, toSlots.Concat(new[] { book, "set Phone 555-123-4567", "set PhoneConfirm 555-000-0000", "do SubmitCommand",
                    "set PhoneConfirm 555-123-4567", "do SubmitCommand" }).ToArray());
                Assert.Contains("fragment: ContactInfoView  ContactInfoViewModel", s[10]);
                Assert.Contains("IsError = True", s[13]);
                Assert.Contains("toast: Your consultation call has been scheduled", s[15]);
                Assert.Contains("Mode=ConsultScheduled", s[15]);

                foreach (var command in new[] { book, "tap Button1", "up", "in Schedules[0]", "quit" })
                {
                    phone.StandardInput.WriteLine(command);
                }

                // ReadToEnd returns once the host closes its output after quit; rest[0] is what
                // was left of the earlier screen, rest[1] the reply to booking, rest[4] the list
                // after reopening the schedule.
                var rest = phone.StandardOutput.ReadToEnd().Split("\n> ");
                // Cutting at the echoed command keeps the search to the reopened list alone.
                var slots = rest[4].Substring(rest[4].IndexOf("in Schedules[0]: "));
                Assert.Contains("fragment: SchedulerOverviewView", shown);
                Assert.Contains("\"Unavailable | Sorry, this coaching time is already past. Please select a different one. | [OKAY.]\"", rest[1]);
                // The slot line is compared from its '{' onward, so its "[0]" prefix plays no
                // part, and the booked slot must be absent wherever the other slots now sit.
                Assert.DoesNotContain(slot.Substring(slot.IndexOf('{')), slots);
                Assert.Contains("  TimeSlots [", slots);
            }
        }

        [Fact]
        public void QaSettingsInDev_ChartRefusesText_MockMessagesSwitchFillsTheInbox()
        {
            // RunIn with "Dev" sets CYRINO_APP_CONFIGURATION for this start; index 7 is QA
            // settings, 9 the chart from item 15, 11 after adding 7.5, 13 after trying "abc", 16
            // after switching item 7 on, 21 the inbox after reload.
            var s = _app.RunIn("Dev", _app.NewDataFolder(), Login.Concat(new[]
            {
                "do ViewSettingsCommand", "do QASettingsCommand", "in SettingsItems[15]", "do ClickCommand", "set Value 7.5", "do AddCommand",
                "set Value abc", "do AddCommand", "back", "in SettingsItems[7]", "set Value true", "up", "back", "back",
                "do ViewMessagesCommand", "do ReloadCommand"
            }).ToArray());

            Assert.Contains("fragment: QASettingsMainPageView  QASettingsMainPageViewModel", s[7]);
            Assert.Contains("SettingsItems [24]", s[7]);
            Assert.Contains("activity: ChartActivity  ChartViewModel", s[9]);
            Assert.Contains("Source [1]", s[11]);
            // The chart holds one value at 11, and the text "abc" at 13 is refused with a toast.
            Assert.Contains("toast: Unnable to add this value", s[13]);
            Assert.Contains("SettingMessagesItem { Value=True, Name=\"Mock Messages\"", s[16]);
            Assert.Contains("Message=\"Welcome to your messages.\"", s[21]);
        }

        /// <summary>
        /// Reads output lines up to and including the first that starts with the prefix, and
        /// returns them joined by '\n' with trailing white space trimmed; if output ends first,
        /// everything read is returned. It reads only that far, so the process keeps running for
        /// more commands.
        /// </summary>
        private static string ReadUntil(Process process, string start)
        {
            var text = new StringBuilder();
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                text.Append(line).Append('\n');
                if (line.StartsWith(start))
                {
                    break;
                }
            }

            return text.ToString().TrimEnd();
        }
    }
}
