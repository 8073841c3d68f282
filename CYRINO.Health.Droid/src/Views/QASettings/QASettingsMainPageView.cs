/*
 * Shows the QA settings list as a fragment in the root content frame. The base class inflates
 * view_qa_settings and binds it to QASettingsMainPageViewModel. OnCreateView then sets up the
 * recycler with a vertical linear layout and a template selector that picks each row's layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using FFImageLoading;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Main.Adapters;
using CYRINO.Health.Droid.Views.QASettings.ItemTemplateSelectors;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;

namespace CYRINO.Health.Droid.Views.QASettings
{
    /// <summary>
    /// The Register attribute fixes the Java-side class name, which differs from the C# class name.
    /// </summary>
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true,
    Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, int.MinValue)]
    [Register("lt.qasettings.fitness.droid.views.QASettingsView")]
    public class QASettingsMainPageView : BaseBackNavigationFragment<QASettingsMainPageViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_qa_settings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflation comes first so that the recycler lookup has a view to search.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var recyclerView = view.FindViewById<MvxRecyclerViewX>(Resource.Id.qaSettingsRecyclerView);
            // Rows differ in height by item type, so the list is not treated as fixed-size.
            recyclerView.HasFixedSize = false;
            // Context is the fragment's host context, here used only to build the layout manager.
            recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            // The selector maps each setting item to one of four row layouts.
            recyclerView.ItemTemplateSelector = new SettingsItemTemplateSelector();

            return view;
        }
    }
}
