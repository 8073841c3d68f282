// Run from the start: heart-rate zone profiles (by age, and of the member's own zones), heart-rate
// devices, videos.
using System;
using System.Linq;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Most tests here find a screen by the command that produced it rather than by index; the
    /// device test also uses fixed indices.
    /// </summary>
    [Collection("App")]
    public class ZonesDevicesAndVideosTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        /// <summary>
        /// Training, then Cardio, then the second category and its first workout: the cardio
        /// workout screen from which zone profiles and devices are reached.
        /// </summary>
        private static readonly string[] CardioWorkout = { "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[1]", "do WorkoutSelectedCommand Workouts[0]" };
        private readonly AppFixture _app;

        public ZonesDevicesAndVideosTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>The screen after the last command that starts with this text.</summary>
        private static string After(string[] screens, string command) => screens.Last(s => s.StartsWith(command + "\n"));

        [Fact]
        public void ZoneProfileWizard_GoesBackAStep_RefusesAgeZero_SavesByAge_AndTheProfileIsSelected()
        {
            // Guided path: reaches step two, goes back, enters age 0 and is refused, enters 40 and
            // goes on, is asked for a name before finishing, and then selects the new profile.
            var screens = _app.Run(_app.NewDataFolder(), Login.Concat(CardioWorkout).Concat(new[]
            {
                "do SelectZoneProfileCommand", "do CreateProfileCommand", "do GuideMeCommand", "do GuideMeCommand", "back",
                "do GuideMeCommand", "set EnteredAge 0", "do IsBeginnerCommand", "tap btnNext", "set EnteredAge 40", "do NextCommand", "do NextCommand",
                "tap btn_finish", "set Name Age Forty", "do FinishCommand", "in Profiles[1]", "do SelectCommand"
            }).ToArray());
            Assert.Contains("fragment: ZoneProfileWizardStepTwoView", After(screens, "back"));
            Assert.Contains("CanProceed = False", After(screens, "do IsBeginnerCommand"));
            // A tap on a disabled button leaves the screen unchanged, with a "not enabled" line
            // before the screen text.
            Assert.Contains("btnNext is not enabled\nactivity: RootNavigationView  RootNavigationViewModel\nfragment: ZoneProfileEnterAgeView", After(screens, "tap btnNext"));
            Assert.Contains("CanProceed = True", After(screens, "set EnteredAge 40"));
            Assert.Contains("btn_finish is not enabled\nactivity: RootNavigationView  RootNavigationViewModel\nfragment: ZoneProfileSaveView", After(screens, "tap btn_finish"));
            Assert.Contains("fragment: ZoneProfileSaveView", After(screens, "set Name Age Forty"));
            // Finish closes the save view and lists the new profile second, at index 1, which is
            // then selected.
            var overview = After(screens, "do FinishCommand");
            Assert.Contains("fragment: ZoneProfilesOverviewView", overview);
            Assert.DoesNotContain("fragment: ZoneProfileSaveView", overview);
            Assert.Contains("[1] ZoneProfileSelectItemModel { Name=\"Age Forty\"", overview);
            var workout = After(screens, "do SelectCommand");
            Assert.Contains("fragment: CardioWorkoutView", workout);
            Assert.Contains("ZoneName=\"Age Forty\", IsSelected=True", workout);
        }

        [Fact]
        public void OwnZones_EnteredInThePicker_RefusedWhileIncomplete_SavedWithAName_AndSelected()
        {
            // Own zones: enters zone 5 only and tries to go on, then enters again and steps down
            // four zones with ibNext to zone 1, names and saves the profile, selects it, and views
            // it.
            var screens = _app.Run(_app.NewDataFolder(), Login.Concat(CardioWorkout).Concat(new[]
            {
                "do SelectZoneProfileCommand", "do CreateProfileCommand", "do ReadyToEnterCommand", "tap btnEnter", "tap btnHide", "tap btnNext",
                "tap btnEnter", "tap ibNext", "tap ibNext", "tap ibNext", "tap ibNext", "tap btnHide", "tap btnNext",
                "set Name My Own", "do FinishCommand", "in Profiles[1]", "do SelectCommand",
                "do SelectZoneProfileCommand", "in Profiles[1]", "do ViewCommand"
            }).ToArray());
            // Two screens come from tap btnHide: [0] after zone 5 alone, and [1] after all five
            // zones.
            var hidden = screens.Where(s => s.StartsWith("tap btnHide\n")).ToArray();
            // Zone 5 alone: its neighbour is pushed below it, and the wizard does not go on.
            Assert.Contains("Number=5, HighEnd=170, BottomEnd=161", hidden[0]);
            // Worked: zone 5 starts at 161, so zone 4 is capped one below it at 160, while its
            // bottom end stays 0.
            Assert.Contains("Number=4, HighEnd=160, BottomEnd=0", hidden[0]);
            Assert.Contains("CanProceed = False", hidden[0]);
            Assert.Contains("btnNext is not enabled\nactivity: RootNavigationView  RootNavigationViewModel\nfragment: ZoneProfileEnterZonesView", screens.First(s => s.StartsWith("tap btnNext\n")));
            // The arrows walk down to zone 1, each zone entered under the one above it.
            Assert.Contains("Number=1, HighEnd=154, BottomEnd=153", hidden[1]);
            // With all five zones entered the wizard can go on, and zone 1 ends up at 153 to 154.
            Assert.Contains("CanProceed = True", hidden[1]);
            Assert.Contains("fragment: ZoneProfileSaveView", After(screens, "tap btnNext"));
            Assert.Contains("[1] ZoneProfileSelectItemModel { Name=\"My Own\"", After(screens, "do FinishCommand"));
            Assert.Contains("ZoneName=\"My Own\", IsSelected=True", After(screens, "do SelectCommand"));
            // The last screen is the profile opened with ViewCommand; each range shows as low -
            // high, so zone 5 reads "161 - 170".
            var view = screens.Last();
            Assert.Contains("ZoneName = \"My Own\"", view);
            Assert.Contains("Range=\"161 - 170\"", view);
            Assert.Contains("Range=\"153 - 154\"", view);
        }

        [Fact]
        public void DevicePairing_FindsConnectsAndDisconnectsTheStrap_InQaTheMockMonitorIsPaired()
        {
            // "hr 80" comes right after the login and gives a screen of its own, so CardioWorkout
            // ends at index 10 and the device screens run from 11 to 17.
            var screens = _app.Run(_app.NewDataFolder(), Login.Concat(new[] { "hr 80" }).Concat(CardioWorkout).Concat(new[]
            {
                "do ExternalDevicesCommand", "in AllDevices[0]", "do Select", "do ExternalDevicesCommand", "in AllDevices[0]", "do Select",
                "tap workouts_pair_device_supported_devices"
            }).ToArray());
            // At the first ExternalDevicesCommand the pair view lists the strap unpaired, with no
            // Bluetooth prompt.
            var found = screens[11];
            Assert.Contains("fragment: ExternalDevicesPairView  ExternalDevicesPairViewModel", found);
            Assert.Contains("[0] DeviceViewModel { Name=\"HRM Strap\"", found);
            Assert.Contains("DeviceStatusDisplayName=\"Not Paired\"", found);
            Assert.DoesNotContain("Enable Bluetooth", found);
            Assert.Contains("DeviceName=\"HRM Strap\"", screens[13]);
            // Selecting the strap connects it: reopened at 14, it is Connected.
            Assert.Contains("DeviceStatus=Connected", screens[14]);
            // Selecting the connected strap again, at 16, leaves it unpaired.
            Assert.Contains("IsPaired=False", screens[16]);
            Assert.Contains("DeviceStatusDisplayName=\"Not Paired\"", screens[16]);
            Assert.Contains("fragment: SupportedDevicesView", screens[17]);

            // In the QA configuration, item 20 of the settings and then the first item of the
            // screen it opens are picked by list position, and that item's value is set to True
            // before the workout.
            var qa = _app.RunIn("QA", _app.NewDataFolder(), Login.Concat(new[]
            {
                "do ViewSettingsCommand", "do QASettingsCommand", "in SettingsItems[20]", "do ClickCommand",
                "in SettingsItems[0]", "set Value True", "up"
            }).Concat(CardioWorkout).Append("do ExternalDevicesCommand").ToArray());
            // With that setting on, the workout already reports a paired device, and the device
            // list shows a connected one with no address.
            Assert.Contains("ExternalDevicePaired = True", After(qa, "do WorkoutSelectedCommand Workouts[0]"));
            Assert.Contains("[0] DeviceViewModel { Name=\"Unknown device\", Address=null, IsPairing=False, IsPaired=True, DeviceStatus=Connected", qa.Last());
        }

        [Fact]
        public void Videos_FilteredByDifficulty_WatchedRatedAndRecapped_AreInTheHistory()
        {
            // Class videos: second category, filter items 2 and 3, the first result opened on tab
            // 1, started, ended, saved with a rating and a note, then the history.
            var screens = _app.Run(_app.NewDataFolder(), Login.Concat(new[]
            {
                "do BottomNavigateCommand Training", "do ClassVideosCommand", "do ItemClickCommand Items[1]", "do FilterCommand",
                "do FiltersItemSelectedCommand Filters[2]", "do FiltersItemSelectedCommand Filters[3]", "do ApplyFilterCommand",
                "in Source[0]", "do OpenVideoCommand", "set CurrentActiveTabIndex 1", "do StartWorkoutCommand", "do EndWorkoutCommand",
                "tap Button1", "set Rating 4", "set Comment Fun class", "do ContinueButtonCommand", "tap action_view_history"
            }).ToArray());
            Assert.Contains("AllVideosText = \"Cardio (2)\"", After(screens, "do ItemClickCommand Items[1]"));
            // After both filter picks, and before applying them, the header counts one matching
            // video.
            Assert.Contains("Header = \"Videos (1)\"", After(screens, "do FiltersItemSelectedCommand Filters[3]"));
            var filtered = After(screens, "do ApplyFilterCommand");
            Assert.Contains("AllVideosText = \"Cardio (1)\"", filtered);
            Assert.Contains("Title=\"Cardio dance 20\"", filtered);
            var video = After(screens, "set CurrentActiveTabIndex 1");
            Assert.Contains("fragment: WorkoutVideoView", video);
            Assert.Contains("IsNoEquipment=True", video);
            // Ending the workout asks to END & SAVE, and Button1 leads to the rating.
            Assert.Contains("END & SAVE WORKOUT", After(screens, "do EndWorkoutCommand"));
            var recap = After(screens, "do ContinueButtonCommand");
            Assert.Contains("fragment: VideoRecapView", recap);
            // Rating 4 shows as 4 in the video recap.
            Assert.Contains("RateValue = 4", recap);
            Assert.Contains("WorkoutNotes = \"Fun class\"", recap);
            var history = After(screens, "tap action_view_history");
            Assert.Contains("fragment: VideoHistoryView", history);
            // The watched video appears in the history.
            Assert.Contains("Title=\"Cardio dance 20\"", history);
        }
    }
}
