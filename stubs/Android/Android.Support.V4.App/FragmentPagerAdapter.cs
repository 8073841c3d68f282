// Stands in for Android.Support.V4.App.FragmentPagerAdapter: pages are fragments added to the pager's
// view through the given fragment manager.
using System;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;

namespace Android.Support.V4.App
{
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        readonly FragmentManager manager;
        FragmentTransaction transaction;

        protected FragmentPagerAdapter(FragmentManager fm) { manager = fm; }
        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);
        public virtual long GetItemId(int position) => position;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var name = $"android:switcher:{container.Id}:{GetItemId(position)}";
            var fragment = manager.FindFragmentByTag(name);
            if (fragment == null)
            {
                fragment = GetItem(position);
                (transaction ?? (transaction = manager.BeginTransaction())).Add(container.Id, fragment, name);
            }
            return fragment;
        }

        /// <summary>
        /// The fragment is removed outright here, whereas FragmentPagerAdapter in the support
        /// library detaches it and keeps it in the fragment manager to attach again.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            (transaction ?? (transaction = manager.BeginTransaction())).Remove((Fragment)@object);

        public override void FinishUpdate(ViewGroup container)
        {
            transaction?.CommitNowAllowingStateLoss();
            transaction = null;
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
