/*
 * Names the interface element a user came through: a tile, a bottom navigation bar button, a
 * workout subcategory or an update. Each member's Display attribute holds its label text, and
 * every label starts with "UX Route: ".
 */
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Enums
{
    public enum AnalyticsUXRoute
    {
        [Display("UX Route: Meal Plan Tile", "")]
        MealPlanTile,
        [Display("UX Route: Health Assessment Tile", "")]
        HATile,
        [Display("UX Route: Workout Video Tile", "")]
        VideoTile,
        [Display("UX Route: Home button in Bottom Navigation Bar", "")]
        HomeTabBar,
        [Display("UX Route: Programs button in Bottom Navigation Bar", "")]
        ProgramsTabBar,
        [Display("UX Route: Coaching button in Bottom Navigation Bar", "")]
        CoachingTabBar,
        [Display("UX Route: Workouts button in Bottom Navigation Bar", "")]
        WorkoutsTabBar,
        [Display("UX Route: Workouts Subcategory", "")]
        WorkoutsSubcategory,
        [Display("UX Route: Update", "")]
        Update,
    }
}
