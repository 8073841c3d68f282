// Stands in for the Android.Widget adapters and adapter views (BaseAdapter, ArrayAdapter, AdapterView,
// ListView, GridView, ListPopupWindow): the views keep their adapter and item click listener; a click on
// an item is made with PerformItemClick, as a tap on that row would make it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToArray())
                o.OnChanged();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items;

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { this.context = context; resource = textViewResourceId; items = new List<T>(objects); }

        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A view that isn't a TextView is returned without its text set here; Android's
            // ArrayAdapter throws in that case.
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            if (view is TextView text)
                text.Text = items[position]?.ToString();
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        internal abstract IAdapter RawAdapter { get; }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handled = ItemClick != null;
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return handled;
        }

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual IListAdapter Adapter { get; set; }
        internal override IAdapter RawAdapter => Adapter;
        /// <summary>
        /// The list always reports position 0 as first visible, and both scroll calls do nothing
        /// here; Android scrolls the list.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public void SmoothScrollToPosition(int position) { }
        public void SetSelection(int position) { }

        // Makes the views again, one per item of the adapter, each handed to onRow with its position first.
        protected void FillRows(Action<View, int> onRow = null)
        {
            RemoveAllViews();
            for (var i = 0; i < (Adapter?.Count ?? 0); i++)
            {
                // Each row gets a null convertView and every item gets a view here; Android makes
                // views only for rows on screen and passes recycled ones back.
                var view = Adapter.GetView(i, null, this);
                onRow?.Invoke(view, i);
                AddView(view);
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int DividerHeight { get; set; }

        // The list holds one view per item of its adapter, made again each time the adapter's data set changes.
        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                base.Adapter?.UnregisterDataSetObserver(observer);
                base.Adapter = value;
                value?.RegisterDataSetObserver(observer ??= new Refill(this));
                observer?.OnChanged();
            }
        }

        Refill observer;

        sealed class Refill : DataSetObserver
        {
            readonly ListView list;

            public Refill(ListView list) => this.list = list;

            public override void OnChanged() => list.FillRows();
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // The grid holds one view per item of the adapter set; a tap on an item's view is the item's click
        // when the adapter has that item enabled.
        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                // No data set observer is registered here, so NotifyDataSetChanged does not refill
                // the grid; Android's GridView observes its adapter.
                base.Adapter = value;
                FillRows((view, position) => view.Click += (s, e) =>
                {
                    if ((value as BaseAdapter)?.IsEnabled(position) != false)
                        PerformItemClick(view, position, value.GetItemId(position));
                });
            }
        }
    }

    public class ListPopupWindow : Java.Lang.Object
    {
        AdapterView.IOnItemClickListener listener;

        public ListPopupWindow(Context context) { }
        public ListPopupWindow(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) { }

        public View AnchorView { get; set; }
        public IListAdapter Adapter { get; private set; }
        public bool IsShowing { get; private set; }
        public void SetContentWidth(int width) { }
        public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
        public void SetOnItemClickListener(AdapterView.IOnItemClickListener clickListener) => listener = clickListener;
        /// <summary>
        /// Show and Dismiss only change IsShowing here; nothing is put on screen.
        /// </summary>
        public void Show() => IsShowing = true;
        public void Dismiss() => IsShowing = false;

        // A tap on a row of the shown list.
        public void PerformItemClick(int position) => listener?.OnItemClick(null, null, position, position);
    }
}
