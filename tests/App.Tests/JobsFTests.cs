// Jobs 20 to 22 run from the start: cardio workouts (without a monitor, by manual entry, and with the
// QA heart-rate mocks through the zones), the workout history, and exercises with their settings.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace App.Tests
{
    [Collection("App")]
    public class JobsFTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        private readonly AppFixture _app;

        public JobsFTests(AppFixture app)
        {
            _app = app;
        }

        private string[] Run(string folder, params string[] commands) => _app.Run(folder, Login.Concat(commands).ToArray());

        [Fact]
        public void CardioWithoutMonitor_TrackedRunAndManualEntry_AreRecapped_BackLeavesTheRecap()
        {
            var s = Run(_app.NewDataFolder(), "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[2]",
                "do SelectActivityCommand", "do SelectItemCommand Activities[9]", "do SaveCommand", "do StartWorkoutCommand", "", "",
                "do RateWorkout", "tap Button1", "set Rating 5", "set Comment felt strong", "do ContinueButtonCommand", "back",
                "do ItemClickCommand Items[0]", "tap action_save", "in Source[1]", "set DistanceMiles 3", "up", "in Source[2]",
                "set Duration 00:30:00", "up", "tap action_save", "set Rating 4", "do ContinueButtonCommand");
            Assert.Contains("dialog: ActivityTypeMvxDialogView  ActivityTypeViewModel", s[9]);
            Assert.Contains("SelectedActivity = Running", s[11]);
            Assert.Contains("fragment: CardioTrackingWithoutHRView  CardioTrackingWithoutHRViewModel", s[12]);
            Assert.Contains("notification: FitZone: Workout Started", s[12]);
            Assert.DoesNotContain("TimeString = \"00:00:00\"", s[14]);
            Assert.Contains("END & SAVE WORKOUT", s[15]);
            Assert.Contains("dialog: RateWorkoutView  RateWorkoutViewModel", s[16]);
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", s[19]);
            Assert.Contains("Notes = \"felt strong\"", s[19]);
            Assert.Contains("fragment: CardioWorkoutSubtypeListView", s[20]);
            Assert.Contains("no view or menu item action_save took the tap", s[22]);
            Assert.Contains("IsSaveButtonEnabled = True", s[28]);
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", s[31]);
            Assert.Contains("Value=\"3 mi\"", s[31]);
            Assert.Contains("Value=\"10:00 min/mi\"", s[31]);
        }

        [Fact]
        public void CardioWithHeartRate_QAMocks_FeedTheMonitorThroughTheZones_IntoTheRecap()
        {
            var qa = new[]
            {
                "do ViewSettingsCommand", "do QASettingsCommand", "in SettingsItems[20]", "do ClickCommand",
                "in SettingsItems[0]", "set Value True", "up", "in SettingsItems[3]", "set Value True", "up",
                "in SettingsItems[4]", "set Value 1", "up", "in SettingsItems[5]", "set Value True", "up",
                "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[1]",
                "do WorkoutSelectedCommand Workouts[2]", "do StartWorkoutCommand"
            };
            var end = new[] { "do RateWorkout", "tap Button1", "set Rating 4", "do ContinueButtonCommand" };
            var s = _app.RunIn("Dev", _app.NewDataFolder(), Login.Concat(qa).Concat(Enumerable.Repeat("", 16)).Concat(end).ToArray());

            Assert.Contains("fragment: QASettingsCardioView", s[9]);
            Assert.Contains("SelectedZoneProfileName = \"MockProfile\"", s[25]);
            Assert.Contains("CanStartWorkout = True", s[25]);
            Assert.Contains("fragment: CardioTrackingTabView  CardioTrackingTabViewModel", s[26]);
            var tracking = s.Skip(27).Take(16).ToList();
            var first = tracking.FindIndex(x => x.Contains("TargetZone=First"));
            Assert.True(first >= 0 && tracking.FindIndex(first, x => x.Contains("TargetZone=Third")) > first, "the session passes from zone 1 to zone 3");
            Assert.Contains(tracking, x => Regex.IsMatch(x, @"HeartRate=(6\d|[7-9]\d|1\d\d)\b"));
            var recap = s[s.Length - 1];
            Assert.Contains("fragment: CardioWorkoutRecapView  CardioWorkoutRecapViewModel", recap);
            Assert.True(int.Parse(Regex.Match(recap, @"BPMHistory \[(\d+)\]").Groups[1].Value) > 3);
            Assert.True(Regex.Matches(recap, @"Number=\d, BottomEnd=\d+, HighEnd=\d+, Range=""[^""]+"", TotalTime=""0:00:\d\d""").Count >= 2);
        }

        [Fact]
        public void WorkoutHistory_ListsTheWorkoutsDone_OpensOne_DeletesOnlyWhenConfirmed()
        {
            var one = new[] { "do ItemClickCommand Items[2]", "do StartWorkoutCommand", "do RateWorkout", "tap Button1", "set Rating 3", "do ContinueButtonCommand" };
            var s = Run(_app.NewDataFolder(), new[] { "do BottomNavigateCommand Training", "do OpenCardioCommand" }.Concat(one).Append("back").Concat(one)
                .Concat(new[] { "do HistoryCommand", "do ItemClickedCommand HistoricalWorkouts[1]", "back", "do ItemLongClickCommand HistoricalWorkouts[0]",
                    "do RemoveCheckedItemsCommand", "tap Button2", "do RemoveCheckedItemsCommand", "tap Button1" }).ToArray());
            var history = s[21];
            Assert.Contains("fragment: HistoricalWorkoutsView  HistoricalWorkoutsViewModel", history);
            var count = int.Parse(Regex.Match(history, @"HistoricalWorkouts \[(\d+)\]").Groups[1].Value);
            Assert.True(count >= 2);
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", s[22]);
            Assert.Contains("fragment: HistoricalWorkoutsView", s[23]);
            Assert.Contains("CheckedItemsNumber = 1", s[24]);
            Assert.Contains("Button1 \"REMOVE\"", s[25]);
            Assert.Contains($"HistoricalWorkouts [{count}]", s[26]);
            Assert.Contains($"HistoricalWorkouts [{count - 1}]", s[28]);
            Assert.Contains("IsInEditMode = False", s[28]);
        }

        [Fact]
        public void Exercises_FilterDetailSettingsAndTracking()
        {
            var s = Run(_app.NewDataFolder(), "do BottomNavigateCommand Training", "do VideoTutorialsCommand", "do FilterCommand",
                "do FiltersItemSelectedCommand Filters[0]", "do FiltersItemSelectedCommand Filters[2]", "tap mnu_done", "in Exercises[0]",
                "do OpenExerciseCommand", "back", "back", "do OpenCardioCommand", "do ItemClickCommand Items[2]", "do ShowTypes",
                "in Types[0]", "set Value True", "up", "back", "do ShowFrequencies", "do Select Intervals[1]", "back", "back", "back",
                "do OpenStrengthCommand", "do ItemClickCommand Items[2]", "do WorkoutSelectedCommand Workouts[0]", "do StartWorkoutCommand",
                "in Sets[0]", "set RepsString twelve", "set RepsString 12", "do Complete", "up", "do Add", "do Show");
            Assert.Contains("fragment: ExercisesView  ExercisesViewModel", s[7]);
            Assert.Contains("Summary = \"All Exercises (", s[7]);
            Assert.Contains("fragment: ExerciseFilterView  ExerciseFilterViewModel", s[8]);
            Assert.Contains("Name=\"Lower Body\"", s[9]);
            Assert.Contains("SelectedFiltersCount = 1", s[10]);
            Assert.Contains("Matching Results\"", s[11]);
            Assert.Contains("fragment: ExerciseDetailView  ExerciseDetailViewModel", s[13]);
            Assert.Contains("Muscles = \"Lower Body\"", s[13]);
            Assert.Contains("fragment: ExerciseSettingsTypesView", s[18]);
            Assert.Contains("Name=\"Current Distance\", Value=True", s[20]);
            Assert.Contains("FrequencyInterval = \"Every 30 sec\"", s[25]);
            Assert.Contains("fragment: ExerciseTrackingView  ExerciseTrackingViewModel", s[31]);
            Assert.Contains("Reps = 0", s[33]);
            Assert.Contains("IsCompleted = True", s[35]);
            Assert.Contains("Sets [3]", s[37]);
            Assert.Contains("fragment: ExerciseDetailView", s[38]);
        }
    }
}
