/*
 * Shows a week's daily tasks in read-only form, using the shared week details layout and base
 * class. It fills the recycler with a template selector and a read-only adapter. During the enter
 * transition it hides the close icon, then shows it again with the base class's close-icon
 * animation once the transition ends.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Programs.Abstractions;
using CYRINO.Health.Droid.Views.Programs.Adapters.WeekDetails;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using MvvmCross.Droid.Support.V4;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;


namespace CYRINO.Health.Droid.Views.Programs
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.root_frame, true, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom, Resource.Animation.slide_in_top_to_bottom, Resource.Animation.slide_out_top_to_bottom)]
    [Register("lt.program.droid.views.WeekDetailsReadOnlyView")]
    public class WeekDetailsReadOnlyView : BaseWeekDetailsView<WeekDetailsReadOnlyViewModel>
    {

        protected override int FragmentLayoutId { get; } = Resource.Layout.View_Week_Details;
        protected override void OnSetupRecyclerView(MvxRecyclerViewX recycler)
        {
            // The selector picks a row layout for each daily task. The adapter reads its data
            // through this fragment's binding context.
            recycler.ItemTemplateSelector = new DailyTaskItemTemplateSelector();
            recycler.SetLayoutManager(new LinearLayoutManager(Activity));
            recycler.Adapter = new WeekDetailsReadOnlyRecyclerAdapter(BindingContext);
            recycler.HasFixedSize = true;
        }

        public override void OnTransitionStart(Transition transition)
        {
            // The icon is made invisible rather than gone, so it keeps its space and the layout
            // does not shift while the transition runs.
            CloseIconView.Visibility = ViewStates.Invisible;
        }

        public override void OnTransitionEnd(Transition transition)
        {
            CloseIconView.Visibility = ViewStates.Visible;

            // The icon is made visible before the animator starts, so the animation plays on a
            // shown view.
            GetCloseIconInAnimator().Start();

            base.OnTransitionEnd(transition);
        }
    }
}
