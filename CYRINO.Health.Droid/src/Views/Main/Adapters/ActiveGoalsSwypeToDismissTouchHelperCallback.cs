/*
 * Swipe-to-dismiss behavior for the goal list. Drag-to-reorder is refused and left is the only
 * swipe direction. Selection, drawing and clearing are applied to the holder's foreground layer,
 * and only when the bound item is an ISwipeToRemoveItem, so the background shows through as the
 * row slides. When a swipe completes, the item removes itself after a short delay. GetSwipeDirs
 * turns swiping off for items that disallow dismissal.
 */
using System.Threading.Tasks;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class ActiveGoalsSwypeToDismissTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        private const int DissapiarTimeDelayMs = 400;

        /// <summary>
        /// Zero drag directions disables drag-and-drop, and ItemTouchHelper.Left is the only swipe
        /// direction granted.
        /// </summary>
        public ActiveGoalsSwypeToDismissTouchHelperCallback() : base(0, ItemTouchHelper.Left)
        {
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        /// <summary>
        /// Base behavior is not called, so only the foreground of a removable goal row gets the
        /// selection effect, and other holders get none.
        /// </summary>
        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            if (viewHolder is ActiveGoalViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem)
                    DefaultUIUtil.OnSelected(castedViewHolder.ForegroundView);
            }
        }

        public override void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder is ActiveGoalViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem)
                    DefaultUIUtil.OnDrawOver(c, recyclerView, castedViewHolder.ForegroundView, dX, dY, actionState, isCurrentlyActive);
            }
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (viewHolder is ActiveGoalViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem)
                    DefaultUIUtil.ClearView(castedViewHolder.ForegroundView);
            }
        }

        /// <summary>
        /// Base drawing is never called here. Holders of other types, or rows whose item is not
        /// removable, get no translation drawn, while for matching rows only the foreground moves
        /// by dX.
        /// </summary>
        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (viewHolder is ActiveGoalViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem)
                    DefaultUIUtil.OnDraw(c, recyclerView, castedViewHolder.ForegroundView, dX, dY, actionState, isCurrentlyActive);
            }
        }

        /// <summary>
        /// Because the method is async void, it returns to ItemTouchHelper at once. The 400 ms wait
        /// lets the swipe-out finish on screen before RemoveSelf runs. This check accepts any
        /// MvxRecyclerViewHolder, not only ActiveGoalViewHolder.
        /// </summary>
        public override async void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (viewHolder is MvxRecyclerViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem model)
                {
                    await Task.Delay(DissapiarTimeDelayMs);
                    model.RemoveSelf();
                }
            }
        }

        /// <summary>
        /// Returns 0 (no swipe) only for removable items whose IsDismissAllowed is false. Every
        /// other holder gets the direction set passed to the constructor.
        /// </summary>
        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            if (viewHolder is MvxRecyclerViewHolder castedViewHolder)
            {
                if (castedViewHolder.DataContext is ISwipeToRemoveItem model)
                {
                    if (model.IsDismissAllowed)
                        return base.GetSwipeDirs(recyclerView, viewHolder);
                    return 0;
                }
            }

            return base.GetSwipeDirs(recyclerView, viewHolder);
        }
    }
}
