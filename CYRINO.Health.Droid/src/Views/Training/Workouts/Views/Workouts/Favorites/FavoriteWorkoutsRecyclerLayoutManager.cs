/*
 * A LinearLayoutManager allows vertical scrolling only while CanScroll is true, and CanScroll
 * starts as true.
 */
using Android.Content;
using Android.Support.V7.Widget;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Favorites
{
    public class FavoriteWorkoutsRecyclerLayoutManager : LinearLayoutManager
    {
        public bool CanScroll { get; set; }

        public FavoriteWorkoutsRecyclerLayoutManager(Context context) : base(context)
        {
            CanScroll = true;
        }

        public override bool CanScrollVertically()
        {
            return CanScroll;
        }
    }
}
