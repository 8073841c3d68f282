/*
 * Checks the item layouts that template selectors, recycler adapters and pager adapters choose
 * across the goals, home, profile, health assessment and settings screens, and the day cells that
 * the goal calendar adapter builds. Selectors are asked directly for a view type and then its
 * layout id. Adapters are driven through a RecordingInflater behind an MvvmCross binding context,
 * and the first layout each one inflates is read. Most items come from Item<T>, which creates them
 * without running a constructor. The constructor finds the CYRINO.Health.Droid project above the
 * test output and points Host at its Resources folder, so the real layout files are inflated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Goals;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.HealthAssessment;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems;
using CYRINO.Health.Core.Modules.Video.ViewModels.Overview;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Browse;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.ViewModels.Items;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Goal;
using CYRINO.Health.Droid.Views.Goal.Adapters;
using CYRINO.Health.Droid.Views.HealthAssessment.Adapters;
using CYRINO.Health.Droid.Views.Main.Adapters;
using CYRINO.Health.Droid.Views.Profile;
using CYRINO.Health.Droid.Views.QASettings.ItemTemplateSelectors;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using Xunit;
using Layout = CYRINO.Health.Droid.Resource.Layout;

namespace Droid.Views.Tests
{
    /// <summary>
    /// The item layouts that the adapters and template selectors of the views pick for each kind of
    /// item, and the day cells the goal calendar builds in code.
    /// </summary>
    public class ItemLayoutTests
    {
        /// <summary>
        /// Inflates from the app's layout files and notes each layout asked for.
        /// </summary>
        private class RecordingInflater : LayoutInflater, IMvxLayoutInflaterHolder
        {
            /// <summary>
            /// Layout ids in inflation order; the helpers below clear the list per item and read
            /// only its first entry.
            /// </summary>
            public readonly List<int> Layouts = new List<int>();

            public RecordingInflater() : base(Application.Context) { }

            /// <summary>
            /// Exposed through IMvxLayoutInflaterHolder, so the binding context built on it
            /// inflates through the override below.
            /// </summary>
            public LayoutInflater LayoutInflater => this;

            /// <summary>
            /// The id is added before inflation runs, so a layout that fails to inflate is still
            /// recorded.
            /// </summary>
            public override View Inflate(int resource, ViewGroup root, bool attachToRoot)
            {
                Layouts.Add(resource);
                return base.Inflate(resource, root, attachToRoot);
            }
        }

        private readonly RecordingInflater _inflater = new RecordingInflater();
        private readonly IMvxAndroidBindingContext _context;
        /// <summary>
        /// Throwaway parent for created holders, list cells and pages.
        /// </summary>
        private readonly FrameLayout _parent = new FrameLayout(Application.Context);

        /// <summary>
        /// Resource ids are registered first, then the resources folder is located.
        /// </summary>
        public ItemLayoutTests()
        {
            Host.RegisterResources(typeof(Resource));
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up one folder at a time; if no ancestor has the project folder, dir turns null
            // at the root and the loop throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "CYRINO.Health.Droid")))
                dir = dir.Parent;
            Host.ResourcesFolder = Path.Combine(dir.FullName, "CYRINO.Health.Droid", "Resources");
            _context = new MvxAndroidBindingContext(Application.Context, _inflater);
        }

        // The selectors and adapters look at the item's type only.
        private static T Item<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

        /// <summary>
        /// Runs the selector's two steps in sequence: item to view type, then view type to layout
        /// id, as an MvvmCross recycler adapter does.
        /// </summary>
        private static int LayoutOf(IMvxTemplateSelector selector, object item) =>
            selector.GetItemLayoutId(selector.GetItemViewType(item));

        /// <summary>
        /// The first layout inflated for the holder of each item.
        /// </summary>
        private int[] RowLayouts(MvxRecyclerAdapter adapter, params object[] items)
        {
            // ItemsSource is set before the loop because GetItemViewType(i) looks up the item at
            // index i.
            adapter.ItemsSource = items;
            // Select is lazy, and ToArray runs it, so each item is handled in turn against its own
            // cleared record.
            return items.Select((item, i) =>
            {
                _inflater.Layouts.Clear();
                // Only the holder is created and no binding happens, so the layout comes from
                // OnCreateViewHolder alone.
                adapter.OnCreateViewHolder(_parent, adapter.GetItemViewType(i));
                // First throws InvalidOperationException if creating the holder inflated nothing.
                return _inflater.Layouts.First();
            }).ToArray();
        }

        /// <summary>
        /// T sets the element type of the array given to ItemsSource; the carousel test uses its
        /// base carousel view model type, and the others use object.
        /// </summary>
        private int[] PageLayouts<T>(MvxBindablePagerAdapter adapter, params T[] items)
        {
            adapter.ItemsSource = items;
            return items.Select((item, i) =>
            {
                _inflater.Layouts.Clear();
                // Each page is instantiated at its own index, after the record has been cleared.
                adapter.InstantiateItem(_parent, i);
                return _inflater.Layouts.First();
            }).ToArray();
        }

        [Fact]
        public void TemplateSelectorsGiveEachItemKindItsLayout()
        {
            // The plain card and the card with an icon map to different goal layouts.
            var cards = new CardTemplateSelector();
            Assert.Equal(Layout.goals_previous_card_item, LayoutOf(cards, Item<CardItemViewModel>()));
            Assert.Equal(Layout.goal_list_card_item, LayoutOf(cards, Item<CardWithIconItemViewModel>()));

            // This selector gives coaching and reschedule items the same coach layout, while
            // HomeLandingRecyclerAdapter below gives the reschedule item a layout of its own.
            var landing = new HomeLandingPageItemTemplateSelector();
            Assert.Equal(Layout.item_home_carousel, LayoutOf(landing, Item<ProgramCarouselItemViewModel>()));
            Assert.Equal(Layout.item_home_coach_info, LayoutOf(landing, Item<HealthCoachingItemViewModel>()));
            Assert.Equal(Layout.item_home_coach_info, LayoutOf(landing, Item<HealthRescheduleItemViewModel>()));
            Assert.Equal(Layout.item_home_meal_plan, LayoutOf(landing, Item<MealPlansHomeLandingItemViewModel>()));

            // Seven profile item kinds, each expected to map to a distinct layout.
            var profile = new ProfileItemTemplateSelector();
            Assert.Equal(Layout.profile_list_item, LayoutOf(profile, Item<HeaderItemViewModel>()));
            Assert.Equal(Layout.profile_completed_assessment_list_item, LayoutOf(profile, Item<CompletedAssessmentItemViewModel>()));
            Assert.Equal(Layout.profile_goal_list_item, LayoutOf(profile, Item<HistoryGoalItemViewModel>()));
            Assert.Equal(Layout.profile_single_button_list_item, LayoutOf(profile, Item<SingleButtonItemViewModel>()));
            Assert.Equal(Layout.profile_info_section_list_item, LayoutOf(profile, Item<AssessmentItemViewModel>()));
            Assert.Equal(Layout.profile_list_item_goals_caption, LayoutOf(profile, Item<GoalsSectionCaptionItemViewModel>()));
            Assert.Equal(Layout.profile_list_item_section_caption, LayoutOf(profile, Item<SectionCaptionItemViewModel>()));

            // Each settings item type maps to a control row: switch, edit text, drop-down or
            // button.
            var settings = new SettingsItemTemplateSelector();
            Assert.Equal(Layout.row_item_switch, LayoutOf(settings, Item<SettingCardioDurationItem>()));
            Assert.Equal(Layout.row_item_edit_text, LayoutOf(settings, Item<SettingCardioHRMaxItem>()));
            Assert.Equal(Layout.row_item_drop_down, LayoutOf(settings, Item<SettingsServicesResponseItem>()));
            Assert.Equal(Layout.row_item_button, LayoutOf(settings, Item<UrlValidatorItem>()));
        }

        [Fact]
        public void RecyclerAdaptersInflateTheRowOfEachItemKind()
        {
            // These two filter items are built with their constructors, not through Item<T>.
            Assert.Equal(new[] { Layout.item_header_filter, Layout.item_filter },
                RowLayouts(new CustomFilterAdapter(_context), new FilterHeaderViewModel(0), new FilterItemViewModel()));

            // The string "other" matches no view model type and gets view_result_item, the same
            // layout as a results item.
            Assert.Equal(new[] { Layout.view_result_item, Layout.view_result_gender_item, Layout.view_result_button_item, Layout.view_result_coach_item, Layout.view_result_item },
                RowLayouts(new HealthResultsListAdapter(_context), Item<SummaryResultsItemViewModel>(), Item<SummaryGenderItemViewModel>(),
                    Item<SummaryButtonItemViewModel>(), Item<SummaryCoachItemViewModel>(), "other"));

            // Here the unmatched string gets the multi-selection view.
            Assert.Equal(new[] { Layout.HealthAssessmentListQuestionView, Layout.HealthAssessmentListSingleSelectionView, Layout.HealthAssessmentListCheckBoxView,
                    Layout.HealthAssessmentSingleSelectTitleListView, Layout.HealthAssessmentListMultiSelectionView },
                RowLayouts(new HealthAssessmentListAdapter(_context), Item<QuestionViewModel>(), Item<SingleSelectButtonViewModel>(),
                    Item<MultiSelectViewModel>(), Item<SingleSelectWithTitleViewModel>(), "other"));

            // Both coach items share the coach layout, the program recommendation reuses the
            // article layout, and "other" gets the recommendation header.
            Assert.Equal(new[] { Layout.view_result_coach_item, Layout.view_result_coach_item, Layout.view_header_recommend_item, Layout.view_summary_article_item,
                    Layout.view_body_list_item, Layout.view_video_overview_list_item, Layout.view_article_item, Layout.view_header_recommend_item },
                RowLayouts(new HealthRecommendListAdapter(_context), Item<SummaryContactCoachItemViewModel>(), Item<SummaryCoachItemViewModel>(),
                    Item<HeaderRecommendViewModel>(), Item<ArticleRecommendViewModel>(), Item<CardioWorkoutItemViewModel>(), Item<VideoItemViewModel>(),
                    Item<ProgramRecommendViewModel>(), "other"));

            // The second constructor argument is null; only holder creation runs here.
            Assert.Equal(new[] { Layout.item_home_carousel, Layout.item_home_coach_info, Layout.item_home_coach_info_reschedule, Layout.item_home_meal_plan },
                RowLayouts(new HomeLandingRecyclerAdapter(_context, null), Item<ProgramCarouselItemViewModel>(), Item<HealthCoachingItemViewModel>(),
                    Item<HealthRescheduleItemViewModel>(), Item<MealPlansHomeLandingItemViewModel>()));

            // The copy item and the tracked-goal item each get their own row.
            Assert.Equal(new[] { Layout.item_home_up_to_three_goals_copy, Layout.item_goal_tracking },
                RowLayouts(new HomeActiveGoalsAdapter(_context), Item<UpToThreeGoalsCopyItemViewModel>(), Item<HomeTrackGoalItemViewModel>()));
        }

        [Fact]
        public void PagerAdaptersInflateThePageOfEachItemKind()
        {
            // Results and recommendations each get their own summary page.
            Assert.Equal(new[] { Layout.HealthAssessmentSummaryResultsPagerView, Layout.HealthAssessmentSummaryRecommendationsPagerView },
                PageLayouts<object>(new HealthSummaryTabAdapter(Application.Context, _context),
                    Item<HealthAssessmentSummaryResultsViewModel>(), Item<HealthAssessmentSummaryRecommendationsViewModel>()));

            // Two steps of the same type both get the one step page layout.
            Assert.Equal(new[] { Layout.HealthAssessmentStepPageView, Layout.HealthAssessmentStepPageView },
                PageLayouts<object>(new HealthAssessmentStepTabAdapter(Application.Context, _context), Item<StepHealthAssessmentViewModel>(), Item<StepHealthAssessmentViewModel>()));

            // Six carousel item types, each expected to inflate a different page; this adapter is
            // built with _parent rather than a context.
            Assert.Equal(new[] { Layout.v2_view_unable_to_load_carousel_item, Layout.v2_view_take_health_assesment_carousel_item, Layout.v2_view_view_more_carousel_item,
                    Layout.v2_view_in_progress_program_carousel_item, Layout.v2_view_view_in_progress_program_carousel_item,
                    Layout.v2_view_view_not_started_program_carousel_item },
                PageLayouts<BaseHomeCarouselItemViewModel>(new HomeCarouselAdapter(_parent, _context), Item<UnableToLoadItemViewModel>(), Item<TakeHealthAssesmentCarouselItemViewModel>(),
                    Item<ViewMoreCarouselItemViewModel>(), Item<InProgressCarouselItemViewModel>(), Item<StartedCaurouselItemViewModel>(),
                    Item<NotStartedCaurouselItemViewModel>()));
        }

        [Fact]
        public void GoalCalendarDaysShowDateTodayAndTrackingState()
        {
            // Dates are taken relative to today, so the same cases hold whatever day the test
            // runs.
            var today = DateTime.Now.Date;
            // The cells are: one with no date; today; yesterday with third argument true; two days
            // ago with third argument false; and tomorrow. The second argument is true only for
            // the middle three.
            var days = new List<GoalDayModel>
            {
                new GoalDayModel(null, false, null),
                new GoalDayModel(today, true, null),
                new GoalDayModel(today.AddDays(-1), true, true),
                new GoalDayModel(today.AddDays(-2), true, false),
                new GoalDayModel(today.AddDays(1), false, null),
            };
            var adapter = new GoalCalendarDaysAdapter(Application.Context, false);
            adapter.SetItemSource(days);

            // Each cell gets a null convertView, so every view is built fresh rather than reused.
            var cells = days.Select((d, i) => adapter.GetView(i, null, _parent)).ToList();

            // Each cell's day text equals the Title of its day model.
            Assert.Equal(days.Select(d => d.Title), cells.Select(c => c.FindViewById<TextViewX>(Resource.Id.CalendarDayTextView).Text));
            // Today's cell must hold the very DateActiveStyle object of its model, and tomorrow's
            // cell the DateInactiveStyle object.
            Assert.Same(days[1].DateActiveStyle, cells[1].FindViewById<TextViewX>(Resource.Id.CalendarDayTextView).Style);
            Assert.Same(days[4].DateInactiveStyle, cells[4].FindViewById<TextViewX>(Resource.Id.CalendarDayTextView).Style);
            // The active marker shows only on today's cell.
            Assert.Equal(new[] { ViewStates.Gone, ViewStates.Visible, ViewStates.Gone, ViewStates.Gone, ViewStates.Gone },
                cells.Select(c => c.FindViewById(Resource.Id.activeView).Visibility));
            // The state image shows only on the two past cells whose third argument is set,
            // whether true or false, and stays gone where it is null.
            Assert.Equal(new[] { ViewStates.Gone, ViewStates.Gone, ViewStates.Visible, ViewStates.Visible, ViewStates.Gone },
                cells.Select(c => c.FindViewById(Resource.Id.dayStateImageView).Visibility));
            // Only active days that are untracked, or tracked today, can be tapped.
            Assert.Equal(new[] { false, true, false, false, false }, days.Select((d, i) => adapter.IsEnabled(i)));
        }
    }
}
