// Run from the start: training home, browsing strength workouts with filters and
// favourites; a strength workout's details, tracking its sets, rating and the recap.
using System.Linq;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Both tests log alex in on a fresh data folder and go through Training to Strength; indices
    /// count from the launch screen, so the first command after the login gives s[6].
    /// </summary>
    [Collection("App")]
    public class StrengthTrainingTests
    {
        private static readonly string[] Login = AppFixture.Login("alex");

        private readonly AppFixture _app;

        public StrengthTrainingTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void BrowseStrengthByFocus_FilterByDuration_FavouriteTwo_DeleteOne()
        {
            // Picks the first focus, opens its filters, changes the first selected filter, picks
            // filter items 0 to 4 and applies them, favourites workouts 1 and then 0, deletes one
            // favourite in edit mode, and reopens the favourites.
            var s = _app.Run(_app.NewDataFolder(), Login.Concat(new[]
            {
                "do BottomNavigateCommand Training", "do OpenStrengthCommand", "do ItemClickCommand Items[0]",
                "do FilterCommand", "in SelectedFilters[0]", "do SelectCommand", "up",
                "do FiltersItemSelectedCommand Filters[0]", "do FiltersItemSelectedCommand Filters[1]",
                "do FiltersItemSelectedCommand Filters[2]", "do FiltersItemSelectedCommand Filters[3]",
                "do FiltersItemSelectedCommand Filters[4]", "do ApplyFilterCommand",
                "do WorkoutSelectedCommand Workouts[1]", "do Favorite", "back",
                "do WorkoutSelectedCommand Workouts[0]", "do Favorite", "back", "back", "back", "do OpenFavoriteCommand",
                "tap menu_favoriteWorkouts_editOrDelete", "in Favorites[1]", "do MarkCommand", "up",
                "tap menu_favoriteWorkouts_editOrDelete", "tap Button1", "back", "do OpenFavoriteCommand",
            }).ToArray());
            // s[6] is the training home with 7 cards, and s[7] is the strength focus list with 4
            // items.
            Assert.Contains("Cards [7]", s[6]);
            Assert.Contains("Items [4]", s[7]);
            Assert.Contains("FilterTitle = \"Core (1)\"", s[8]);
            Assert.Contains("fragment: WorkoutFilterView  WorkoutFilterViewModel", s[9]);
            Assert.DoesNotContain("error:", s[9]);
            // The header counts the workouts that match the filters as they stand: 3 at s[11], and
            // 2 after the third filter item at s[15].
            Assert.Contains("Header = \"Workouts (3)\"", s[11]);
            Assert.Contains("Header = \"Workouts (2)\"", s[15]);
            // Intermediate matches none of the chosen durations: it is disabled and picking it adds nothing.
            Assert.Contains("Name=\"Intermediate\", SelectedName=\"Intermediate\", Order=1, Enabled=False", s[16]);
            // After the five picks, 2 filters are selected, and applying them lists 2 workouts at
            // s[18].
            Assert.Contains("SelectedFiltersCount = 2", s[17]);
            Assert.Contains("fragment: BrowseWorkoutView  BrowseWorkoutViewModel", s[18]);
            Assert.Contains("FilterTitle = \"2 Matching Results\"", s[18]);
            Assert.Contains("Workouts [2]", s[18]);
            Assert.Contains("IsFavorited = True", s[20]);
            Assert.Contains("fragment: FavoriteWorkoutsView  FavoriteWorkoutsViewModel", s[27]);
            Assert.Contains("Favorites [2]", s[27]);
            // Favourite 0 is ID 101, and edit mode then marks item 1.
            Assert.Contains("[0] FavoriteWorkoutItemModel { ID=101, Name=\"Full body strength\"", s[27]);
            // The one marked in edit mode goes once the member confirms, and stays gone.
            Assert.Contains("MarkedToDeleteTitle = \"1\"", s[30]);
            // The second tap on the edit menu asks to delete, and DELETE (Button1) leaves one
            // favourite at s[33].
            Assert.Contains("Button1 \"DELETE\", Button2 \"KEEP\"", s[32]);
            Assert.Contains("Favorites [1]", s[33]);
            // Reopened at s[35], only ID 101 is left, so the deletion was kept.
            Assert.Contains("[0] FavoriteWorkoutItemModel { ID=101", s[35]);
            Assert.Contains("Favorites [1]", s[35]);
        }

        [Fact]
        public void StrengthDetails_TrackASet_RateRecapAndRepeat()
        {
            // Third focus, first workout: shows the exercises tab, tracks one set with a bad and
            // then a good rep count, completes it, rates and saves, repeats, ends the repeat
            // without saving, then walks past the last exercise.
            var s = _app.Run(_app.NewDataFolder(), Login.Concat(new[]
            {
                "do BottomNavigateCommand Training", "do OpenStrengthCommand", "do ItemClickCommand Items[2]",
                "do WorkoutSelectedCommand Workouts[0]", "do ShowExercisesTab", "in Pages[2]", "up",
                "do StartWorkoutCommand", "in Sets[0]", "set RepsString ten", "set RepsString 12", "set WeightString 25",
                "do Complete", "up", "do RateCommand", "tap Button1", "set Rating 4", "set Comment Felt strong",
                "do ContinueButtonCommand", "in Exercises[0]", "up", "do RepeatCommand", "back", "tap Button2",
                "do WorkoutSelectedCommand Workouts[0]", "do StartWorkoutCommand", "do NextExerciseCommand",
                "do NextExerciseCommand", "do NextExerciseCommand", "in Sets[0]", "set RepsString 5",
            }).ToArray());
            Assert.Contains("fragment: StrengthWorkoutDetailsView  StrengthWorkoutDetailsViewModel", s[9]);
            Assert.Contains("Tabs [3]", s[9]);
            // ShowExercisesTab moves to tab index 2, the last of the three.
            Assert.Contains("CurrentIndex = 2", s[10]);
            Assert.Contains("ExercisesItems [3]", s[11]);
            Assert.Contains("fragment: ExerciseTrackingView  ExerciseTrackingViewModel", s[13]);
            // Tracking starts on the first of three exercises.
            Assert.Contains("Title = \"Exercise 1 of 3\"", s[13]);
            // Reps that are not a number become 0.
            Assert.Contains("RepsString = \"0\"", s[15]);
            // The set is complete at s[18]; RateCommand then asks to end and save.
            Assert.Contains("IsCompleted = True", s[18]);
            Assert.Contains("Button1 \"END & SAVE WORKOUT\"", s[20]);
            Assert.Contains("RateWorkoutView  RateWorkoutViewModel", s[21]);
            Assert.Contains("fragment: StrengthWorkoutRecapView  StrengthWorkoutRecapViewModel", s[24]);
            Assert.Contains("Notes = \"Felt strong\"", s[24]);
            // Rating 4 shows as Rating=Best in the recap, next to the note that was entered.
            Assert.Contains("Rating=Best", s[24]);
            // The first exercise's set keeps 12 reps at 25 lbs.
            Assert.Contains("RepsCount=12, LbsCount=25", s[25]);
            // Repeating starts the workout again with the sets done last time.
            Assert.Contains("fragment: ExerciseTrackingView  ExerciseTrackingViewModel", s[27]);
            Assert.Contains("Set=1, Reps=12, RepsString=\"12\", Weight=25", s[27]);
            // Ending the repeat without saving leaves tracking for the workout list.
            Assert.Contains("fragment: BrowseWorkoutView  BrowseWorkoutViewModel", s[29]);
            // Finished! on the last exercise keeps it on screen, and its sets can still be changed.
            Assert.Contains("Title = \"Exercise 3 of 3\"", s[34]);
            // Setting reps to 5 on that exercise raises no error at s[36].
            Assert.DoesNotContain("error:", s[36]);
        }
    }
}
