// Stands in for Android.Views.ViewPropertyAnimator: the values asked for are set on the view when the
// animation ends, on the next turn of the main loop.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Views
{
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();
        bool scheduled;

        internal ViewPropertyAnimator(View view) { this.view = view; }

        ViewPropertyAnimator Change(Action change)
        {
            changes.Add(change);
            if (!scheduled)
            {
                scheduled = true;
                Handler.Main.Post(Start);
            }
            return this;
        }

        public ViewPropertyAnimator Alpha(float value) => Change(() => view.Alpha = value);
        public ViewPropertyAnimator TranslationX(float value) => Change(() => view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Change(() => view.TranslationY = value);
        public ViewPropertyAnimator ScaleX(float value) => Change(() => view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Change(() => view.ScaleY = value);
        /// <summary>
        /// Duration, start delay and interpolator are ignored here; Android uses them to time the
        /// animation.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long delay) => this;
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;

        public void Start()
        {
            foreach (var change in changes.ToArray())
                change();
            changes.Clear();
        }

        public void Cancel() => changes.Clear();
    }
}
