/*
 * Yields the direct children of a view group that are of the requested view type, lazily and in
 * child order, without descending into nested groups.
 */
using System.Collections.Generic;
using Android.Views;

namespace CYRINO.Health.Droid.Infrastructure.Extensions
{
    public static class ViewGroupExtension
    {
        public static IEnumerable<TView> GetViews<TView>(this ViewGroup viewGroup) where TView : View
        {
            for (int childNumber = 0; childNumber < viewGroup.ChildCount; childNumber++)
                if (viewGroup.GetChildAt(childNumber) is TView childView)
                    yield return childView;
        }
    }
}
