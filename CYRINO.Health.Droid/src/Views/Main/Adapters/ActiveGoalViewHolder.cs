/*
 * Row holder for goal items that finds a foreground and a background layer by id after inflation.
 * The swipe callback moves only the foreground, so the background stays in place beneath the row
 * as it slides. The IntPtr constructor lets the Android runtime recreate the managed wrapper from
 * an existing Java handle.
 */
using System;
using Android.Views;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Main.Adapters
{
    public class ActiveGoalViewHolder : MvxRecyclerViewHolder
    {
        public View ForegroundView { get; set; }

        public View BackgroundView { get; set; }

        public ActiveGoalViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            this.ForegroundView = itemView.FindViewById(Resource.Id.ll_foreground);
            this.BackgroundView = itemView.FindViewById(Resource.Id.ll_background);
        }

        public ActiveGoalViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) : base(handle, ownership)
        {
        }
    }
}
