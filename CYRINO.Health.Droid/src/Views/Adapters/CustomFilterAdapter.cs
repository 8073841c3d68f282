/*
 * Shows filter lists that mix header rows and item rows. GetItemViewType gives
 * FilterHeaderViewModel entries type 1 and every other entry type 0, and InflateViewForHolder
 * inflates the matching bound layout for each type. For an item row, it also copies a Style onto
 * the row's filter text view.
 */
using Android.Content;
using Android.Views;
using CYRINO.Health.Core.ViewModels.Filters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;

namespace CYRINO.Health.Droid.Views.Adapters
{
    public class CustomFilterAdapter : MvxRecyclerAdapter
    {
		private const int HeaderViewType = 1;
		private const int ItemViewType = 0;

		public CustomFilterAdapter() { }

		public CustomFilterAdapter(IMvxAndroidBindingContext context) : base(context) { }

		public override int GetItemViewType(int position)
		{
			var item = GetItem(position);

			if (item is FilterHeaderViewModel)
			{
				return HeaderViewType;
			}

			return ItemViewType;
		}

		protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
		{
			View itemBindingView = null;

			if (viewType == HeaderViewType)
			{
				itemBindingView = bindingContext.BindingInflate(Resource.Layout.item_header_filter, parent, false);
			}
			else if (viewType == ItemViewType)
			{
				itemBindingView = bindingContext.BindingInflate(Resource.Layout.item_filter, parent, false);

                var localFilterText = itemBindingView.FindViewById<TextViewX>(Resource.Id.filter_text);

                // Each new item row takes the Style of the first FilterItemViewModel in the list,
                // not of the row it will show. If the list holds none, the style stays as
                // inflated.
                for (var i = 0; i < ItemCount; i++)
				{
					var item = GetItem(i) as FilterItemViewModel;

					if (item == null) continue;

					localFilterText.Style = item.Style;

					break;
				}
			}

			// A view type other than 0 or 1 leaves this null.
			return itemBindingView;
		}
	}
}
