/*
 * A fragment that lists past workouts and offers an edit mode in which rows can be checked and
 * deleted. OnCreateView inflates the layout, attaches the recycler adapter and a bound action-bar
 * content view, and fills the empty-state texts. While the fragment is started, a change to
 * IsDeleteAvailable rebuilds the menu and shows either the mode title or the checked count, and
 * bindings drive the edit item's state. Back leaves edit mode before falling through to the view
 * model's back handling.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.History;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.WeakSubscription;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.History
{
    [MvxFragmentX(typeof(Core.Modules.Main.ViewModels.Home.RootNavigationViewModel), Resource.Id.content_frame, true, Resource.Animation.abc_slide_in_left, Resource.Animation.abc_slide_out_right, Resource.Animation.abc_slide_in_left, Resource.Animation.abc_slide_out_right, int.MinValue, null, false)]
	[global::Android.Runtime.Register ("lt.workout.droid.views.workouts.history.HistoricalWorkoutsView")]
	public class HistoricalWorkoutsView : BaseBackNavigationFragment<HistoricalWorkoutsViewModel>
	{
        /// <summary>
        /// Used as the duration of both the fade-out and the fade-in, so one title change spans two
        /// of these.
        /// </summary>
        public const int ModeChangeAnimationDuration = 300;

        MvxRecyclerView _recyclerView;

        IMenuItem _menuItemEdit;
        IMenuItem _menuItemDelete;

        /// <summary>
        /// Created in OnStart and disposed in OnStop, so view-model changes update the menu only
        /// while the fragment is started.
        /// </summary>
        IDisposable _menuRefreshToken;

        protected override int FragmentLayoutId { get; } = Resource.Layout.workouts_history;
        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.workout_history_list;
        protected override int? MenuId { get; set; } = Resource.Menu.workout_history;

        TextView _toolbarTitleTextView;        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            Init(view);

            view.FindViewById<TextView>(Resource.Id.workout_history_list_empty_title).Text = AppRes.Strings.YouDontHaveHistory;
            var findWorkoutButton = view.FindViewById<Button>(Resource.Id.workout_history_list_empty_find_btn);
            findWorkoutButton.Text = AppRes.Strings.FindWorkout;
            findWorkoutButton.Click += BtnFindWorkout_Click;

            return view;
        }

        private async void BtnFindWorkout_Click(object sender, System.EventArgs e)
        {
            // The command runs only after the awaited helper completes, and the null checks skip
            // it when there is no view model or command.
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.FindWorkoutWithType?.Execute(null);
        }

        public string TitleAnimated
        {
            get => _toolbarTitleTextView?.Text;
            set
            {
                // A blank current title (no toolbar label yet, or no text) or an unchanged one is
                // set directly; only a change between two non-blank titles fades.
                if (string.IsNullOrWhiteSpace(TitleAnimated) || TitleAnimated == value)
                {
                    MvxActivity.SupportActionBar.Title = value;
                    return;
                }

                ChangeTitleWithAnimation(value);
            }
        }
        TextView GetToolbarTitleTextView() => Toolbar.GetViews<TextView>().FirstOrDefault();

        public bool IsEditDisabled
        {
            // Reads as disabled while the menu item does not exist yet, because a missing item
            // counts as not enabled.
            get => !(_menuItemEdit?.IsEnabled ?? false);
            set => _menuItemEdit?.SetEnabled(!value);
        }

        public bool IsEditButtonVisible
        {
            get => _menuItemEdit?.IsVisible ?? false;
            set => _menuItemEdit?.SetVisible(value);
        }

        public override void OnStart()
        {
            base.OnStart();

            _menuRefreshToken = ViewModel.WeakSubscribe(() => ViewModel.IsDeleteAvailable, (s, e) => { UpdateActionBar(); });

            var set = this.CreateBindingSet<HistoricalWorkoutsView, HistoricalWorkoutsViewModel>();

            // Edit is disabled while the list refreshes and is shown only when the view model
            // allows editing; both bindings are one-way into the menu-item properties above.
            set.Bind()
               .For(v => v.IsEditDisabled)
               .To(vm => vm.IsRefreshing)
               .OneWay();

            set.Bind()
               .For(v => v.IsEditButtonVisible)
               .To(vm => vm.IsEditAvailable)
               .OneWay();

            set.Apply();
        }

        public override void OnStop()
        {
            base.OnStop();

            _menuRefreshToken.Dispose();
            _menuRefreshToken = null;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // item1 is edit and item0 is delete, the same mapping OnOptionsItemSelected uses.
            _menuItemEdit = menu.FindItem(Resource.Id.menu_action_item1);
            _menuItemDelete = menu.FindItem(Resource.Id.menu_action_item0);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // UpdateMenu dereferences both items, so it relies on OnCreateOptionsMenu having
            // stored them first.
            UpdateMenu();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_action_item1)
            {
                ViewModel.IsInEditMode = true;
                return true;
            }

            if (item.ItemId == Resource.Id.menu_action_item0)
            {
                ViewModel.RemoveCheckedItemsCommand.Execute(null);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override Task<bool> OnBackPressed()
        {
            // In edit mode, back only leaves edit mode and reports the press as handled; otherwise
            // the view model decides.
            if (ViewModel.IsInEditMode)
                ViewModel.IsInEditMode = false;
            else
                return base.ViewModel.OnBackPressed();

            return Task.FromResult(true);
        }

        protected virtual void Init(View view)
        {
            _recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.workout_history_list);
            // The adapter gets the fragment's binding context, which serves as the parent for the
            // row bindings.
            _recyclerView.Adapter = new HistoricalWorkoutsRecyclerAdapter(this.Context, (IMvxAndroidBindingContext)this.BindingContext);

            // Inflated with no parent and then added to the action-bar content container, so its
            // bindings share this fragment's view model.
            var contentView = this.BindingInflate(Resource.Layout.workouts_history_list_item, null);
            view.FindViewById<ViewGroup>(Resource.Id.workout_history_list_action_bar_content).AddView(contentView);

            // The toolbar title label is taken as the first TextView in the toolbar; both
            // TitleAnimated and the fade read it.
            _toolbarTitleTextView = GetToolbarTitleTextView();
        }

        void UpdateActionBar()
        {
            UpdateMenu();

            // With nothing checked, the mode title fades in; otherwise the count is set without
            // animation, so 3 checked rows show "3".
            if (ViewModel.CheckedItemsNumber == 0)
            {
                TitleAnimated = ViewModel.ModeTitle;
                return;
            }

            MvxActivity.SupportActionBar.Title = ViewModel.CheckedItemsNumber.ToString();
        }

        void UpdateMenu()
        {
            _menuItemDelete.SetVisible(ViewModel.IsDeleteAvailable);
            _menuItemEdit.SetVisible(ViewModel.IsEditAvailable);

            IsEditDisabled = ViewModel.IsRefreshing;
        }

        void ChangeTitleWithAnimation(string title)
        {
            // Captured so that the fade-in is skipped if the title was replaced during the
            // fade-out, for example by a checked-count update, leaving that newer title in place.
            string oldTitle = _toolbarTitleTextView.Text;

            var fadeOutAnimation = AnimationHelper.CreateFadeOutAnimation(ModeChangeAnimationDuration);
            var fadeInAnimation = AnimationHelper.CreateFadeInAnimation(ModeChangeAnimationDuration);

            fadeOutAnimation.AnimationEnd += (sender, args) =>
            {
                if (oldTitle != _toolbarTitleTextView.Text)
                    return;

                MvxActivity.SupportActionBar.Title = title;
                _toolbarTitleTextView.StartAnimation(fadeInAnimation);
            };

            _toolbarTitleTextView.StartAnimation(fadeOutAnimation);
        }
    }
}
