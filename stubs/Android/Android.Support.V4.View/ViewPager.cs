// Stands in for Android.Support.V4.View.ViewPager and PagerAdapter: the pager keeps its adapter and current
// page; once attached, the current page (and those within OffscreenPageLimit) are made through the
// adapter, as a swipe would make them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateSettling = 2;
        readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        readonly Observer observer;
        PagerAdapter adapter;
        int currentItem;
        bool populatePosted;

        public ViewPager(Context context) : base(context) { observer = new Observer(this); }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }

        public int OffscreenPageLimit { get; set; } = 1;
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        /// <summary>
        /// Nothing in this stub raises this event.
        /// </summary>
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);
        /// <summary>
        /// The transformer is dropped, so pages are never transformed; ViewPager in the support
        /// library calls it for each page as it scrolls.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.UnregisterDataSetObserver(observer);
                    adapter.StartUpdate(this);
                    foreach (var item in items)
                        adapter.DestroyItem(this, item.Key, item.Value);
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                currentItem = 0;
                adapter?.RegisterDataSetObserver(observer);
                Populate();
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// smoothScroll is ignored and no scroll-state or scrolled callbacks are sent; the page
        /// changes at once.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = adapter?.Count ?? 0;
            item = Math.Max(0, Math.Min(count - 1, item));
            if (count == 0 || item == currentItem)
                return;
            currentItem = item;
            foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            Populate();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            Populate();
        }

        // Made on the next turn of the main loop, as a layout pass would make them.
        void Populate()
        {
            if (populatePosted || adapter == null || !IsAttachedToWindow)
                return;
            populatePosted = true;
            Post(PopulateNow);
        }

        void PopulateNow()
        {
            populatePosted = false;
            if (adapter == null)
                return;
            var count = adapter.Count;
            adapter.StartUpdate(this);
            foreach (var item in items.ToList())
            {
                // Any result other than PositionNone keeps the page under its old key, while
                // ViewPager in the support library moves a page to the new position the adapter
                // returns.
                var position = adapter.GetItemPosition(item.Value);
                if (position == PagerAdapter.PositionNone || item.Key >= count || Math.Abs(item.Key - currentItem) > OffscreenPageLimit)
                {
                    items.Remove(item.Key);
                    adapter.DestroyItem(this, item.Key, item.Value);
                }
            }
            for (var i = Math.Max(0, currentItem - OffscreenPageLimit); i < Math.Min(count, currentItem + OffscreenPageLimit + 1); i++)
                if (!items.ContainsKey(i))
                    items[i] = adapter.InstantiateItem(this, i);
            if (items.TryGetValue(currentItem, out var primary))
                adapter.SetPrimaryItem(this, currentItem, primary);
            adapter.FinishUpdate(this);
        }

        /// <summary>
        /// Nothing is measured or placed here, unlike the support library, which lays pages side by
        /// side using each page's width.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        sealed class Observer : DataSetObserver
        {
            readonly ViewPager pager;
            public Observer(ViewPager pager) { this.pager = pager; }
            public override void OnChanged() => pager.Populate();
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public interface IPageTransformer : IJavaObject
        {
            void TransformPage(Android.Views.View page, float position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) { State = state; }
            public int State { get; }
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method destroyItem was not overridden");
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual float GetPageWidth(int position) => 1f;
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToArray())
                o.OnChanged();
        }
    }
}
