// Job 23 run from the start: a heart-rate zone profile made of the member's own zones.
using System.Linq;
using Xunit;

namespace App.Tests
{
    [Collection("App")]
    public class JobsJTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");
        private static readonly string[] CardioWorkout = { "do BottomNavigateCommand Training", "do OpenCardioCommand", "do ItemClickCommand Items[1]", "do WorkoutSelectedCommand Workouts[0]" };
        private readonly AppFixture _app;

        public JobsJTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void OwnZones_EnteredInThePicker_RefusedWhileIncomplete_SavedWithAName_AndSelected()
        {
            var screens = _app.Run(_app.NewDataFolder(), Login.Concat(CardioWorkout).Concat(new[]
            {
                "do SelectZoneProfileCommand", "do CreateProfileCommand", "do ReadyToEnterCommand", "tap btnEnter", "tap btnHide",
                "tap btnEnter", "tap ibNext", "tap ibNext", "tap ibNext", "tap ibNext", "tap btnHide", "tap btnNext",
                "set Name My Own", "do FinishCommand", "in Profiles[1]", "do SelectCommand",
                "do SelectZoneProfileCommand", "in Profiles[1]", "do ViewCommand"
            }).ToArray());
            var hidden = screens.Where(s => s.StartsWith("tap btnHide\n")).ToArray();
            // Zone 5 alone: its neighbour is pushed below it, and the wizard does not go on.
            Assert.Contains("Number=5, HighEnd=170, BottomEnd=161", hidden[0]);
            Assert.Contains("Number=4, HighEnd=160, BottomEnd=0", hidden[0]);
            Assert.Contains("CanProceed = False", hidden[0]);
            // The arrows walk down to zone 1, each zone entered under the one above it.
            Assert.Contains("Number=1, HighEnd=154, BottomEnd=153", hidden[1]);
            Assert.Contains("CanProceed = True", hidden[1]);
            Assert.Contains("fragment: ZoneProfileSaveView", screens.Last(s => s.StartsWith("tap btnNext\n")));
            Assert.Contains("[1] ZoneProfileSelectItemModel { Name=\"My Own\"", screens.Last(s => s.StartsWith("do FinishCommand\n")));
            Assert.Contains("ZoneName=\"My Own\", IsSelected=True", screens.Last(s => s.StartsWith("do SelectCommand\n")));
            var view = screens.Last();
            Assert.Contains("ZoneName = \"My Own\"", view);
            Assert.Contains("Range=\"161 - 170\"", view);
            Assert.Contains("Range=\"153 - 154\"", view);
        }
    }
}
