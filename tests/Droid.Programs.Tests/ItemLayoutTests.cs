/*
 * Checks the Android list and pager adapters of the programs, video and coach scheduler screens by
 * which layout resource each item kind gets. Items are uninitialised objects of the view model
 * type from Layouts.Item. Inflation goes through a Layouts instance that records every resource id
 * asked for, so each check compares a recorded id with the expected layout. Template selectors are
 * queried directly, recycler adapters are driven through OnCreateViewHolder, and pager adapters
 * have their non-public GetBindableView called by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using CYRINO.Health.Core.Modules.Coach.ViewModels.CoachScheduler;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Goals.Behaviour;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.ProgramDetails;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Results;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.TaskListItems;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.Views.Adapters;
using CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter;
using CYRINO.Health.Droid.Views.Coach.CoachScheduler.Adapter.ItemTemplateSelector;
using CYRINO.Health.Droid.Views.Programs.Adapters;
using CYRINO.Health.Droid.Views.Programs.ItemTemplateSelector;
using CYRINO.Health.Droid.Views.Video;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using Xunit;
using L = CYRINO.Health.Droid.Resource.Layout;

namespace Droid.Programs.Tests
{
    public class ItemLayoutTests
    {
        /// <summary>
        /// Runs both selector steps, item to view type and view type to layout id, so a mismatch in
        /// either one fails the check.
        /// </summary>
        private static int LayoutOf(IMvxTemplateSelector selector, Type kind) =>
            selector.GetItemLayoutId(selector.GetItemViewType(Layouts.Item(kind)));

        [Fact]
        public void TemplateSelectorsGiveEachItemKindItsLayout()
        {
            var daily = new DailyTaskItemTemplateSelector();
            Assert.Equal(L.program_daily_task_list_item_votable, LayoutOf(daily, typeof(TaskListItemVotableViewModel)));
            Assert.Equal(L.program_daily_task_list_item_header, LayoutOf(daily, typeof(TaskListItemHeaderViewModel)));
            Assert.Equal(L.program_daily_task_list_item_recovery, LayoutOf(daily, typeof(TaskListItemRecoveryViewModel)));
            // A training run is also an autocomplete task; it keeps its own layout.
            Assert.Equal(L.program_daily_task_list_item_run, LayoutOf(daily, typeof(TaskListItemTrainingRunViewModel)));
            // The plain autocomplete task gets the generic task row that the run task does not
            // share.
            Assert.Equal(L.program_daily_task_list_item, LayoutOf(daily, typeof(TaskListItemAutocompleteViewModel)));

            var history = new MeasureHistoryTemplateSelector();
            Assert.Equal(L.program_measures_history_list_item, LayoutOf(history, typeof(MeasureHistoryItemViewModel)));
            Assert.Equal(L.program_measures_history_header_list_item, LayoutOf(history, typeof(MeasureHistoryItemHeaderViewModel)));
            Assert.Equal(L.program_measures_history_today_list_item, LayoutOf(history, typeof(MeasureHistoryItemTodayViewModel)));

            var materials = new ProgramMaterialsTemplateSelector();
            // The materials selector reuses the daily task header and task row layouts for its
            // header and recap task items.
            Assert.Equal(L.program_daily_task_list_item_header, LayoutOf(materials, typeof(ProgramMaterialsListItemHeaderViewModel)));
            Assert.Equal(L.program_daily_task_list_item, LayoutOf(materials, typeof(ProgramRecapTaskListItemViewModel)));
            Assert.Equal(L.program_recap_list_item_recap_info_header, LayoutOf(materials, typeof(RecapInfoHeaderItemViewModel)));

            var scheduler = new SchedulerItemTemplateSelector();
            Assert.Equal(L.view_date_slot_item, LayoutOf(scheduler, typeof(SchedulerTimeSlotItemViewModel)));
            Assert.Equal(L.view_date_slot_label_item, LayoutOf(scheduler, typeof(SchedulerBubbleHintViewModel)));
        }

        [Fact]
        public void RecyclerAdaptersInflateTheRowLayoutOfEachItemKind()
        {
            // Builds an adapter on a fresh recorder and gives it one item per row. It then creates
            // a view holder for each position's view type, and the layout recorded last must be
            // that row's.
            void Check(Func<Layouts, MvxRecyclerAdapter> make, params (Type Kind, int Layout)[] rows)
            {
                var layouts = new Layouts();
                var adapter = make(layouts);
                // A null kind becomes a null entry in the source list, so the adapter's handling
                // of a missing item is checked too.
                adapter.ItemsSource = rows.Select(r => r.Kind == null ? null : Layouts.Item(r.Kind)).ToList();
                for (var i = 0; i < rows.Length; i++)
                {
                    adapter.OnCreateViewHolder(layouts.Parent, adapter.GetItemViewType(i));
                    Assert.Equal(rows[i].Layout, layouts.Last);
                }
            }

            // Both measure kinds share one row layout, and the null item gets the header row.
            Check(l => new ProgressItemsAdapter(l.Context),
                (typeof(ProgramGoalItemViewModel), L.item_program_progress_goal),
                (typeof(ProgressHeaderItemViewModel), L.item_program_progress_header),
                (typeof(MeasureProgressItemWeightViewModel), L.item_program_progress_measure),
                (typeof(MeasureProgressItemWaistViewModel), L.item_program_progress_measure),
                (typeof(ProgressWeekItemViewModel), L.item_program_progress_week_goal),
                (typeof(ProgressRunItemViewModel), L.item_program_progress_run),
                (typeof(ChartItemViewModel), L.item_program_progress_charts),
                (null, L.item_program_progress_header));
            Check(l => new BehaviourGoalsAdapter(l.Context),
                (typeof(BehaviorGoalItemViewModel), L.item_goal_bar),
                (typeof(BehaviorCustomGoalItemViewModel), L.item_goal));
            // Sessions have one row layout whatever the view type.
            var sessions = new Layouts();
            new SessionItemsAdapter(sessions.Context).OnCreateViewHolder(sessions.Parent, 7);
            Assert.Equal(L.item_program_sessions, sessions.Last);
        }

        [Fact]
        public void PagerAdaptersGiveEachTabItsPageAndList()
        {
            var layouts = new Layouts();
            var context = Application.Context;
            // Inflates one page for a tab view model through the base class's non-public
            // GetBindableView, with no convert view and position 0. It checks the first layout
            // inflated for that page and returns the page's list found by id, or null when no list
            // id is given.
            MvxRecyclerViewX Page(MvxBindablePagerAdapter adapter, Type tab, int layout, int listId = 0)
            {
                // The count is taken first because a page may inflate further layouts after
                // itself; the page layout is the first new entry, so Last would not do.
                var before = layouts.Inflated.Count;
                var page = (View)typeof(MvxBindablePagerAdapter)
                    .GetMethod("GetBindableView", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(View), typeof(object), typeof(ViewGroup), typeof(int) }, null)
                    .Invoke(adapter, new object[] { null, Layouts.Item(tab), layouts.Parent, 0 });
                Assert.Equal(layout, layouts.Inflated[before]);
                return listId == 0 ? null : page.FindViewById<MvxRecyclerViewX>(listId);
            }

            var overview = new SessionsProgressTabAdapter(context, layouts.Context);
            // Sessions and collection tabs have different page layouts but the same list id and
            // adapter type.
            Assert.IsType<SessionItemsAdapter>(Page(overview, typeof(SessionsTabViewModel), L.view_page_program_sessions, Resource.Id.sessions_list_recycler_view).Adapter);
            Assert.IsType<SessionItemsAdapter>(Page(overview, typeof(CollectionTabViewModel), L.view_page_program_collection, Resource.Id.sessions_list_recycler_view).Adapter);
            Assert.IsType<ProgressItemsAdapter>(Page(overview, typeof(ProgressTabViewModel), L.view_page_program_recap_results, Resource.Id.results_list_recycler_view).Adapter);
            // The details tab has no list to check, only its page layout.
            Page(overview, typeof(ProgramDetailsTabViewModel), L.view_page_program_details);

            var recap = new ProgramRecapPagerAdapter(context, layouts.Context);
            // The recap's results tab reuses the overview's progress page layout and adapter; its
            // materials page also sets the materials template selector on its list.
            Assert.IsType<ProgressItemsAdapter>(Page(recap, typeof(ProgramResultsTabViewModel), L.view_page_program_recap_results, Resource.Id.results_list_recycler_view).Adapter);
            var materials = Page(recap, typeof(ProgramMaterialsTabViewModel), L.view_page_library, Resource.Id.library_list_recycler_view);
            Assert.IsType<ProgramMaterialsRecyclerAdapter>(materials.Adapter);
            Assert.IsType<ProgramMaterialsTemplateSelector>(materials.ItemTemplateSelector);

            var video = new WorkoutVideoTabAdapter(context, layouts.Context);
            Page(video, typeof(VideoTabOverviewViewModel), L.fragment_subscreen_video_overview);
            Page(video, typeof(VideoTabEquipmentViewModel), L.fragment_subscreen_video_equipment);

            // The scheduler page's list gets both its recycler adapter and its item template
            // selector when the page is inflated.
            var slots = Page(new SchedulerAdapter(context, layouts.Context), typeof(SchedulerTimeSlotsOverviewViewModel), L.view_scheduler_main, Resource.Id.scheduler_main_list);
            Assert.IsType<SchedulerRecyclerAdapter>(slots.Adapter);
            Assert.IsType<SchedulerItemTemplateSelector>(slots.ItemTemplateSelector);
        }
    }
}
