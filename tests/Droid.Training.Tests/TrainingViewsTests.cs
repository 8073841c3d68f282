/*
 * Tests which item layout the training adapters inflate for each item, and the children that
 * CardioContainerView builds for a list of zone segments. A recording inflater is handed to an
 * MvvmCross binding context. Each check clears the inflater's record, lets an adapter create and
 * bind a holder, get a list view or instantiate a page, and then reads the first layout recorded.
 * The constructor walks up from the test output folder to the one holding the CYRINO.Health.Droid
 * project, points Host at that project's Resources folder and registers the Resource class, so
 * inflation reads the app's own layout files.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.CardioWorkout;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Filter;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Recap.Cardio;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid;
using CYRINO.Health.Droid.Views.Training.Categories;
using CYRINO.Health.Droid.Views.Training.Workouts.Adapters;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.CardioWorkout;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Recap.Cardio.Zones;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.Workouts.Strength;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared;
using CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Wizard.EnterZones.List;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace Droid.Training.Tests
{
    /// <summary>
    /// The training views of 004 on the Android stand-in: which item layout each adapter inflates,
    /// and the zone strip the cardio screens build in code.
    /// </summary>
    public class TrainingViewsTests
    {
        /// <summary>
        /// Records each layout inflated through it, so a test sees the template an adapter chose.
        /// </summary>
        private class Inflater : LayoutInflater, IMvxLayoutInflaterHolder
        {
            /// <summary>
            /// Resource ids in the order they were inflated; the tests read only the first entry of
            /// each call.
            /// </summary>
            public readonly List<int> Layouts = new List<int>();

            public Inflater() : base(Application.Context) { }

            /// <summary>
            /// The binding context asks this holder for its inflater and gets the recording one
            /// itself, so adapter inflation reaches the override below.
            /// </summary>
            public LayoutInflater LayoutInflater => this;

            /// <summary>
            /// The id is recorded before inflating, so it is listed even if inflation throws.
            /// </summary>
            public override View Inflate(int resource, ViewGroup root, bool attachToRoot)
            {
                Layouts.Add(resource);
                return base.Inflate(resource, root, attachToRoot);
            }
        }

        private readonly Inflater _inflater = new Inflater();
        private readonly MvxAndroidBindingContext _context;
        /// <summary>
        /// Parent passed to adapters when they create holders, views and pages; it is never shown.
        /// </summary>
        private readonly FrameLayout _parent = new FrameLayout(Application.Context);

        /// <summary>
        /// xUnit builds a new instance for each test, so the record and the context start fresh
        /// every time.
        /// </summary>
        public TrainingViewsTests()
        {
            var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
            // If no ancestor holds the project folder, dir becomes null past the root and the next
            // check throws.
            while (!Directory.Exists(Path.Combine(dir.FullName, "CYRINO.Health.Droid")))
                dir = dir.Parent;
            Host.ResourcesFolder = Path.Combine(dir.FullName, "CYRINO.Health.Droid", "Resources");
            Host.RegisterResources(typeof(Resource));
            // The context is built last, with the recording inflater as its layout inflater
            // holder.
            _context = new MvxAndroidBindingContext(Application.Context, _inflater);
        }

        /// <summary>
        /// Returns the first layout inflated while show runs; if show inflates nothing, the index
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private int Inflated(System.Action show)
        {
            _inflater.Layouts.Clear();
            show();
            return _inflater.Layouts[0];
        }

        /// <summary>
        /// Asks the adapter for the view type at the position, creates a holder of that type under
        /// _parent, then binds the position into it.
        /// </summary>
        private int Holder(RecyclerView.Adapter adapter, int position) =>
            Inflated(() => adapter.OnBindViewHolder(adapter.OnCreateViewHolder(_parent, adapter.GetItemViewType(position)), position));

        [Fact]
        public void RecyclerAdaptersInflateTheLayoutOfEachItemKind()
        {
            // The two cards differ in kind and style: the WithoutImage card expects
            // ItemTrainingCard and the WithImage card expects the extended card.
            var cards = new TrainingCategoriesAdapter(_context, null)
            {
                ItemsSource = new[]
                {
                    new TrainingHomeItemModel(TrainingCardsEnum.History, "History", TrainingCardStyle.WithoutImage, WorkoutType.None, (System.Windows.Input.ICommand)null),
                    new TrainingHomeItemModel(TrainingCardsEnum.CardioWorkouts, "Cardio", TrainingCardStyle.WithImage, WorkoutType.None, (System.Windows.Input.ICommand)null)
                }
            };
            Assert.Equal(Resource.Layout.ItemTrainingCard, Holder(cards, 0));
            Assert.Equal(Resource.Layout.ItemTrainingHomeCardExtended, Holder(cards, 1));

            // Items 0 and 2 have the same type yet expect different layouts, so this adapter picks
            // by position as well as by type: a header at 0, a zone row for the string, and the
            // threshold row at 2.
            var zones = new SeeRecapZonesListViewAdapter(_context)
            {
                ItemsSource = new object[] { new PrifileAnaerobicThresholdListViewModel(), "zone 1", new PrifileAnaerobicThresholdListViewModel() }
            };
            Assert.Equal(Resource.Layout.recap_zones_list_header, Holder(zones, 0));
            Assert.Equal(Resource.Layout.recap_zone_info_list_item, Holder(zones, 1));
            Assert.Equal(Resource.Layout.recap_profile_anaerobicthreshold_item_info, Holder(zones, 2));

            var filters = new HealthStrengthFilterAdapter(_context)
            {
                ItemsSource = new object[] { new WorkoutNoEquipmentFilterItem("No equipment", _ => { }) }
            };
            // The single no-equipment item gets its own filter row.
            Assert.Equal(Resource.Layout.ItemStrengthWorkoutNoEquipmentFilter, Holder(filters, 0));
        }

        [Fact]
        public void ZoneListAdaptersPickTheRowTemplateByPosition()
        {
            // The strings only fill positions; the expected template depends on the index alone.
            var rows = new object[] { "header", "zone 5", "zone 4", "threshold", "zone 3" };

            // Both list adapters get the same rows, so each index is checked against two different
            // template sets.
            var view = new SeeProfileZonesListViewAdapter(Application.Context, _context) { ItemsSource = rows };
            var enter = new EnterProfileZonesListViewAdapter(Application.Context, _context) { ItemsSource = rows };
            for (var i = 0; i < rows.Length; i++)
            {
                // For example, index 3 ("threshold") expects the anaerobic row in the viewing
                // adapter and ProfileAnaerobicThresholdListViewItem in the entering one, while
                // indexes 1, 2 and 4 expect the common row or the enter-zone row.
                Assert.Equal(i == 0 ? Resource.Layout.listitem_workout_zoneprofile_header_zones
                    : i == 3 ? Resource.Layout.listitem_workout_zoneprofile_viewzone_anaerobic
                    : Resource.Layout.listitem_workout_zoneprofile_viewzone_common, Inflated(() => view.GetView(i, null, _parent)));
                Assert.Equal(i == 0 ? Resource.Layout.ProfileZonesHeaderListViewItem
                    : i == 3 ? Resource.Layout.ProfileAnaerobicThresholdListViewItem
                    : Resource.Layout.ProfileEnterZoneListViewItem, Inflated(() => enter.GetView(i, null, _parent)));
            }
        }

        [Fact]
        public void PagerAdaptersPickThePageLayoutByTabViewModel()
        {
            // Three tab view models, each expected to inflate its own page layout when
            // instantiated at its index.
            var tabs = new StrengthWorkoutDetailsTabsAdapter(Application.Context, _context)
            {
                ItemsSource = new object[] { new StrengthWorkoutTabOverviewViewModel(), new StrengthWorkoutTabEquipmentViewModel(), new StrengthWorkoutTabExercisesViewModel(new MvxMessengerHub()) }
            };
            Assert.Equal(Resource.Layout.listitem_workout_strength_overview, Inflated(() => tabs.InstantiateItem(_parent, 0)));
            Assert.Equal(Resource.Layout.listitem_workout_strength_equipment, Inflated(() => tabs.InstantiateItem(_parent, 1)));
            Assert.Equal(Resource.Layout.listitem_workout_strength_exercises, Inflated(() => tabs.InstantiateItem(_parent, 2)));

            // The tracking pager gets a tracking page at 0 and a map page at 1.
            var tracking = new CardioTrackingAdapter(Application.Context, _context)
            {
                ItemsSource = new object[] { new CardioTrackingViewModel(null, null), new CardioTrackingMapTabViewModel(null, null, null) }
            };
            Assert.Equal(Resource.Layout.cardio_tracking_page_view_image, Inflated(() => tracking.InstantiateItem(_parent, 0)));
            Assert.Equal(Resource.Layout.cardio_tracking_map_view, Inflated(() => tracking.InstantiateItem(_parent, 1)));
        }

        [Fact]
        public void ZoneStripHasABarInItsZoneColourPerSegmentAndSpacersBetween()
        {
            // Setting ViewModel in the initializer is enough: the children are read straight
            // afterwards with no further call.
            var strip = new CardioContainerView(Application.Context)
            {
                ViewModel = new List<DBZoneWorkoutSegment>
                {
                    new DBZoneWorkoutSegment { TargetValue = 1, DurationValue = 60 },
                    new DBZoneWorkoutSegment { TargetValue = 3, DurationValue = 120 },
                    new DBZoneWorkoutSegment { TargetValue = 5, DurationValue = 120 }
                }
            };

            // Three segments give five children, with bars at indexes 0, 2 and 4 and spacers at 1
            // and 3.
            Assert.Equal(5, strip.ChildCount);
            // Each bar takes the colour of its segment's TargetValue, so 1, 3 and 5 map to Zone1,
            // Zone3 and Zone5; DurationValue is not checked.
            Assert.Equal(AppRes.ColorGuide.Zone1, Assert.IsType<CardioZoneView>(strip.GetChildAt(0)).Color);
            Assert.Equal(AppRes.ColorGuide.Zone3, Assert.IsType<CardioZoneView>(strip.GetChildAt(2)).Color);
            Assert.Equal(AppRes.ColorGuide.Zone5, Assert.IsType<CardioZoneView>(strip.GetChildAt(4)).Color);
            // Both spacers must be SpaceView instances whose layout width is 10.
            Assert.All(new[] { strip.GetChildAt(1), strip.GetChildAt(3) }, spacer =>
                Assert.Equal(10, Assert.IsType<SpaceView>(spacer).LayoutParameters.Width));
        }
    }
}
