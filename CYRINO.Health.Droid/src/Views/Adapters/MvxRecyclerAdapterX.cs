/*
 * Keeps a weak reference to each view holder it creates, so ClearAllBindings can later strip their
 * bindings. It also counts the RecyclerViews it is attached to. Each holder gets its own binding
 * context, built from the parent's Android context and the adapter's inflater, along with the
 * adapter's click and long-click commands.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace CYRINO.Health.Droid.Views.Adapters
{
	public class MvxRecyclerAdapterX : MvxRecyclerAdapter
	{
		/// <summary>
		/// Goes up on attach and down on detach. ClearAllBindings acts only while it is above zero.
		/// </summary>
		private int _attachedRecyclerViews;
		private readonly List<WeakReference<IMvxRecyclerViewHolder>> _viewHolders = new List<WeakReference<IMvxRecyclerViewHolder>>();

		public MvxRecyclerAdapterX() { }

		public MvxRecyclerAdapterX(IMvxAndroidBindingContext bindingContext) : base(bindingContext) { }

		public MvxRecyclerAdapterX(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public override void OnAttachedToRecyclerView(Android.Support.V7.Widget.RecyclerView recyclerView)
		{
			_attachedRecyclerViews++;
			base.OnAttachedToRecyclerView(recyclerView);
		}
		public override void OnDetachedFromRecyclerView(Android.Support.V7.Widget.RecyclerView recyclerView)
		{
			_attachedRecyclerViews--;
			base.OnDetachedFromRecyclerView(recyclerView);
		}

		public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
		{
			var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

			var holder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, bindingContext), bindingContext)
			{
				Click = ItemClick,
				LongClick = ItemLongClick
			};

			// Weak references keep this list from holding recycled holders alive.
			_viewHolders.Add(new WeakReference<IMvxRecyclerViewHolder>(holder));

			return holder;
		}

		public void ClearAllBindings()
		{
			// Once the adapter is detached from every RecyclerView, the call returns early and the
			// list is kept.
			if (_attachedRecyclerViews <= 0) return;

			foreach (var viewHolder in _viewHolders)
			{
				if (viewHolder.TryGetTarget(out var target))
					target.ClearAllBindings();
			}

			// Emptied afterwards, so a later call only reaches holders created since.
			_viewHolders.Clear();
		}
	}
}
