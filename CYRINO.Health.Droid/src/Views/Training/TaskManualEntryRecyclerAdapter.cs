/*
 * Adds an entry animation on top of the base row binding. After the base binds a row, only average
 * speed and average pace entries have their header and caption reset and animated in, one after
 * the other. When a row is detached, animations on its direct children are cleared.
 */
using System;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using Math = Java.Lang.Math;

namespace CYRINO.Health.Droid.Views.Training
{
    /// <summary>
    /// Recycler adapter that slides in and fades in the header and caption of average speed and
    /// average pace entries each time they are bound.
    /// </summary>
    public class TaskManualEntryRecyclerAdapter : MvxRecyclerAdapterX
    {
        /// <summary>
        /// A single interpolator instance is shared by every animation this adapter starts.
        /// </summary>
        private readonly Android.Views.Animations.AccelerateDecelerateInterpolator _interpolator =
            new Android.Views.Animations.AccelerateDecelerateInterpolator();

        public TaskManualEntryRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var model = GetItem(position) as TaskRunManualEntryListItemViewModel;

            // Items that are not TaskRunManualEntryListItemViewModel give a null model, so those
            // rows are left unanimated.
            if (model?.Type == TaskRunManualEntryType.AverageSpeed || model?.Type == TaskRunManualEntryType.AveragePace)
            {
                SetAnimation(holder.ItemView);
            }
        }

        private void SetAnimation(Android.Views.View holder)
        {
            // Each of the two animations takes a third of the shared delay constant. With 900 ms,
            // each takes 300 ms: the header runs from 0 to 300 ms, and the caption from 300 to 600
            // ms.
            int animationTime = Constants.DelayToPlayAddingCalculatedItemsAnimationMs / 3;

            var animatedHeader = (Android.Views.View) holder.FindViewById<TextView>(Resource.Id.TaskRunManuallyItemHeader);
            var animatedCaption = holder.FindViewById<TextView>(Resource.Id.TaskRunManuallyItemCaption);

            // The start values are applied on every bind, so a re-bound row replays the animation
            // from 50 px to the left and fully transparent.
            animatedHeader.TranslationX = -50;
            animatedHeader.Alpha = 0.0f;
            animatedCaption.TranslationX = -50;
            animatedCaption.Alpha = 0.0f;

            ViewCompat.Animate(animatedHeader)
                .TranslationX(0)
                .Alpha(1.0f)
                .SetInterpolator(_interpolator)
                .SetDuration(animationTime)
                .Start();

            // The start delay equals the header's duration, so the caption begins only when the
            // header has finished.
            ViewCompat.Animate(animatedCaption)
                .TranslationX(0)
                .Alpha(1.0f)
                .SetInterpolator(_interpolator)
                .SetDuration(animationTime)
                .SetStartDelay(animationTime)
                .Start();
        }

        /// <summary>
        /// Only the row's direct children are visited. If the item view is not a ViewGroup, the
        /// count falls back to zero and nothing is cleared.
        /// </summary>
        public override void OnViewDetachedFromWindow(Java.Lang.Object holder)
        {
            base.OnViewDetachedFromWindow(holder);

            if (holder is RecyclerView.ViewHolder recyclerViewHolder)
            {
                var layout = recyclerViewHolder.ItemView as Android.Views.ViewGroup;

                for (int i = 0; i < (layout?.ChildCount ?? 0); i++)
                {
                    layout.GetChildAt(i).ClearAnimation();
                }
            }
        }
    }
}
