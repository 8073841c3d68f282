/*
 * Declares a bottom-bar controller with start and stop hooks, a scroll tracker, a way to reset the
 * scroll view it watches, and visibility changes chosen from four behaviors, two of them animated;
 * Show is 0 and Hide is 1.
 */
using System;
using Android.Support.Design.Widget;
using Android.Views;

namespace CYRINO.Health.Droid.Infrastructure.Helpers.BottomBarHelper
{
    public enum BottomBarAppearingBehavior : byte
    {
        Show = 0,
        Hide = 1,
        ShowWithAnimation,
        HideWithAnimation
    }

    public interface IBottomBarChoreographer : IDisposable
    {
        void OnStart();

        void OnStop();
        
        void ResetScrollView(ViewGroup scrollView);
        
        void UpdateBottomBarVisibility();

        void ChangeVisibility(BottomBarAppearingBehavior behavior);
        
        ViewScrollTracker ScrollTracker { get; }
        
        View BottomBar { get; }
    }
}
