/*
 * Recycler view that adds a 1 dp gray divider decoration unless XML turns it off, publishes scroll
 * direction through a ScrollListenerX, and clears adapter bindings when it leaves the window for
 * good. Init runs from every constructor that receives attributes; it creates the listener and
 * decides on the divider. The attach and detach overrides then add and remove that same listener.
 * Temporary-detach flags let a detach that happens inside a temporary detach keep the bindings.
 * FindView sets a linear layout manager on a view found by id and adds a divider only if Init has
 * not.
 */
namespace CYRINO.Health.Droid.CustomUI.Controls
{
	using System;
	using Android.Content;
	using Android.Graphics.Drawables;
	using Android.Runtime;
	using Android.Support.V7.Widget;
	using Android.Util;
	using Android.Views;
	using CYRINO.Health.Core.Resources;
	using CYRINO.Health.Droid.Infrastructure.Extensions;
	using CYRINO.Health.Droid.Infrastructure.Helpers;
	using CYRINO.Health.Droid.Views.Adapters;
	using MvvmCross.Droid.Support.V7.RecyclerView;

	#region Global Types

	[Register("common.MvxRecyclerViewX")]
	public class MvxRecyclerViewX : MvxRecyclerView
	{
		/// <summary>
		/// True between OnStartTemporaryDetach and OnFinishTemporaryDetach; read by
		/// OnDetachedFromWindow.
		/// </summary>
		private bool _temporarilyDetached;

		/// <summary>
		/// True once Init has added the divider decoration.
		/// </summary>
		private bool _dividerAdded;

		#region Public Properties

		public bool NoDecorator { get; private set; }

		public ScrollListenerX ScrollListener { get; private set; }

		public override ViewGroup.LayoutParams LayoutParameters
		{
			get
			{
				return base.LayoutParameters;
			}

			set
			{
				base.LayoutParameters = value;
				// -2 is ViewGroup.LayoutParams.WRAP_CONTENT, so nested scrolling is turned off
				// when the list wraps its content height and on for any other height.
				NestedScrollingEnabled = LayoutParameters.Height != -2;
			}
		}

	    #endregion

	    #region Constructors

		/// <summary>
		/// The Java-handle constructor skips Init, so ScrollListener stays null on this path.
		/// </summary>
		protected MvxRecyclerViewX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public MvxRecyclerViewX(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		    Init(attrs);
		}

		public MvxRecyclerViewX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		    Init(attrs);
		}

		public MvxRecyclerViewX(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter)
			: base(context, attrs, defStyle, adapter)
		{
		    Init(attrs);
		}

	    #endregion

	    #region Private Methods

		private void Init(IAttributeSet attrs)
		{
			// One listener instance lives as long as the view, so handlers added to ScrollListener
			// survive detach and reattach.
			ScrollListener = new ScrollListenerX();

			var styledAttributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.RecyclerView);
			// Indices 11, 12 and 13 of the RecyclerView styleable give no-decorator,
			// separator-at-start and separator-at-end; each defaults to false.
			NoDecorator = styledAttributes.GetBoolean(11, false);
			var displaySeparatorAtStart = styledAttributes.GetBoolean(12, false);
			var displaySeparatorAtEnd = styledAttributes.GetBoolean(13, false);

			if (!NoDecorator)
			{
				AddItemDecoration(new DividerItemDecoration(new ColorDrawable(AppRes.ColorGuide.Gray10.ToAndroidColor()),
                    displaySeparatorAtStart, displaySeparatorAtEnd,
					(int)DimensionHelper.DpToPixels(Context, 1)));
				_dividerAdded = true;
			}

			// The typed array goes back to the pool once all three values are read.
			styledAttributes.Recycle();
		}

		#endregion

		#region Protected Overrides

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
			AddOnScrollListener(ScrollListener);
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			RemoveOnScrollListener(ScrollListener);
			// Bindings of an MvxRecyclerAdapterX are cleared only on a real detach; any other
			// adapter type is left alone.
			if (!_temporarilyDetached)
			{
				(Adapter as MvxRecyclerAdapterX)?.ClearAllBindings();
			}
		}

		#endregion

		#region Public Overrides

		public override void OnStartTemporaryDetach()
		{
			// The flag is set before the base call, so a detach triggered during the base call
			// already sees it.
			_temporarilyDetached = true;
			base.OnStartTemporaryDetach();
		}

		public override void OnFinishTemporaryDetach()
		{
			_temporarilyDetached = false;
			base.OnFinishTemporaryDetach();
		}

        #endregion

        #region Global Methods

		/// <summary>
		/// A divider is added here only when NoDecorator is not set and Init has not already
		/// added one.
		/// </summary>
		public static MvxRecyclerViewX FindView(View view, int id, Context context)
		{
			var mvxRecyclerViewX = view.FindViewById<MvxRecyclerViewX>(id);

			// The layout manager is replaced on every call, with the default vertical orientation.
			mvxRecyclerViewX.SetLayoutManager(new LinearLayoutManager(context));

			if (!mvxRecyclerViewX.NoDecorator && !mvxRecyclerViewX._dividerAdded)
			{
				mvxRecyclerViewX.AddItemDecoration(new DividerItemDecoration(new ColorDrawable(AppRes.ColorGuide.Gray10.ToAndroidColor()),
                    false, false,
					(int)DimensionHelper.DpToPixels(context, 1)));
			}

			return mvxRecyclerViewX;
		}

		#endregion
    }

	#endregion
}
