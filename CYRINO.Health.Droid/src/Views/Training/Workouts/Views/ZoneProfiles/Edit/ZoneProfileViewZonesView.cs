/*
 * Shows a saved zone profile: its creation date, its zones in a bound list, and a delete action in
 * the options menu. The base fragment inflates the layout, and OnCreateView then fills in the date
 * text and attaches the list adapter. The delete item is looked up and bound to CanDelete only
 * once the menu is built. Choosing that item runs the view model's DeleteCommand.
 */
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Binding.Droid.BindingContext;
using System.Linq.Expressions;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using MvvmCross.Platform.WeakSubscription;
using MvvmCross.Binding.BindingContext;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Edit;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Edit
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.content_frame, true)]
    [Register("lt.workout.droid.views.zoneprofiles.edit.ZoneProfileViewZonesView")]
    public class ZoneProfileViewZonesView : BaseBackNavigationFragment<ZoneProfileViewZonesViewModel>
    {
        protected override int FragmentLayoutId => Resource.Layout.fragment_zoneprofile_viewzone;

        /// <summary>
        /// Stays null until the options menu is created. The DeleteVisible setter would throw if
        /// the binding fired before that.
        /// </summary>
        private IMenuItem _deleteActionButton;

        protected override int? MenuId => Resource.Menu.menu_deleteonly;

        public bool DeleteVisible
        {
            get
            {
                // Unlike the setter, the getter copes with a missing menu item and reports false.
                return _deleteActionButton != null && _deleteActionButton.IsVisible;
            }
            set
            {
                _deleteActionButton.SetVisible(value);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The date uses a fixed month/day/year pattern, which is not tied to the device
            // locale: for example, 3/7/24 for 7 March 2024.
            view.FindViewById<TextViewX>(Resource.Id.tvProfileCreateDate).Text = string.Format(AppRes.Strings.ProfileCreatedOnStringFormat, ViewModel.DateCreated.ToString("M/d/yy"));
            // The adapter shares the fragment's binding context, so its items come from bindings
            // on the list in the layout, not from code here.
            view.FindViewById<MvvmCross.Binding.Droid.Views.MvxListView>(Resource.Id.zonesLV).Adapter = new SeeProfileZonesListViewAdapter(Context, BindingContext);

            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // FindItem returns null if the menu has no menu_delete item, and the binding below
            // would then throw in the DeleteVisible setter.
            _deleteActionButton = menu.FindItem(Resource.Id.menu_delete);

            // The binding is created only after the menu item exists, so CanDelete can safely set
            // its visibility.
            this.CreateBinding(this).For(po => po.DeleteVisible).To<ZoneProfileViewZonesViewModel>(vm => vm.CanDelete).Apply();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_delete)
            {
                DeleteButton_Click();
                // Returning true marks the selection as handled, so the base class never sees the
                // delete item.
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void DeleteButton_Click()
        {
            // The command gets no argument, so it acts on whatever profile the view model already
            // holds.
            ViewModel.DeleteCommand.Execute(null);
        }
    }
}
