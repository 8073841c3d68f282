/*
 * Fragment for the cardio QA settings. It shows the view model's settings in a vertical list whose
 * row layouts are chosen per item by SettingsItemTemplateSelector.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.QASettings.ViewModels;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.QASettings.ItemTemplateSelectors;

namespace CYRINO.Health.Droid.Views.QASettings
{
    [MvxFragmentX(typeof(RootNavigationViewModel),
                  Resource.Id.content_layout,
                  true,
                  Resource.Animation.fragment_animation_fade_in,
                  Resource.Animation.fragment_animation_fade_out,
                  Resource.Animation.fragment_animation_fade_in,
                  Resource.Animation.fragment_animation_fade_out)]
    [Register("lt.qasettings.fitness.droid.views.QASettingsCardioView")]
    public class QASettingsCardioView : BaseBackNavigationFragment<QASettingsCardioViewModel>
    {
        #region Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view             = base.OnCreateView(inflater, container, savedInstanceState);
            MvxRecyclerViewX list = view.FindViewById<MvxRecyclerViewX>(Resource.Id.qasettings_cardio_list);

            // HasFixedSize is false because rows can use different templates and so have different
            // heights, and the list has to be measured again when its contents change.
            list.HasFixedSize = false;
            list.SetLayoutManager(new LinearLayoutManager(Context));
            // The selector picks a row layout for each item, so one list can mix different kinds
            // of setting rows.
            list.ItemTemplateSelector = new SettingsItemTemplateSelector();

            return view;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Layout inflated by the base fragment; it has to contain the qasettings_cardio_list
        /// recycler view found above.
        /// </summary>
        protected override int FragmentLayoutId => Resource.Layout.fragment_qa_cardio_settings_layout;

        #endregion
    }
}
