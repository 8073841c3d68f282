/*
 * Sets the outer margins of section headers in the materials list used without tabs. Headers get a
 * 16dp bottom margin and an 8dp top margin. A header at position 1 gets no top margin instead,
 * while one at position 0 still gets 8dp. Non-header rows only go through the base binding.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials.Items;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class ProgramRecapNoTabsMaterialsRecyclerAdapter : MvxRecyclerAdapterX
    {
        private readonly int _topMargin;
        private readonly int _bottomMargin;

        public ProgramRecapNoTabsMaterialsRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            // Converted to pixels once, when the adapter is constructed.
            _topMargin = (int)DimensionHelper.DpToPixels(8);
            _bottomMargin = (int)DimensionHelper.DpToPixels(16);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            if (item is ProgramMaterialsListItemHeaderViewModel)
            {
                var layout = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.header_container);
                // Example: a header at position 1 gets top 0 and bottom 16dp, while headers at
                // positions 0 or 4 get top 8dp and bottom 16dp.
                var topMargin = position == 1 ? 0 : _topMargin;
                // A header row without header_container is left untouched.
                if (layout != null)
                    LayoutHelper.SetMargins(layout, 0, topMargin, 0, _bottomMargin);
            }

            base.OnBindViewHolder(holder, position);
        }
    }
}
