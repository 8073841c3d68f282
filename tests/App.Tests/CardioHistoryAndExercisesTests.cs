// Run from the start: cardio workouts (outdoors without a monitor, its route from the positions the
// host's GPS is given; by manual entry; with the heart-rate strap the host drives, through the zones, and the
// disconnect notification when the strap drops while the workout runs in the background), the workout history,
// and exercises with their settings.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The class runs in the shared App collection, one test at a time with the other classes,
    /// against the single backend.
    /// </summary>
    [Collection("App")]
    public class CardioHistoryAndExercisesTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        private readonly AppFixture _app;

        public CardioHistoryAndExercisesTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Login is prepended, so screen 5 is Home and screen n+5 is the screen after the nth
        /// command passed here.
        /// </summary>
        private string[] Run(string folder, params string[] commands) => _app.Run(folder, Login.Concat(commands).ToArray());

        [Fact]
        public void CardioWithoutMonitor_TrackedRunWithItsRouteAndManualEntry_AreRecapped_BackLeavesTheRecap()
        {
            // Index 9 is the activity dialog, 11 after Save, 12 with the route on, 13 tracking
            // started, 14 to 17 the four GPS fixes, 20 back at the paused workout after Button3,
            // 21 the end dialog, 22 rating, 25 the recap, 26 after Back, 28 save tapped with
            // nothing entered, 34 after distance and duration are set, 37 the manual entry's
            // recap.
            var s = Run(_app.NewDataFolder(), "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[2]",
                "do SelectActivityCommand", "do SelectItemCommand Activities[9]", "do SaveCommand", "do TrackRouteCommand true",
                "do StartWorkoutCommand", "gps 40.7128 -74.0060", "gps 40.7138 -74.0060", "gps 40.7148 -74.0060", "gps 40.7158 -74.0060",
                "do PauseWorkout", "do RateWorkout", "tap Button3",
                "do RateWorkout", "tap Button1", "set Rating 5", "set Comment felt strong", "do ContinueButtonCommand", "back",
                "do ItemClickCommand Items[0]", "tap action_save", "in Source[1]", "set DistanceMiles 3", "up", "in Source[2]",
                "set Duration 00:30:00", "up", "tap action_save", "set Rating 4", "do ContinueButtonCommand");
            Assert.Contains("dialog: ActivityTypeMvxDialogView  ActivityTypeViewModel", s[9]);
            Assert.Contains("SelectedActivity = Running", s[11]);
            Assert.Contains("IsTrackRouteOn = True", s[12]);
            Assert.Contains("fragment: CardioTrackingWithoutHRView  CardioTrackingWithoutHRViewModel", s[13]);
            Assert.Contains("notification: FitZone: Workout Started", s[13]);
            Assert.Contains("Route [4]", s[17]);
            // The four fixes are 0.001 degrees of latitude apart, about 111 m each, so three gaps
            // give about 333 m while tracking.
            Assert.Contains("Distance = 333.", s[17]);
            Assert.DoesNotContain("TimeString = \"00:00:00\"", s[17]);
            // Back to the workout from the end dialog: the workout the user paused stays paused.
            Assert.Contains("IsPaused = True", s[20]);
            Assert.Contains("END & SAVE WORKOUT", s[21]);
            Assert.Contains("dialog: RateWorkoutView  RateWorkoutViewModel", s[22]);
            // The first fix only starts the way: the recap's route and distance are the three after it.
            var recap = s[25];
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", recap);
            Assert.Contains("fragment: CusomMapFragment", recap);
            Assert.Contains("Notes = \"felt strong\"", recap);
            Assert.Contains("Route [3]", recap);
            Assert.Contains("Latitude=40.7158, Longitude=-74.006", recap);
            // The three recapped points leave two gaps, about 222 m, which is about 0.138 mi and
            // is shown as 0.14 mi.
            Assert.Contains("Title=\"Distance\", Value=\"0.14 mi\"", recap);
            // Pace is matched by a pattern, since it depends on how long the run took in real
            // time.
            Assert.Matches(@"Title=""Average Pace"", Value=""\d+:\d\d min/mi""", recap);
            Assert.Contains("fragment: CardioWorkoutSubtypeListView", s[26]);
            // Before any distance or duration is entered, no save item takes the tap, and the host
            // says so in the screen text.
            Assert.Contains("no view or menu item action_save took the tap", s[28]);
            Assert.Contains("IsSaveButtonEnabled = True", s[34]);
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", s[37]);
            Assert.Contains("Value=\"3 mi\"", s[37]);
            // 3 mi entered with a duration of 00:30:00 gives 30 minutes / 3 mi = 10:00 min/mi.
            Assert.Contains("Value=\"10:00 min/mi\"", s[37]);
        }

        [Fact]
        public void CardioWithHeartRate_FromThePairedStrap_ThroughTheZones_ADropInTheBackgroundNotifies_TheRecapHasTheZones()
        {
            // Index 11 lists the devices, 13 has the strap selected, 16 the zone profile chosen,
            // 17 tracking, 18 at 95, 20 at 150, 21 in the background, 22 after the strap drops, 23
            // back in front, 26 after selecting the strap again, 28 at 140 after resuming, and the
            // last is the recap; each empty command only adds a screen to read the heart rate.
            var s = Run(_app.NewDataFolder(), "hr 95", "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[1]",
                "do WorkoutSelectedCommand Workouts[0]", "do ExternalDevicesCommand", "in AllDevices[0]", "do Select", "do SelectZoneProfileCommand",
                "in Profiles[0]", "do SelectCommand", "do StartWorkoutCommand", "", "hr 150", "", "home", "hr off", "launch", "hr 140",
                "in AllDevices[0]", "do Select", "do ResumeWorkout", "", "do RateWorkout", "tap Button1", "set Rating 4", "do ContinueButtonCommand");

            Assert.Contains("[0] DeviceViewModel { Name=\"HRM Strap\"", s[11]);
            Assert.Contains("DeviceName=\"HRM Strap\"", s[13]);
            Assert.Contains("CanStartWorkout = True", s[16]);
            Assert.Contains("fragment: CardioTrackingTabView  CardioTrackingTabViewModel", s[17]);
            Assert.Contains("HeartRate=95, CurrentTargetZone=First", s[18]);
            // 95 lies in zone 1 (95 to 114) and 150 in zone 3 (134 to 152), the ranges the recap
            // lists later.
            Assert.Contains("HeartRate=150, CurrentTargetZone=Third", s[20]);
            // Home: the workout runs on in the background; the strap switched off drops, and the app notifies once.
            Assert.Contains("(the app is in the background", s[21]);
            Assert.Contains("notification: Heart Rate Monitor Connection Lost: Tap to Reconnect", s[22]);
            // Assert.Single checks every screen of the run, so a second disconnect notification
            // anywhere fails the test.
            Assert.Single(s, x => x.Contains("notification: Heart Rate Monitor Connection Lost"));
            // Back in front, the paused workout asks for the monitor again; the strap, on again, is connected.
            Assert.Contains("fragment: ExternalDevicesPairView", s[23]);
            Assert.Contains("DeviceStatus=NotFound", s[23]);
            Assert.Contains("IsPaused = True", s[26]);
            Assert.Contains("HeartRate=140", s[28]);
            var recap = s[s.Length - 1];
            Assert.Contains("fragment: CardioWorkoutRecapView  CardioWorkoutRecapViewModel", recap);
            // The sample count is taken from "BPMHistory [n]" and must be more than three.
            Assert.True(int.Parse(Regex.Match(recap, @"BPMHistory \[(\d+)\]").Groups[1].Value) > 3);
            // TotalTime from 0:00:01 to 0:00:59: each zone the run reached holds some time, and
            // less than a minute.
            Assert.Matches(@"Number=1, BottomEnd=95, HighEnd=114, Range=""95 - 114"", TotalTime=""0:00:(0[1-9]|[1-5]\d)""", recap);
            Assert.Matches(@"Number=3, BottomEnd=134, HighEnd=152, Range=""134 - 152"", TotalTime=""0:00:(0[1-9]|[1-5]\d)""", recap);
        }

        [Fact]
        public void WorkoutHistory_ListsTheWorkoutsDone_OpensOne_DeletesOnlyWhenConfirmed()
        {
            // The six commands that pick a workout, start it, end it and rate it 3, ending on its
            // recap; the run does this twice with a Back in between.
            var one = new[] { "do ItemClickCommand Items[2]", "do StartWorkoutCommand", "do RateWorkout", "tap Button1", "set Rating 3", "do ContinueButtonCommand" };
            // Index 21 is the history after both workouts, 22 the second listed one opened, 23
            // after Back, 24 after a long click checks one, 25 the remove prompt, 26 after CANCEL,
            // 28 after REMOVE.
            var s = Run(_app.NewDataFolder(), new[] { "do BottomNavigateCommand Training", "do OpenCardioCommand" }.Concat(one).Append("back").Concat(one)
                .Concat(new[] { "do HistoryCommand", "do ItemClickedCommand HistoricalWorkouts[1]", "back", "do ItemLongClickCommand HistoricalWorkouts[0]",
                    "do RemoveCheckedItemsCommand", "tap Button2", "do RemoveCheckedItemsCommand", "tap Button1" }).ToArray());
            var history = s[21];
            Assert.Contains("fragment: HistoricalWorkoutsView  HistoricalWorkoutsViewModel", history);
            // The count is read from the screen rather than fixed, and later steps compare against
            // it; it is at least 2 for the two workouts this run ended.
            var count = int.Parse(Regex.Match(history, @"HistoricalWorkouts \[(\d+)\]").Groups[1].Value);
            Assert.True(count >= 2);
            Assert.Contains("fragment: CardioWorkoutWithoutHRRecapView", s[22]);
            Assert.Contains("fragment: HistoricalWorkoutsView", s[23]);
            Assert.Contains("CheckedItemsNumber = 1", s[24]);
            Assert.Contains("Button1 \"REMOVE\"", s[25]);
            // CANCEL leaves the count as it was; REMOVE at 28 lowers it by one and ends edit mode.
            Assert.Contains($"HistoricalWorkouts [{count}]", s[26]);
            Assert.Contains($"HistoricalWorkouts [{count - 1}]", s[28]);
            Assert.Contains("IsInEditMode = False", s[28]);
        }

        [Fact]
        public void Exercises_FilterDetailSettingsAndTracking()
        {
            // Index 7 is the exercise list, 8 the filters, 9 and 10 after two filter picks, 11
            // after Done, 13 the first matching exercise, 18 the cardio setting types, 20 after
            // switching the first type on, 25 after choosing the second interval and going back,
            // 31 strength tracking, 33 after non-numeric reps, 35 after completing the set, 37
            // after adding a set, 38 after Show.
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
            // "twelve" is not a number and leaves Reps at 0; 12 is set next, before the set is
            // completed.
            Assert.Contains("Reps = 0", s[33]);
            Assert.Contains("IsCompleted = True", s[35]);
            Assert.Contains("Sets [3]", s[37]);
            Assert.Contains("fragment: ExerciseDetailView", s[38]);
        }
    }
}
