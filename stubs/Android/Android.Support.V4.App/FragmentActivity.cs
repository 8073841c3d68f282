// Stands in for Android.Support.V4.App.FragmentActivity: an activity whose fragments follow its lifecycle,
// take part in its options menu and get the back key first.
using System;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        FragmentManager fragmentManager;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this, null));

        internal override void DispatchState(ActivityState state)
        {
            switch (state)
            {
                // Fragments reach ActivityCreated as soon as the activity is created; the real
                // activity holds them at Created until it starts.
                case ActivityState.Created: case ActivityState.Stopped: SupportFragmentManager.MoveToState(Fragment.ActivityCreated); break;
                case ActivityState.Started: case ActivityState.Paused: SupportFragmentManager.MoveToState(Fragment.Started); break;
                case ActivityState.Resumed: SupportFragmentManager.MoveToState(Fragment.Resumed); break;
                case ActivityState.Destroyed: SupportFragmentManager.MoveToState(Fragment.Initializing); break;
            }
        }

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        public virtual void SupportInvalidateOptionsMenu() => InvalidateOptionsMenu();

        /// <summary>
        /// Only top-level fragments take part; the real activity also asks child fragments.
        /// </summary>
        internal override void DispatchCreateOptionsMenu(IMenu menu)
        {
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden))
                f.OnCreateOptionsMenu(menu, MenuInflater);
        }

        internal override void DispatchPrepareOptionsMenu(IMenu menu)
        {
            foreach (var f in SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && !f.IsHidden))
                f.OnPrepareOptionsMenu(menu);
        }

        internal override bool DispatchOptionsItemSelected(IMenuItem item) =>
            SupportFragmentManager.Fragments.Any(f => f.HasOptionsMenu && !f.IsHidden && f.OnOptionsItemSelected(item));
    }
}
