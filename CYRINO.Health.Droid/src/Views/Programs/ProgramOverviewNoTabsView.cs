/*
 * Shows a program's sessions as a vertical list, supplying the layout, list setup and
 * current-session index to BaseProgramOverviewView.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Views.Programs.Abstractions;
using CYRINO.Mobile.Util;
using MvvmCross.Platform.Core;

namespace CYRINO.Health.Droid.Views.Programs
{
	[Obsolete("Does not used for now since design was changed")]
	[MvxFragmentX(typeof(RootNavigationViewModel), Resource.Id.FrameMainContent, true, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left, Resource.Animation.enter_from_right, Resource.Animation.exit_to_left)]
	[Register("lt.program.droid.views.ProgramOverviewNoTabsView")]
	public class ProgramOverviewNoTabsView : BaseProgramOverviewView<ProgramOverviewNoTabsViewModel>
	{
		protected override int FragmentLayoutId => Resource.Layout.UserProgramsOverviewTab;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			// The inherited RecyclerView is set only after base inflation, then given a linear
			// layout manager and a session adapter built on this fragment's binding context.
			RecyclerView = view.FindViewById<Droid.CustomUI.Controls.MvxRecyclerViewX>(Resource.Id.rvProgramItems);
			RecyclerView.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));
			RecyclerView.Adapter = new Adapters.SessionItemsAdapter(BindingContext);
			// Tells RecyclerView that item changes never change its own size, so it can skip
			// relayout of the list itself.
			RecyclerView.HasFixedSize = true;

			return view;
		}

		protected override int GetSessionItemPosition()
		{
			// Gives the current session's index in Items, or -1 under the usual IndexOf convention
			// when it is null or absent.
			return ViewModel.Items.IndexOf(ViewModel.CurrentSession);
		}
	}
}
