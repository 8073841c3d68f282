using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT;
using Xunit;

namespace Core.Workouts.Tests
{
    public class ZoneProfileWizardEntryTests
    {
        [Fact]
        public void Wizard_RefusesAgeOrThresholdOutOfRange_CapsTheTop_AndNeedsAName()
        {
            // Age: a frequency and an age of 1..170 are both needed; text that is no number is dropped.
            var age = new ZoneProfileEnterAgeViewModel();
            age.EnteredAge = "40";
            Assert.False(age.CanProceed);
            age.IsBeginnerCommand.Execute(null);
            Assert.True(age.CanProceed);
            age.EnteredAge = "0";
            Assert.False(age.CanProceed);
            age.EnteredAge = "4x";
            Assert.Equal("0", age.EnteredAge);
            age.EnteredAge = "200";
            Assert.Equal("170", age.EnteredAge);
            Assert.True(age.CanProceed);

            // Anaerobic threshold: 40..220 bpm, above is capped.
            var at = new ZoneProfileEnterATViewModel();
            at.EnteredAT = "39";
            Assert.False(at.CanProceed);
            at.EnteredAT = "300";
            Assert.Equal("220", at.EnteredAT);
            Assert.True(at.CanProceed);

            // Name: leading spaces go, a blank name is refused, a long one is cut to 30.
            var save = new ZoneProfileSaveViewModel(null, null);
            save.Name = "   ";
            Assert.False(save.CanProceed);
            save.Name = "  Age forty";
            Assert.Equal("Age forty", save.Name);
            Assert.True(save.CanProceed);
            save.Name = new string('z', 40);
            Assert.Equal(30, save.Name.Length);
        }
    }
}
