// Stands in for Android.Support.V7.Widget.RecyclerView, its Adapter, ViewHolder, LayoutManager,
// LinearLayoutManager, ItemDecoration, ItemAnimator, OnScrollListener and ItemTouchHelper: the list keeps
// its adapter and listeners; item views are made only when a caller asks the adapter for them.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        Adapter adapter;

        // A list takes focus in touch mode, as on Android.
        public RecyclerView(Context context) : base(context) { FocusableInTouchMode = true; }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { FocusableInTouchMode = true; }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { FocusableInTouchMode = true; }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LayoutManager GetLayoutManager() => layoutManager;
        LayoutManager layoutManager;
        public virtual void SetLayoutManager(LayoutManager layout) { layoutManager = layout; if (layout != null) layout.RecyclerView = this; }
        public bool HasFixedSize { get; set; }
        ItemAnimator itemAnimator;
        /// <summary>
        /// The animator is only kept here; the support list uses it to animate item changes.
        /// </summary>
        public void SetItemAnimator(ItemAnimator animator) => itemAnimator = animator;
        /// <summary>
        /// The decoration is dropped in this stub, so its offsets and drawing never run; the
        /// support list keeps it and calls it on layout and draw.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) { }
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);
        /// <summary>
        /// Neither scroll call moves anything or calls the scroll listeners in this stub, while the
        /// support list scrolls and reports it to them.
        /// </summary>
        public virtual void ScrollToPosition(int position) { }
        // Nothing is drawn, so every item counts as laid out: its holder is made when asked for.
        public ViewHolder FindViewHolderForAdapterPosition(int position) => adapter != null && position >= 0 && position < adapter.ItemCount ? adapter.CreateAndBind(this, position) : null;
        public const int NoPosition = -1;
        // The holder each item view was bound with.
        static readonly ConditionalWeakTable<View, ViewHolder> holders = new ConditionalWeakTable<View, ViewHolder>();
        public int GetChildAdapterPosition(View child) => child != null && holders.TryGetValue(child, out var holder) ? holder.AdapterPosition : NoPosition;
        public virtual void SmoothScrollToPosition(int position) { }

        public virtual Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter value)
        {
            adapter?.OnDetachedFromRecyclerView(this);
            adapter = value;
            adapter?.OnAttachedToRecyclerView(this);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual long GetItemId(int position) => -1;
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }
            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            // Nothing observes the adapter: the list makes an item's views when a caller asks for them.
            public void NotifyDataSetChanged() { }

            // Makes and binds the holder of one item, as the list would when the item comes into view.
            public ViewHolder CreateAndBind(ViewGroup parent, int position)
            {
                var holder = OnCreateViewHolder(parent, GetItemViewType(position));
                holder.AdapterPosition = holder.LayoutPosition = position;
                holder.ItemViewType = GetItemViewType(position);
                OnBindViewHolder(holder, position);
                if (holder.ItemView != null)
                    holders.AddOrUpdate(holder.ItemView, holder);
                return holder;
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// A null item view is accepted here, while the support ViewHolder throws
            /// IllegalArgumentException for it.
            /// </summary>
            protected ViewHolder(View itemView) { ItemView = itemView; }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int LayoutPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView;

            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);
            public virtual bool CanScrollVertically() => false;
            public virtual void ScrollToPosition(int position) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }

        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public override bool CanScrollVertically() => Orientation == Vertical;
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Left = 4, Right = 8, Up = 1, Down = 2, Start = 16, End = 32;
        public const int ActionStateSwipe = 1;

        public ItemTouchHelper(Callback callback) { TouchCallback = callback; }

        public Callback TouchCallback { get; }
        public RecyclerView RecyclerView { get; private set; }
        /// <summary>
        /// The list is only kept in this stub; the support helper also adds itself as a decoration
        /// and touch listener, so real touches are never seen here.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;

        // A swipe of the holder's item in the given direction, as a finger would do it.
        public void Swipe(RecyclerView.ViewHolder holder, int direction)
        {
            if ((TouchCallback.GetSwipeDirs(RecyclerView, holder) & direction) == 0)
                return;
            TouchCallback.OnSelectedChanged(holder, ActionStateSwipe);
            TouchCallback.OnSwiped(holder, direction);
            TouchCallback.ClearView(RecyclerView, holder);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => 0;
            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState) { }
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public static IItemTouchUIUtil DefaultUIUtil { get; } = new NoUIUtil();
        }

        public abstract class SimpleCallback : Callback
        {
            readonly int swipeDirs;
            /// <summary>
            /// The drag directions are dropped in this stub, so no drag is offered, while the
            /// support SimpleCallback reports them as drag directions.
            /// </summary>
            protected SimpleCallback(int dragDirs, int swipeDirs) { this.swipeDirs = swipeDirs; }
            public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipeDirs;
        }

        /// <summary>
        /// Does nothing to the view, whereas the support library's default util moves the swiped
        /// view while drawing and resets it on ClearView.
        /// </summary>
        sealed class NoUIUtil : Java.Lang.Object, IItemTouchUIUtil
        {
            public void ClearView(View view) { }
            public void OnSelected(View view) { }
            public void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive) { }
        }
    }

    public interface IItemTouchUIUtil : IJavaObject
    {
        void ClearView(View view);
        void OnSelected(View view);
        void OnDraw(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
        void OnDrawOver(Canvas c, RecyclerView recyclerView, View view, float dX, float dY, int actionState, bool isCurrentlyActive);
    }
}
