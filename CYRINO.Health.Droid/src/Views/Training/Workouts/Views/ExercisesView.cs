/*
 * Lists exercises in a recycler view and offers a filter button in the toolbar menu. A filter tap
 * is reported as handled at once, and the filter command runs after a short delay. When the view
 * is torn down, the thumbnail image views of rows still attached to the layout manager are
 * disposed before the base cleanup runs.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Exercises;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Droid.Platform;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.Infrastructure;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Register("lt.workout.droid.views.ExercisesView")]
    [MvxViewFor((typeof(ExercisesViewModel)))]
    public class ExercisesView : BaseBackNavigationFragment<ExercisesViewModel>
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.fragment_exercises;

        protected override int? MenuId => Resource.Menu.ExercisesMenu;

        /// <summary>
        /// Tells the base fragment which view is the scrolling content.
        /// </summary>
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.ExercisesRecyclerView;

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.FilterButton)
            {
                // Returning true marks the item as handled so the base does not process it. The
                // command itself runs later, from the async handler.
                this.FilterButton_Click();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private async void FilterButton_Click()
        {
            //To play the button animation 
            await Task.Delay(100);

            this.ViewModel.FilterCommand.Execute();
        }

        public override void OnDestroyView()
        {
            try
            {
                // Only children the layout manager currently holds are visited. Views waiting in
                // the recycler's pool are not disposed here.
                var mvxRecyclerView = (RecyclerView)this.View.FindViewById<MvxRecyclerViewX>(Resource.Id.ExercisesRecyclerView);
                var layoutManager = mvxRecyclerView.GetLayoutManager();

                for (int i = 0; i < layoutManager.ChildCount; i++)
                {
                    var view = layoutManager.GetChildAt(i);
                    // A null child is skipped. A child without IVThumb makes Dispose throw, which
                    // ends the loop early.
                    view?.FindViewById<ImageView>(Resource.Id.IVThumb).Dispose();
                }
            }
            catch (Exception)
            {

            }

            // Any exception from the loop is swallowed above, so the base teardown always runs.
            base.OnDestroyView();
        }
    }
}
