/*
 * Checks strength filters in two layers. The manager builds filter groups from workout tags and
 * exercise equipment, listing matches as s_ plus the workout id. The filter view model's header
 * counts the workouts matching the picked options. The expected counts show options combined with
 * OR inside a group and narrowing each other across groups.
 */
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Filters;
using Xunit;

namespace Core.Workouts.Tests
{
    public class WorkoutFilterTests
    {
        [Fact]
        public async Task StrengthFilters_AreBuiltFromTags_AndCombineOrWithinAGroupAndAcrossGroups()
        {
            using var data = new TrainingData();

            var filters = await data.Manager.GetWorkoutFilters(WorkoutRequestType.Strength);
            // Flattens one group into name=ids pairs in the order the manager returns them, so the
            // order of options is checked as well.
            string Items(WorkoutFilter type) => string.Join(" ", filters.Single(f => f.Type == (int)type)
                .Filters.Select(f => $"{f.Name}=" + string.Join(",", f.Items)));
            Assert.Equal("20 Minutes=s_2,s_3 30 Minutes=s_1", Items(WorkoutFilter.Duration));
            Assert.Equal("Beginner=s_2 Intermediate=s_3 Advanced=s_1", Items(WorkoutFilter.Difficulty));
            // Only workouts whose every exercise is bodyweight need no equipment.
            Assert.Equal("Bodyweight=s_2,s_3", Items(WorkoutFilter.NoEquipment));

            // Clears a static cache so options built from an earlier test's data are not reused.
            TrainingFilterViewModel.ClearCache();
            var vm = new WorkoutFilterViewModel(null, data.Manager);
            vm.Prepare(new CustomFilterViewModel.WorkoutFilterParametr { WorkoutRequestType = WorkoutRequestType.Strength });
            await vm.Initialize();
            var options = vm.Filters.OfType<TrainingFilterHeaderViewModel>().SelectMany(h => h.Filters).OfType<TrainingFilterItemViewModel>().ToList();
            void Pick(string name) => vm.FiltersItemSelected(options.Single(o => o.Name == name));

            Assert.Equal("Workouts (3)", vm.Header);
            Pick("20 Minutes");
            Assert.Equal("Workouts (2)", vm.Header);
            Pick("30 Minutes");
            Assert.Equal("Workouts (3)", vm.Header);
            // With both durations picked, workouts 1, 2 and 3 match; Intermediate matches only
            // workout 3, so the header drops to 1.
            Pick("Intermediate");
            Assert.Equal("Workouts (1)", vm.Header);
            // Counts show what each option would give beside the other groups' choices.
            Assert.Equal(1, options.Single(o => o.Name == "Beginner").Count);
            Assert.Equal(0, options.Single(o => o.Name == "30 Minutes").Count);
        }
    }
}
