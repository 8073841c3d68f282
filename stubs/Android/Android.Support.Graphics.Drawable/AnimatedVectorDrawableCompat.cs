// Stands in for Android.Support.Graphics.Drawable.AnimatedVectorDrawableCompat.
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Support.Graphics.Drawable
{
    public class AnimatedVectorDrawableCompat : Android.Graphics.Drawables.Drawable, IAnimatable
    {
        public static AnimatedVectorDrawableCompat Create(Context context, int resId) => new AnimatedVectorDrawableCompat { ResourceId = resId };

        public bool IsRunning { get; private set; }
        /// <summary>
        /// Only a flag changes; no frames are drawn.
        /// </summary>
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
        public void ClearAnimationCallbacks() { }
    }
}
