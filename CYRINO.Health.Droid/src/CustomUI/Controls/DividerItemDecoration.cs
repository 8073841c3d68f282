/*
 * Reserves room for the divider in each item's offsets, then paints the drawable into exactly that
 * room, so both overrides must agree on which item gets which divider. Both use HasDividerBelow
 * for the gap under an item, and position 0 with the first-divider flag for the gap above it.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    /// <summary>
    /// Draws the divider below every list item but the last, and optionally above the first and
    /// below the last one too.
    /// </summary>
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Drawable _divider;
        private readonly bool _showFirstDivider;
        private readonly bool _showLastDivider;
        /// <summary>
        /// Used both as the reserved gap and as the drawn height, in pixels.
        /// </summary>
        private readonly int _dividerHeight;

        public DividerItemDecoration(Drawable divider, bool showFirstDivider, bool showLastDivider, int dividerHeight)
        {
            _divider = divider;
            _showFirstDivider = showFirstDivider;
            _showLastDivider = showLastDivider;
            _dividerHeight = dividerHeight;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            // Views leaving the adapter have no position, so they get no offsets here and no
            // divider in OnDraw.
            if (position == RecyclerView.NoPosition)
                return;

            if (position == 0 && _showFirstDivider)
                outRect.Top = _dividerHeight;
            if (HasDividerBelow(position, parent))
                outRect.Bottom = _dividerHeight;
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;
            for (var i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);
                var position = parent.GetChildAdapterPosition(child);
                if (position == RecyclerView.NoPosition)
                    continue;

                // The first divider fills the gap reserved above item 0 and ends at its top edge.
                if (position == 0 && _showFirstDivider)
                    DrawDivider(c, left, child.Top - _dividerHeight, right);
                if (HasDividerBelow(position, parent))
                    DrawDivider(c, left, child.Bottom, right);
            }
        }

        private bool HasDividerBelow(int position, RecyclerView parent)
        {
            // With 3 items, positions 0 and 1 get a divider below them, and position 2 gets one
            // only if the last-divider flag is set. With no adapter the count is 0, so only that
            // flag decides.
            return position < (parent.GetAdapter()?.ItemCount ?? 0) - 1 || _showLastDivider;
        }

        private void DrawDivider(Canvas c, int left, int top, int right)
        {
            // The single drawable is moved to each new rectangle just before it is drawn.
            _divider.SetBounds(left, top, right, top + _dividerHeight);
            _divider.Draw(c);
        }
    }
}
