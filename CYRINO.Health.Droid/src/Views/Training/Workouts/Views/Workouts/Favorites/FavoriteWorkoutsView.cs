/*
 * Lists the user's favorite workouts and switches between a normal mode and an edit mode in which
 * favorites are marked for deletion. Content starts fully transparent and is revealed when the
 * view model reports loading finished; whether the first layout has happened decides if that
 * reveal is animated. A mode switch can start from the toolbar action, an item long-click message
 * or the back button, and each goes through ChangeModeWithAnimation. That method flips the static
 * mode flags, fades the title and blocks scrolling for the animation's length. Messenger
 * subscriptions are made in OnStart and removed in OnStop by publishing an UnsubscribeMessage that
 * this view itself handles.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Favorites;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Main.Abstractions;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Favorites
{
    [MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.NavigationLayout, true)]
    [Register("lt.workout.droid.views.workouts.favorites.FavoriteWorkoutsView")]
    public class FavoriteWorkoutsView : BaseBackNavigationFragment<FavoriteWorkoutsViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener
    {
        protected override int FragmentLayoutId { get; } = Resource.Layout.page_favorite_workouts;

        protected override int? MenuId => Resource.Menu.menu_favorite_workouts;

        protected override int? ScrollingViewGroupId { get; set; } = Resource.Id.rvFavoriteWorkouts;

        /// <summary>
        /// Duration of each single fade used by the mode-change animations.
        /// </summary>
        public static readonly int ModeChangeAnimationDurationMilliseconds = 300;
        

        #region Bindable properties

        /// <summary>
        /// Bound to ShowBlockingLoader; only the setter matters. The value is not stored, and each
        /// write of false reveals the content through OnDataLoaded, so the reveal can run more than
        /// once.
        /// </summary>
        public bool IsDataLoading
        {
            get => false;
            set
            {
                if (!value)
                {
                    OnDataLoaded();
                }
            }
        }

        /// <summary>
        /// Acts only as a change trigger: the bound value is ignored and OnHasFavoritesChanged
        /// reads ViewModel.HasFavorites itself.
        /// </summary>
        public bool HasFavorites
        {
            get => false;
            set => OnHasFavoritesChanged();
        }

        /// <summary>
        /// Bound to MarkedToDeleteTitle, so each change of that text refreshes the toolbar title
        /// and the edit/delete item. The incoming value is discarded and UpdateTitle reads the
        /// title from the view model.
        /// </summary>
        public string TitleInEditMode
        {
            get => Core.Resources.AppRes.Strings.FavoriteWorkouts;
            set
            {
                UpdateTitle();
                UpdateEditDeleteButtonState();
            }
        }

        #endregion
        

        #region State/Indication properties

        /// <summary>
        /// Static, so the flags are shared by every instance of this view and outlive it; Init
        /// resets both to false for each new view.
        /// </summary>
        public static bool IsInEditMode { get; private set; }

        /// <summary>
        /// True while a mode-change animation runs. ChangeModeWithAnimation and
        /// EditDeleteButton_Click return early while it is set, so repeated taps or long-clicks
        /// cannot start overlapping changes.
        /// </summary>
        public static bool IsInModeChange { get; private set; }

        private FavoriteWorkoutsRecyclerLayoutManager _rvLayoutManager;

        /// <summary>
        /// Set by the first OnGlobalLayout callback. After that, OnDataLoaded fades the content in
        /// instead of showing it at once, and OnStart no longer registers the layout listener.
        /// </summary>
        private bool _layoutedOnce;

        // Messaging
        private IMvxMessenger _messenger;
        private MvxSubscriptionToken _itemLongClickSubscriptionToken;
        private MvxSubscriptionToken _unsubscribeMessageSubscriptionToken;

        private IMenuItem _editDeleteMenuItem;

        private RelativeLayout _rlContent;
        private MvxRecyclerView _rvFavoriteWorkouts;
        private TextView _toolbarTitleTextView;

        #endregion


        #region Event handlers

        /// <summary>
        /// Waits for the button's press animation through the shared helper, then asks the view
        /// model to find a workout; the null-conditional skips the command if there is no view
        /// model by then.
        /// </summary>
        private async void BtnFindWorkout_Click(object sender, EventArgs e)
        {
            await Animations.DelayCommandInOrderMaterialAnimationToPlay(sender);
            ViewModel?.FindWorkoutWithType.Execute(null);
        }

        #endregion


        #region Config

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            MvxActivity.SupportActionBar.Title = Core.Resources.AppRes.Strings.FavoriteWorkouts;

            Init(view);
            Bind();

            return view;
        }

        private TextView GetToolbarTitleTextView()
        {
            // Takes the first TextView found among the toolbar's views as the title view. The
            // result is null if there is none, which the animation code tolerates through
            // null-conditional calls.
            return Toolbar.GetViews<TextView>().FirstOrDefault();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // The menu item exists only after the menu is inflated, so the TitleInEditMode binding
            // is set up here and followed by an explicit state update for the new item.
            _editDeleteMenuItem = menu.FindItem(Resource.Id.menu_favoriteWorkouts_editOrDelete);

            // Binding
            var set = this.CreateBindingSet<FavoriteWorkoutsView, FavoriteWorkoutsViewModel>();
            set.Bind(this).For(v => v.TitleInEditMode).To(vm => vm.MarkedToDeleteTitle);
            set.Apply();

            UpdateEditDeleteButtonState();
        }

        public override void OnStart()
        {
            base.OnStart();

            // Subscribe GlobalLayoutListener
            if (_layoutedOnce == false)
            {
                View.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }

            // Subscribes again on every start; the UnsubscribeMessage sent in OnStop removes both
            // tokens, which keeps the subscriptions paired with the started state.
            SetupMessaging();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == Resource.Id.menu_favoriteWorkouts_editOrDelete)
            {
                EditDeleteButton_Click();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnStop()
        {
            base.OnStop();

            // Publishing instead of unsubscribing directly routes the message through the
            // messenger to OnUnsubscribe; any other current subscriber to UnsubscribeMessage
            // receives it as well.
            _messenger.Publish(new UnsubscribeMessage(this));
        }

        private void SetupMessaging()
        {
            _messenger = Mvx.Resolve<IMvxMessenger>();

            // An ItemLongClickedMessage switches the mode just as the toolbar action does.
            _itemLongClickSubscriptionToken = _messenger.Subscribe<ItemLongClickedMessage>(OnItemLongClick);

            _unsubscribeMessageSubscriptionToken = _messenger.Subscribe<UnsubscribeMessage>(OnUnsubscribe);
        }

        private async void OnItemLongClick(ItemLongClickedMessage msg)
        {
            await ChangeModeWithAnimation();
        }

        private void OnUnsubscribe(UnsubscribeMessage msg)
        {
            _messenger.Unsubscribe<ItemLongClickedMessage>(_itemLongClickSubscriptionToken);
            _messenger.Unsubscribe<UnsubscribeMessage>(_unsubscribeMessageSubscriptionToken);
        }
        
        protected void Init(View view)
        {
            IsInEditMode = false;
            IsInModeChange = false;

            _rlContent = view.FindViewById<RelativeLayout>(Resource.Id.rlContent);

            // Content stays invisible until OnDataLoaded sets alpha back to one or animates it
            // there.
            _rlContent.Alpha = 0f;

            // RecyclerView
            _rvFavoriteWorkouts = view.FindViewById<MvxRecyclerView>(Resource.Id.rvFavoriteWorkouts);
            
            // set the layout manager for the RecyclerView
            _rvLayoutManager = new FavoriteWorkoutsRecyclerLayoutManager(Activity);
            _rvFavoriteWorkouts.SetLayoutManager(_rvLayoutManager);

            // set divider for items in list
            var color = new Color(221, 221, 221);
            var colorDrawable = new ColorDrawable(color);
            var dividerHeightPx = DimensionHelper.DpToPixels(1);

            var rvItemDecoration = new Droid.CustomUI.Controls.DividerItemDecoration(colorDrawable, false, true, (int) dividerHeightPx);

            _rvFavoriteWorkouts.AddItemDecoration(rvItemDecoration);
            _rvFavoriteWorkouts.Adapter = new FavoriteWorkoutsRecyclerAdapter(BindingContext);

            // NoFavorites view
            var noFavoritesView = this.BindingInflate(Resource.Layout.view_nofavorites, null);

            var container = view.FindViewById<ViewGroup>(Resource.Id.containerForNoFavoritesAndNoConnection);
            container.AddView(noFavoritesView);

            // NoFavorites text
            var tvNoDataMessage = (TextView) view.FindViewById<TextViewX>(Resource.Id.tvNoDataMessage);
            tvNoDataMessage.Text = Core.Resources.AppRes.Strings.NoFavoriteWorkouts;

            // NoFavorites button
            var btnFindWorkout = view.FindViewById<ButtonX>(Resource.Id.btnFindWorkout);
            btnFindWorkout.Text = Core.Resources.AppRes.Strings.FindWorkout;
            btnFindWorkout.Click += BtnFindWorkout_Click;

            _toolbarTitleTextView = GetToolbarTitleTextView();
        }

        private void Bind()
        {
            var set = this.CreateBindingSet<FavoriteWorkoutsView, FavoriteWorkoutsViewModel>();

            set.Bind(this).For(v => v.IsDataLoading).To(vm => vm.ShowBlockingLoader);

            set.Bind(this).For(v => v.HasFavorites).To(vm => vm.HasFavorites);

            set.Apply();
        }

        #endregion


        #region Lifecycle methods

        private void OnDataLoaded()
        {
            // Before the first layout the content is shown at once; after it, the content fades in
            // through the shared animation helper.
            if (_layoutedOnce)
            {
                Animations.AnimateAlphaToOne(_rlContent);
            }
            else
            {
                _rlContent.Alpha = 1f;
            }
        }

        private void OnHasFavoritesChanged()
        {
            UpdateEditDeleteButtonState();

            // Invisible rather than Gone keeps the list's space in the layout while it is hidden.
            _rvFavoriteWorkouts.Visibility = ViewModel.HasFavorites ? ViewStates.Visible : ViewStates.Invisible;
        }
        
        private void UpdateTitle()
        {
            // Edit mode shows the view model's marked-to-delete title; normal mode shows the fixed
            // favorites title.
            MvxActivity.SupportActionBar.Title = IsInEditMode
                ? ViewModel.MarkedToDeleteTitle
                : "Favorite Workouts";
        }

        private void UpdateEditDeleteButtonState()
        {
            // The item hides when there are no favorites, or in edit mode when nothing is marked.
            // For example, edit mode with 0 marked hides it, and edit mode with 2 marked shows
            // DELETE. The null-conditional calls cover state updates that arrive before the menu
            // exists.
            if (ViewModel.HasFavorites == false || (IsInEditMode && ViewModel.MarkedFavoritesForRemovingCount == 0))
            {
                _editDeleteMenuItem?.SetVisible(false);
            }
            else
            {
                _editDeleteMenuItem?.SetVisible(true);

            }

            if (IsInEditMode)
            {
                _editDeleteMenuItem?.SetTitle(Core.Resources.AppRes.Strings.Delete.ToUpper());
            }
            else
            {
                _editDeleteMenuItem?.SetTitle(Core.Resources.AppRes.Strings.Edit.ToUpper());
            }
        }

        public void OnGlobalLayout()
        {
            // Unsubscribe GlobalLayoutListener because it triggered only once at first layout
            View?.ViewTreeObserver?.RemoveOnGlobalLayoutListener(this);

            _layoutedOnce = true;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Brings the item's visibility and title back in line with the current view model
            // state each time the view resumes.
            UpdateEditDeleteButtonState();
        }

        #endregion



        #region State changing methods

        /// <summary>
        /// Entering edit mode needs at least one favorite, and leaving it needs at least one marked
        /// item. Leaving also needs a save the view model confirms: if SaveOnConfirm returns false,
        /// the view stays in edit mode.
        /// </summary>
        private async void EditDeleteButton_Click()
        {
            if (IsInModeChange)
            {
                return;
            }

            if (!IsInEditMode && !ViewModel.HasFavorites)
            {
                return;
            }

            if (IsInEditMode && ViewModel.MarkedFavoritesForRemovingCount < 1)
            {
                return;
            }

            var changeMode = ! IsInEditMode;

            if (changeMode == false)
            {
                changeMode = await ViewModel.SaveOnConfirm();
            }

            if (changeMode)
            {
                await ChangeModeWithAnimation();
            }
        }

        private async Task ChangeModeWithAnimation()
        {
            if (IsInModeChange)
            {
                return;
            }

            OnChangeModeStart();
            
            SwitchTitleForModeInAnimation();

            UpdateEditDeleteButtonState();
            ShowEditDeleteInAnimation();
            
            // Holds the mode-change state for two fade lengths, 2 × 300 = 600 ms, matching the
            // title's fade-out followed by its fade-in.
            await Task.Delay(ModeChangeAnimationDurationMilliseconds * 2);

            OnChangeModeEnd();
        }

        private void OnChangeModeStart()
        {
            IsInModeChange = true;
            // The flag flips before any animation ends, so UpdateTitle and
            // UpdateEditDeleteButtonState, called afterwards, already see the new mode.
            IsInEditMode = ! IsInEditMode;

            // Sent to messenger subscribers when the mode switches; list scrolling stays off until
            // OnChangeModeEnd turns it back on.
            _messenger.Publish(new SwitchModeMessage(this));
            _rvLayoutManager.CanScroll = false;
        }

        public override Task<bool> OnBackPressed()
        {
            // In edit mode a back press only leaves edit mode, and returning true marks it
            // consumed; otherwise the view model decides.
            if (IsInEditMode)
            {
                OnBackButtonClickInEditMode();
                return Task.FromResult(true);
            }

            return ViewModel.OnBackPressed();
        }

        private async void OnBackButtonClickInEditMode()
        {
            await ChangeModeWithAnimation();
        }

        private void SwitchTitleForModeInAnimation()
        {
            var titleOutAnim = new AlphaAnimation(1f, 0f)
            {
                Duration = ModeChangeAnimationDurationMilliseconds,
            };

            // The title text is swapped only when the fade-out ends, so the new title appears
            // during the fade-in.
            titleOutAnim.AnimationEnd += Title_AlphaAnimation_AnimationEnd;

            _toolbarTitleTextView?.StartAnimation(titleOutAnim);
        }

        private void Title_AlphaAnimation_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            UpdateTitle();

            var titleInAnim = new AlphaAnimation(0f, 1f)
            {
                Duration = ModeChangeAnimationDurationMilliseconds,
            };

            _toolbarTitleTextView?.StartAnimation(titleInAnim);
        }

        private void ShowEditDeleteInAnimation()
        {
            var editDeleteOut = new AlphaAnimation(1f, 0f)
            {
                Duration = ModeChangeAnimationDurationMilliseconds,
            };

            editDeleteOut.AnimationEnd += EditDelete_AlphaAnimation_AnimationEnd;
        }

        private void EditDelete_AlphaAnimation_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            UpdateEditDeleteButtonState();

            var editDeleteIn = new AlphaAnimation(0f, 1f)
            {
                Duration = ModeChangeAnimationDurationMilliseconds,
            };
        }

        private void OnChangeModeEnd()
        {
            _rvLayoutManager.CanScroll = true;
            IsInModeChange = false;

            if (IsInEditMode == false)
            {
                // Leaving edit mode, whether by back press, long-click or a confirmed save, ends
                // with the view model's Cancel call.
                ViewModel.Cancel();
            }
        }

        #endregion
    }
}
