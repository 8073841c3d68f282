/*
 * Recycler adapter for the home landing page. It picks a layout for each item type and wires up
 * the two complex rows itself. The carousel row gets a ViewPager with CarouselPageTransformer, a
 * page indicator and handlers: they reset every page's progress donut when a scroll settles toward
 * a new page, and replay the current page's progress animation 250 ms after it is selected. The
 * reschedule row gets a popup menu whose clicks go to the listener passed to the constructor. The
 * pager, indicator and popup live in fields, so each new inflation replaces the previous ones.
 */
using System.Linq;
using System.Windows.Input;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.ViewPagerIndicator;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Math = System.Math;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class HomeLandingRecyclerAdapter : MvxRecyclerAdapter
    {
        private readonly AdapterView.IOnItemClickListener _listenter;
        private const int TimeBeforePlayAnimationOnSwypeFinished = 250;
        /// <summary>
        /// The donut reset fires on the Settling state, when the pager moves toward its target page
        /// after release.
        /// </summary>
        private const int BeforePageChangedEventState = ViewPager.ScrollStateSettling;
        private BindableViewPager _pager;
        private ViewPagerIndicator _indicator;
        /// <summary>
        /// Popup width in pixels, computed once by the static constructor.
        /// </summary>
        private static readonly int CoachinhDropdownContentWidth;
        public static readonly System.Collections.Generic.Dictionary<string, int> CoachingDropdownSource;
        /// <summary>
        /// -1 means no page has been animated yet, so the first selection always plays.
        /// </summary>
        private int _prevPosition = -1;

        private const int CarouselItem = 0;
        private const int CoachingItem = 1;
        private const int MealPlansItem = 2;
        private const int CoachingReschedule = 3;
        /// <summary>
        /// Values stored in CoachingDropdownSource against the popup labels.
        /// </summary>
        public const int RescheduleDropdownItem = 0;
        public const int CancelCallDropdownItem = 1;

        public HomeLandingRecyclerAdapter(IMvxAndroidBindingContext bindingContext, AdapterView.IOnItemClickListener listenter) : base(bindingContext)
        {
            _listenter = listenter;
        }

        /// <summary>
        /// Reschedule items get their own type 3 here, with a layout that carries the more-menu
        /// icon.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            switch (GetItem(position))
            {
                case ProgramCarouselItemViewModel carouselItem:
                    return CarouselItem;
                case HealthCoachingItemViewModel cochingItem:
                    return CoachingItem;
                case HealthRescheduleItemViewModel _:
                    return CoachingReschedule;
                case MealPlansHomeLandingItemViewModel mealPlansHomeLandingItemViewModel:
                    return MealPlansItem;
                default: return -1;
            }
        }

        public ListPopupWindow PopupMenu { get; private set; }

        /// <summary>
        /// Runs once per process. It converts 133 dp to pixels for the popup width and builds the
        /// label-to-value map whose keys become the popup rows.
        /// </summary>
        static HomeLandingRecyclerAdapter()
        {
            CoachinhDropdownContentWidth = (int) DimensionHelper.DpToPixels(133);
            CoachingDropdownSource = new System.Collections.Generic.Dictionary<string, int>(2)
            {
                {"Reschedule", RescheduleDropdownItem},
                {"Cancel Call", CancelCallDropdownItem}
            };
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // Defaults to the carousel layout. The coaching and meal plan cases replace the
            // default, and the carousel and reschedule cases return early, so any other view type
            // inflates the carousel layout without pager setup.
            int layoutId = Resource.Layout.item_home_carousel;
            switch (viewType)
            {
                case CarouselItem:
                    View item = bindingContext.BindingInflate(Resource.Layout.item_home_carousel, parent, false);
                    _pager = item.FindViewById<BindableViewPager>(Resource.Id.vp_home_landing_carousel);

                    HomeCarouselAdapter carouselItemPagerAdapter = new HomeCarouselAdapter(item, bindingContext);
                    _pager.Adapter = carouselItemPagerAdapter;
                    // Keeps up to four pages on each side of the current one alive.
                    _pager.OffscreenPageLimit = 4;

                    _pager.SetPageTransformer(false, new CarouselPageTransformer());
                    _pager.PageScrollStateChanged += new CYRINO.Health.Core.Helpers.WeakEventHandler<ViewPager.PageScrollStateChangedEventArgs>(PagerOnPageScrollStateChanged).Handler;

                    // The getter builds a new command on each read; it is read once here per
                    // carousel inflation.
                    _pager.PageSelected = OnPageSelectedCommand;

                    _indicator = item.FindViewById<ViewPagerIndicator>(Resource.Id.vpi_home_landing_carousel_indicator);
                    _indicator.SetViewPager(_pager);
                    return item;
                case CoachingItem:
                    layoutId = Resource.Layout.item_home_coach_info;
                    break;
                case MealPlansItem:
                    layoutId = Resource.Layout.item_home_meal_plan;
                    break;
                case CoachingReschedule:
                    View coachingReschedule = bindingContext.BindingInflate(Resource.Layout.item_home_coach_info_reschedule, parent, false);
                    var moreMenuItem = coachingReschedule.FindViewById<ImageView>(Resource.Id.iv_home_menu_more);
                    // Any failure while building the popup is caught and ignored, and the row is
                    // returned either way.
                    try
                    {
                        PopupMenu = new ListPopupWindow(moreMenuItem.Context, null, 0, Resource.Style.HomeLanding_Popup_Menu);

                        PopupMenu.AnchorView = moreMenuItem;
                        PopupMenu.SetContentWidth(CoachinhDropdownContentWidth);

                        PopupMenu.SetAdapter(new ArrayAdapter<string>(moreMenuItem.Context,
                            Resource.Layout.item_home_coach_list,
                            CoachingDropdownSource.Keys.ToArray()));

                        PopupMenu.SetOnItemClickListener(_listenter);

                        // Tapping the more icon shows the popup, and a picked row reaches the
                        // constructor's listener through SetOnItemClickListener.
                        moreMenuItem.Click += new WeakEventHandler(delegate (object sender, System.EventArgs args)
                        {
                            PopupMenu.Show();
                        }).Handler;
                    }
                    catch (System.Exception e)
                    {
                    }

                    return coachingReschedule;
            }

            return bindingContext.BindingInflate(layoutId, parent, false);
        }

        private ICommand OnPageSelectedCommand
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    // Skips when the selected page is the one already animated, for example when
                    // the user swipes back to the same page.
                    if (IsTheSamePage)
                        return;

                    var circularProgressView = GetAnimatedViewByPosition(_pager.CurrentItem);
                    // The 250 ms delay lets the swipe finish before the progress animates. The
                    // null-conditional skips pages with no donut or with no view stored for that
                    // position.
                    circularProgressView?.PostDelayed(()=> circularProgressView.AnimateCurrentProgress(), TimeBeforePlayAnimationOnSwypeFinished);

                    _prevPosition = _pager.CurrentItem;
                });
            }
        }

        /// <summary>
        /// ItemViews is indexed by page position. Any failure, such as a position not yet present,
        /// yields null instead of throwing.
        /// </summary>
        private CircularProgress GetAnimatedViewByPosition(int position)
        {
            try
            {
                return _pager.Adapter.ItemViews[position].FindViewById<CircularProgress>(Resource.Id.cp_carousel_item_progress);
            }
            catch (System.Exception e)
            {
                return null;
            }
        }

        private void PagerOnPageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs args)
        {
            // Resets only when leaving the last animated page. A settle back onto that same page
            // keeps its donut angle.
            if (IsTheSamePage)
                return;

            if (args.State == BeforePageChangedEventState)
                ResetProgressForAllViews();
        }

        private bool IsTheSamePage => _prevPosition == _pager.CurrentItem;

        private void ResetProgressForAllViews()
        {
            // Sets the arc angle to 0 on every created page, so AnimateCurrentProgress later
            // starts from empty. Pages without a donut are skipped.
            foreach (var itemView in _pager.Adapter.ItemViews)
                itemView.Value.FindViewById<CircularProgress>(Resource.Id.cp_carousel_item_progress)?.SetCircleAngle(0);
        }
    }
}
