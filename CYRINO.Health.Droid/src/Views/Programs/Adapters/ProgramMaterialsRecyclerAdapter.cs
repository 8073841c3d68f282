/*
 * Sets the outer margins of section headers in a materials list. Header rows get a 16dp bottom
 * margin and an 8dp top margin, except that a header at the first position gets no top margin, so
 * the list starts flush. Other rows are left to the base binding unchanged.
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
    public class ProgramMaterialsRecyclerAdapter : MvxRecyclerAdapterX
    {
        private readonly int _topMargin;
        private readonly int _bottomMargin;

        public ProgramMaterialsRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            // Converted from dp to pixels once per adapter instance, then reused on every bind.
            _topMargin = (int)DimensionHelper.DpToPixels(8);
            _bottomMargin = (int)DimensionHelper.DpToPixels(16);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            if (item is ProgramMaterialsListItemHeaderViewModel)
            {
                var layout = holder.ItemView.FindViewById<RelativeLayout>(Resource.Id.header_container);
                // Example: a header at position 0 gets top 0 and bottom 16dp, while one at
                // position 5 gets top 8dp and bottom 16dp.
                var topMargin = position == 0 ? 0 : _topMargin;
                // A header whose layout lacks header_container is skipped, and its margins stay as
                // they are.
                if (layout != null)
                    LayoutHelper.SetMargins(layout, 0, topMargin, 0, _bottomMargin);
            }

            base.OnBindViewHolder(holder, position);
        }
    }
}
