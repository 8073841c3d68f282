/*
 * List item built as a view pager with up to two pages: page 0 shows the main content layout and
 * page 1, a third of the pager's width, shows right content revealed by swiping.
 * SwipeListItemPagerAdapter holds one SimpleViewFragment per page; each fragment inflates its
 * layout with MvvmCross binding against the item's view model. The adapter reuses matching
 * fragments already in the fragment manager. SimpleViewFragment saves its layout and list ids so a
 * fragment the system recreates keeps them. ClearView removes both fragments from the manager in
 * one transaction.
 */
namespace CYRINO.Health.Droid.CustomUI.Controls
{
	using System.Collections.Generic;
	using System.Linq;
	using Android.Content;
	using Android.Runtime;
	using Android.Support.V4.App;
	using Android.Support.V4.View;
	using Android.Util;
	using Android.Views;
	using CYRINO.Health.Droid.Infrastructure.Helpers;
	using MvvmCross.Binding.BindingContext;
	using MvvmCross.Binding.Droid.BindingContext;
	using MvvmCross.Core.ViewModels;
	using MvvmCross.Droid.Support.V4;

	#region Global Types

	[Register("common.SwipeListItemView")]
	public class SwipeListItemView : ViewPager
	{
        public SwipeListItemView(System.IntPtr javaReference, JniHandleOwnership target) : base(javaReference, target)
        {
        }

        public SwipeListItemView(Context context) : base(context)
		{

		}

		public SwipeListItemView(
			Context context, 
			FragmentManager fragmentManager, 
			MvxViewModel viewModel, 
			int id, 
			int mainContentId, 
			int rightContentId) : base(context)
		{
			// Id is set before the adapter is built because the adapter keys its fragments by it,
			// and FragmentPagerAdapter tags fragments with the pager's view id.
			this.Id = id;
			ViewModel = viewModel;
			Adapter = new SwipeListItemPagerAdapter(fragmentManager, viewModel, Id, mainContentId, rightContentId);
		}

		public MvxViewModel ViewModel { get; private set; }

		public void SetAdapter(FragmentManager fragmentManager, MvxViewModel viewModel, int mainContentId, int rightContentId)
		{
			// An existing adapter is kept, so a second call with other ids changes nothing; Id
			// must already be set.
			if (Adapter == null)
			{
				Adapter = new SwipeListItemPagerAdapter(fragmentManager, viewModel, Id, mainContentId, rightContentId);
			}
		}

		public void ClearView()
		{
			var removedFragments = (Adapter as SwipeListItemPagerAdapter).RemoveFragmentsFromManager();
			// Logs the value returned by the commit.
			Log.Debug("CYRINO", removedFragments.ToString());
		}

		#region Global Types

		public class SwipeListItemPagerAdapter : FragmentPagerAdapter
		{
			MvxViewModel _viewModel;
			List<int> _layouts;
			List<Android.Support.V4.App.Fragment> _fragments;
			FragmentManager _fragmentManager;
			int _swipeListId;
			bool _isSwipeable;

			public SwipeListItemPagerAdapter(
				FragmentManager fm,
				MvxViewModel viewModel, 
				int swipeListId, 
				int mainContentLayoutId, 
				int rightContentLayoutId) : base(fm)
			{
				// A right layout id of 0 or less makes the item a single page that cannot be
				// swiped.
				_isSwipeable = rightContentLayoutId > 0;
				_swipeListId = swipeListId;
				_fragmentManager = fm;
				_viewModel = viewModel;
				_layouts = new List<int>();
				_layouts.Add(mainContentLayoutId);
				_layouts.Add(rightContentLayoutId);

				_fragments = new List<Android.Support.V4.App.Fragment>();
				SimpleViewFragment mainFragment = null;
				SimpleViewFragment rightFragment = null;
				// A fragment already in the manager is reused only if both its layout id and list
				// id match; it then gets this view model as DataContext.
				if (fm.Fragments != null)
				{
					mainFragment = GetFragmentByIdentifier(fm.Fragments, mainContentLayoutId, swipeListId);
					rightFragment = GetFragmentByIdentifier(fm.Fragments, rightContentLayoutId, swipeListId);
				}

				if (mainFragment != null)
				{
					mainFragment.DataContext = viewModel;
				}
				_fragments.Add(mainFragment ?? new SimpleViewFragment(_viewModel, mainContentLayoutId, swipeListId));

				if (rightFragment != null)
				{
					rightFragment.DataContext = viewModel;
				}
				_fragments.Add(rightFragment ?? new SimpleViewFragment(_viewModel, rightContentLayoutId, swipeListId));
			}

			private SimpleViewFragment GetFragmentByIdentifier(
				IList<Android.Support.V4.App.Fragment> fragments,
				int layoutId,
				int swipeListId)
			{
				// For example, layout ids 10 and 11 with list id 5 reuse only fragments carrying
				// 10 and 5 or 11 and 5.
				return fragments.FirstOrDefault(f =>
				    f is SimpleViewFragment
						&& (f as SimpleViewFragment).LayoutId == layoutId
						&& (f as SimpleViewFragment).SwipeListId == swipeListId
				) as SimpleViewFragment;
			}

			#region Public overrides

			public override Android.Support.V4.App.Fragment GetItem(int i)
			{
				if (_fragments[i] == null)
				{
					_fragments[i] = new SimpleViewFragment(_viewModel, _layouts[i], _swipeListId);
				}

				return _fragments[i];
			}

			public override int Count
			{
				get
				{
					if (!_isSwipeable)
					{
						return 1;
					}
					return 2;
				}
			}

			public override float GetPageWidth(int position)
			{
				if (position == 0)
				{
					return base.GetPageWidth(position);
				}
				// The width is a fraction of the pager, so with a base width of 1 a 360 px pager
				// gives a 120 px right page.
				return base.GetPageWidth(0) / 3;
			}

			#endregion

			public int RemoveFragmentsFromManager()
			{
				var ft = _fragmentManager.BeginTransaction();
				foreach (var frag in _fragments)
				{
					// Both fragments are removed, including the right one even when Count is 1.
					ft = ft.Remove(frag);
				}
				return ft.Commit();
			}
		}

		public class SimpleViewFragment : MvxFragment
		{
			public int LayoutId { get; private set; }

			public int SwipeListId { get; set; }

			public SimpleViewFragment(MvxViewModel viewModel, int layoutId, int swipeListId)
			{
				DataContext = viewModel;
				LayoutId = layoutId;
				SwipeListId = swipeListId;
			}

			/// <summary>
			/// Parameterless constructor for re-creation by the system; LayoutId holds a default
			/// until OnCreate restores the saved ids.
			/// </summary>
			public SimpleViewFragment()
			{
				LayoutId = Resource.Layout.simpleview_fragment;
			}

			public override void OnCreate(Android.OS.Bundle savedInstanceState)
			{
				base.OnCreate(savedInstanceState);

				if (savedInstanceState != null)
				{
					LayoutId = savedInstanceState.GetInt("LayoutId");
					SwipeListId = savedInstanceState.GetInt("SwipeListId");
				}
			}

			public override void OnSaveInstanceState(Android.OS.Bundle outState)
			{
				base.OnSaveInstanceState(outState);
				outState.PutInt("LayoutId", LayoutId);
				outState.PutInt("SwipeListId", SwipeListId);
			}

			public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				// Inflated with no parent, so the pager attaches the returned view itself.
				return this.BindingInflate(LayoutId, null, false);
			}
		}

		#endregion
	}

	#endregion
}
