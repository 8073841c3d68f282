/*
 * Notification list fragment hosted in the root navigation container. OnCreateView gives its
 * recycler view a MessageAdapter and a vertical layout manager. Between OnStart and OnStop, a weak
 * subscription to DeleteButtonVisible invalidates the options menu, and each OnPrepareOptionsMenu
 * then reads the view model's flags to show or hide the delete and edit items. Taps on those items
 * run DeleteCommand or EditCommand.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.WeakSubscription;
using CYRINO.Mobile.Util;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;

namespace CYRINO.Health.Droid.Views.NotificationCenter
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.RootNavigationView, true)]
    [Register("lt.login.droid.views.NotificationCenterView")]
    [MvxViewFor(typeof(NotificationCenterViewModel))]
    public class NotificationCenterView : BaseBackNavigationFragment<NotificationCenterViewModel>
    {
        private IMenuItem _editBtn;
        private IDisposable _editModeToken;
        protected override int FragmentLayoutId => Resource.Layout.notifications_list_view;

        protected override int? MenuId => Resource.Menu.notification_menu;

        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.notification_message_list;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var messageList = view.FindViewById<MvxRecyclerView>(Resource.Id.notification_message_list);

            // HasFixedSize tells the RecyclerView that changes to its content do not change its
            // own size.
            messageList.HasFixedSize = true;


            // The fragment's binding context is handed to the adapter, which inflates every row
            // through it.
            messageList.Adapter = new MessageAdapter((IMvxAndroidBindingContext)BindingContext);
            messageList.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));


            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Invalidating the menu makes Android call OnPrepareOptionsMenu again, which reapplies
            // DeleteButtonVisible. The token is kept only so OnStop can end this subscription, and
            // each OnStart creates a new one.
            _editModeToken = ViewModel.WeakSubscribe(() => ViewModel.DeleteButtonVisible, (s, a) =>
            {
                Activity.InvalidateOptionsMenu();
            });
        }

        public override void OnStop()
        {
            base.OnStop();

            // Ending the subscription here stops menu invalidation while the fragment is not
            // started.
            _editModeToken.Dispose();
            _editModeToken = null;
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            menu.FindItem(Resource.Id.delete_button).SetVisible(ViewModel.DeleteButtonVisible);
            // The edit item is kept in a field so that EditButtonEnabled can reach it outside this
            // method.
            _editBtn = menu.FindItem(Resource.Id.edit_button);
            _editBtn.SetVisible(ViewModel.EditButtonVisible);

            var set = this.CreateBinding(this);
            // The value is inverted by the property setter: while ShowBlockingLoader is true the
            // edit item is disabled, and when it is false the item is enabled.
            set.For(a=> a.EditButtonEnabled).To<NotificationCenterViewModel>(vm => vm.ShowBlockingLoader).Apply();
        }

        public bool EditButtonEnabled
        {
            // Reports false until the menu has been prepared and _editBtn is set.
            get => _editBtn?.IsEnabled ?? false;
            set => _editBtn?.SetEnabled(!value);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning true marks the tap as consumed, and ids other than delete and edit go to
            // the base fragment.
            if (item.ItemId == Resource.Id.delete_button)
            {
                ViewModel.DeleteCommand.Execute();
                return true;
            }
            else if (item.ItemId == Resource.Id.edit_button)
            {
                ViewModel.EditCommand.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
