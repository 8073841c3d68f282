/*
 * Lists the user's programs in a drawer-navigated fragment built from the UserProgramList layout,
 * with the bottom bar shown.
 */
using Android.Runtime;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Main.Abstractions;

namespace CYRINO.Health.Droid.Views.Programs
{
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.FrameMainContent, true, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left)]
	[Register("lt.program.droid.views.ProgramListView")]
	public class ProgramListView : BaseDrawerNavigationFragment<ProgramsListViewModel>
	{
		public ProgramListView()
		{
			// Assigned in the constructor, before any lifecycle callback runs.
			BottomBarAppearingBehavior = Infrastructure.Helpers.BottomBarHelper.BottomBarAppearingBehavior.Show;
		}

		/// <summary>
		/// Every instance reports the view model type's full name, so all instances share one fixed
		/// cache tag.
		/// </summary>
		public override string UniqueImmutableCacheTag { get; } = typeof(ProgramsListViewModel).FullName;

		protected override int FragmentLayoutId { get; } = Resource.Layout.UserProgramList;

		protected override int? ScrollingViewGroupId => Resource.Id.svContent;
	}
}
