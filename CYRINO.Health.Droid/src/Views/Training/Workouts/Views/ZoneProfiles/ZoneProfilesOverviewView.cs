/*
 * Shows the zone profiles in an MvxListView, together with a row for creating a custom profile.
 * OnCreateView inflates through the base fragment and lets Init set the labels, cache the list and
 * the bottom separator, and hook the create row. It then gives the list a ZoneProfilesAdapter.
 * OnResume later uses the cached list: it expands the list to full height and sets the separator
 * from the adapter's item count. OnCreateView runs before OnResume, so the adapter is already in
 * place when the count is read.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Droid.CustomUI;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Adapters;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using System;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.contentFrame, true, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out, Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out)]
    [Android.Runtime.Register("lt.workout.droid.views.zoneprofiles.ZoneProfilesOverviewView")]
    public class ZoneProfilesOverviewView : BaseBackNavigationFragment<ZoneProfilesOverviewViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.view_training_workout_zone_progiles;

        /// <summary>
        /// Both fields are filled in Init and are read only in OnResume and
        /// RefreshLastSeparatorVisibility.
        /// </summary>
        private MvxListView lvProfiles;
        private View vLastSeparator;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            Init(view);

            // The list adapter shares the fragment's binding context, so rows bind against this
            // view model.
            view.FindViewById<MvxListView>(Resource.Id.lv_zone_profiles).Adapter = new ZoneProfilesAdapter(Context, (IMvxAndroidBindingContext)BindingContext);

            return view;
        }

        private void Init(View view)
        {
            view.FindViewById<TextViewX>(Resource.Id.tv_toolbar_text).Text = AppRes.Strings.ZoneProfiles;
            view.FindViewById<TextViewX>(Resource.Id.tv_create_text).Text = AppRes.Strings.CreateCustomProfile;
            view.FindViewById<TextViewX>(Resource.Id.tv_subtext).Text = AppRes.Strings.ZoneProfileOverviewDescription;

            // OnCreateView looks up the same id again to assign the adapter, so lvProfiles reads
            // that adapter.
            lvProfiles = view.FindViewById<MvxListView>(Resource.Id.lv_zone_profiles);
            view.FindViewById<RelativeLayout>(Resource.Id.rl_create_profile).Click += RlCreateprofile_Click;
            vLastSeparator = view.FindViewById<View>(Resource.Id.v_last_separator);
        }

        /// <summary>
        /// A tap waits for the press animation and then runs CreateProfileCommand. If the view
        /// model or the command is null by then, nothing happens.
        /// </summary>
        private async void RlCreateprofile_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.CreateProfileCommand?.Execute(null);
        }

        public override void OnResume()
        {
            base.OnResume();

            // The list is expanded to its full height on each resume. This lets it sit inside a
            // scrolling layout and still show every profile.
            UIHelper.ExpandListViewToFullHeight(lvProfiles);

            RefreshLastSeparatorVisibility();
        }

        /// <summary>
        /// The check reads the adapter's Count when it is called. With three profiles Count is 3
        /// and the separator is shown. With none it is hidden.
        /// </summary>
        void RefreshLastSeparatorVisibility()
        {
            // The bottom separator is hidden when the list has no adapter or no items, so an empty
            // list shows no stray line.
            if (lvProfiles.Adapter == null || lvProfiles.Adapter.Count == 0)
            {
                vLastSeparator.Visibility = ViewStates.Gone;
            }
            else
            {
                vLastSeparator.Visibility = ViewStates.Visible;
            }
        }
    }
}
