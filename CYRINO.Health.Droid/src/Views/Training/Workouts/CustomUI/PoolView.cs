/*
 * Shows a list of PoolItem entries as a row of styled labels inside one TextView. Assigning Items
 * rebuilds the text right away. Each item's text is appended and covered by its own PoolItemSpan,
 * which draws it with that item's style. A density factor is worked out once in the constructor
 * and passed to every span, so they all scale their text size the same way.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Text.Style;
using Android.Text;

using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Extensions;

using Path = Android.Graphics.Path;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Droid.Views.Training.Workouts.CustomUI
{
    [Register("lt.workout.droid.customui.PoolView")]
    public class PoolView : TextView
    {
        private float _density;

        private List<PoolItem> _items;
        public List<PoolItem> Items
        {
            get { return _items; }
            set
            {
                // The setter is the only trigger for a redraw. Changing the list in place after
                // assigning it does not update the view.
                _items = value;
                UpdateView(_items);
            }
        }

        /// <summary>
        /// Only the constructor used for inflation from a layout is present. It casts Context to
        /// Activity, so the view must be created with an Activity context.
        /// </summary>
        public PoolView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var metrics = new DisplayMetrics();
            Display display = ((Activity)Context).WindowManager.DefaultDisplay;
            display.GetMetrics(metrics);
            // Scales against 320 dpi. For example, 480 dpi gives 1.5 and 160 dpi gives 0.5.
            _density = (int)metrics.DensityDpi / 320f;
        }

        private void UpdateView(List<PoolItem> items)
        {
            // A null list leaves the text already shown unchanged.
            if (items == null)
            {
                return;
            }

            SpannableStringBuilder builder = new SpannableStringBuilder();
            for (int i = 0; i < items.Count; ++i)
            {
                var item = items[i].Text;
                var style = items[i].Style;
                builder.Append(item);
                // The span covers exactly the text just appended, from the old length to the new
                // one. Items are joined with no separator, and the gap between them comes from the
                // span's spacing. With exclusive ends, text typed at either edge is not pulled
                // into the span. An empty item text gives a zero-length span.
                builder.SetSpan(new PoolItemSpan(style, _density), builder.Length() - item.Length, builder.Length(), SpanTypes.ExclusiveExclusive);
            }

            SetText(builder, BufferType.Spannable);
        }
    }
}
