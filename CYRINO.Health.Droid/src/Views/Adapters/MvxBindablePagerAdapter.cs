/*
 * Feeds a ViewPager from a bindable ItemsSource. InstantiateItem builds each page through GetView
 * and keeps it in ItemViews by position until DestroyItem removes it. Each page is either a plain
 * text view (template id 0) or an MvxListItemView bound to the item. Setting ItemsSource drops the
 * old change subscription, weakly subscribes to an observable new source and refreshes the pager.
 * While ReloadAllOnDataSetChange is true, GetItemPosition reports every page as gone, so each
 * refresh rebuilds all pages. Titles come from IBaseViewModel items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.WeakSubscription;
using IEnumerable = System.Collections.IEnumerable;

namespace CYRINO.Health.Droid.Views.Adapters
{
	public class MvxBindablePagerAdapter : PagerAdapter
	{
		/// <summary>
		/// Holds the pages now in the container, keyed by position: InstantiateItem adds each one
		/// and DestroyItem takes it out again.
		/// </summary>
		public Dictionary<int, View> ItemViews { get; } = new Dictionary<int, View>();
		public bool ReloadAllOnDataSetChange { get; set; }

		private readonly IMvxAndroidBindingContext _bindingContext;

		private readonly Context _context;

		private int _itemTemplateId;

		private IEnumerable _itemsSource;

		private IDisposable _subscription;

		public event EventHandler<OnPageViewCreatedEventArgs> OnPageViewCreated;

		public MvxBindablePagerAdapter(Context context) : this(context, MvxAndroidBindingContextHelpers.Current()) { }

		public MvxBindablePagerAdapter(Context context, IMvxAndroidBindingContext bindingContext)
		{
			_context = context;
			_bindingContext = bindingContext;

			// Every bound page is inflated through this context, so construction fails when
			// neither the given nor the current MvvmCross context exists.
			if (_bindingContext == null)
				throw new MvxException(
					"MvxBindableListView can only be used within a Context which supports IMvxBindingActivity");

			SimpleViewLayoutId = Android.Resource.Layout.SimpleListItem1;
			// With this default, any data change makes the pager recreate all of its pages instead
			// of keeping them.
			ReloadAllOnDataSetChange = true;
		}

		protected Context Context => _context;
		protected IMvxAndroidBindingContext BindingContext => _bindingContext;
		public int SimpleViewLayoutId { get; set; }

		[MvxSetToNullAfterBinding]
		public IEnumerable ItemsSource
		{
			get => _itemsSource;
			set => SetItemsSource(value);
		}

		public int ItemTemplateId
		{
			get => _itemTemplateId;
			set
			{
				// An equal id is ignored. A new id only refreshes the pages once a source is set.
				if (_itemTemplateId == value)
					return;

				_itemTemplateId = value;

				if (_itemsSource != null)
				{
					NotifyDataSetChanged();
				}
			}
		}

		public override int Count => _itemsSource.Count();

		protected virtual void SetItemsSource(IEnumerable value)
		{
			// Reassigning the same instance neither resubscribes nor refreshes.
			if (ReferenceEquals(_itemsSource, value))
				return;

			// The old subscription is disposed first, so changes to the previous collection stop
			// refreshing this adapter.
			if (_subscription != null)
			{
				_subscription.Dispose();
				_subscription = null;
			}

			_itemsSource = value;

			if (_itemsSource != null && !(_itemsSource is IList))
				MvxBindingTrace.Trace(MvxTraceLevel.Warning,
					"Binding to IEnumerable rather than IList - this can be inefficient, especially for large lists");

			// A weak subscription, so the collection does not keep the adapter alive. Sources
			// without change events only refresh when ItemsSource is reassigned.
			if (_itemsSource is INotifyCollectionChanged newObs)
				_subscription = newObs.WeakSubscribe(OnItemsSourceCollectionChanged);

			NotifyDataSetChanged();
		}

		private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) =>
			NotifyDataSetChanged(e);

		/// <summary>
		/// The change details are ignored: any add, remove or reset triggers a full refresh.
		/// </summary>
		public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
		{
			base.NotifyDataSetChanged();
		}

		public int GetPosition(object item)
		{
			return _itemsSource.GetPosition(item);
		}

		public object GetRawItem(int position)
		{
			return _itemsSource.ElementAt(position);
		}

		/// <summary>
		/// With no source, this traces an error and returns null instead of reading an item.
		/// </summary>
		private View GetView(int position, View convertView, ViewGroup parent, int templateId)
		{
			if (_itemsSource == null)
			{
				MvxBindingTrace.Trace(MvxTraceLevel.Error, "GetView called when ItemsSource is null");
				return null;
			}

			var source = GetRawItem(position);
			return GetBindableView(convertView, source, parent, templateId);
		}

		protected virtual View GetSimpleView(View convertView, object source)
		{
			if (convertView == null)
			{
				convertView = CreateSimpleView(source);
			}
			else
			{
				BindSimpleView(convertView, source);
			}

			return convertView;
		}

		protected virtual void BindSimpleView(View convertView, object source)
		{
			if (convertView is TextView text)
				text.Text = (source ?? "").ToString();
		}

		protected virtual View CreateSimpleView(object source)
		{
			var view = _bindingContext.LayoutInflaterHolder.LayoutInflater.Inflate(SimpleViewLayoutId, null);
			BindSimpleView(view, source);
			return view;
		}

		protected virtual View GetBindableView(View convertView, object source, ViewGroup parent)
		{
			return GetBindableView(convertView, source, parent, ItemTemplateId);
		}

		protected virtual View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
		{
			// Id 0 means no item template. The page is then a TextView showing the item's
			// ToString, or empty text for a null item.
			if (templateId == 0)
				return GetSimpleView(convertView, source);

			// A passed-in view is reused only if it is an MvxListItemView built for this same
			// template. Reuse then just swaps its DataContext.
			var bindableView = convertView as IMvxListItemView;

			// if the template is wrong then clear it
			if (bindableView != null && bindableView.TemplateId != templateId)
				bindableView = null;

			if (bindableView == null)
			{
				bindableView = CreateBindableView(source, parent, templateId);
			}
			else
			{
				BindBindableView(source, bindableView);
			}

			return bindableView.Content;
		}

		protected virtual void BindBindableView(object source, IMvxListItemView viewToUse)
		{
			viewToUse.DataContext = source;
		}

		protected virtual MvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
		{
			return new MvxListItemView(_context, _bindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
		}

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			// Pages are always built fresh (no convertView). A template id of zero or below falls
			// back to the simple text view.
			var view = GetView(position, null, container, ItemTemplateId > 0 ? ItemTemplateId : 0);
			ItemViews[position] = view;
			container.AddView(view);

			// Raised after the page is in the container and in ItemViews, so handlers can look it
			// up by position.
			OnPageViewCreated?.Invoke(this, new OnPageViewCreatedEventArgs { Position = position });

			return view;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
		{
			var view = (View)obj;
			container.RemoveView(view);

			if (ItemViews.ContainsKey(position))
				ItemViews.Remove(position);

			// The page's Java peer is disposed once removed, so the view object must not be used
			// after DestroyItem.
			obj.Dispose();
		}

		public override bool IsViewFromObject(View p0, Java.Lang.Object p1)
		{
			// InstantiateItem returns the page view itself as the key object, so a reference
			// comparison pairs them.
			return p0 == p1;
		}

		public override int GetItemPosition(Java.Lang.Object obj)
		{
			// PositionNone tells the pager the page no longer exists, so it destroys it and
			// instantiates it again.
			return ReloadAllOnDataSetChange ? PositionNone : base.GetItemPosition(obj);
		}

		public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
		{
			// Items that are not IBaseViewModel get an empty title. A DisplayTitle of "Week"
			// becomes "WEEK".
			var location = GetRawItem(position) as IBaseViewModel;

			var title = "";
			if (location != null)
			{
				title = location.DisplayTitle.ToUpper();
			}

			return new Java.Lang.String(title);
		}

		public class OnPageViewCreatedEventArgs : EventArgs
		{
			public int Position {get;set;}
		}
	}
}
