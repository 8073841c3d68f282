/*
 * Linear layout bound to an items source that draws an XStyle background with corner radii read
 * from XML, and turns taps on its child groups into ClickCommand calls with the matching item.
 * Corner radii and the XML style are read once in the attribute constructor; the Style setter can
 * later reapply a background with the same radii. Click handlers are attached each time the view
 * is attached to a window and removed on detach. Each child group is tagged with its index so
 * OnClick can map it back to ItemsSource.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.Droid.Views;
using System;
using System.Linq;
using Android.Views;
using MvvmCross.Binding.ExtensionMethods;
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.MvxLinearLayoutX")]
    public class MvxLinearLayoutX : MvxLinearLayout
    {
        private readonly float[] _roundedCorners;

        public MvxLinearLayoutX(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // In the layout designer no styled attributes are read, so _roundedCorners stays null.
            if (IsInEditMode)
            {
                return;
            }

            // The radii come from the LayoutX xCornerRadii attribute and are kept for every later
            // style application.
            string backroundStyle = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutX).GetString(Resource.Styleable.LayoutX_xCornerRadii);
            _roundedCorners = LayoutHelper.GetCornerRadii(backroundStyle, 2);
            ApplyStyle(Context.ObtainStyledAttributes(attrs, Resource.Styleable.XStyled));
        }

        /// <summary>
        /// This constructor reads no attributes, so _roundedCorners stays null and any style set
        /// later is applied without XML radii.
        /// </summary>
        public MvxLinearLayoutX(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) :
            base(context, attrs, adapter)
        {
        }

        public XStyle Style
        {
            set { ApplyStyle(value); }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Only children present at attach time are tagged and subscribed.
            SubscribeAllChilds();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            UnsubscribeAllChilds();
        }

        void OnClick(object sender, EventArgs eventArgs)
        {
            // The tag is the child index set when subscribing. For example, the third child group
            // carries tag 2 and runs ClickCommand with ItemsSource element 2, so child order has
            // to match item order.
            var position = Convert.ToInt32(((View)sender).Tag);
            ClickCommand?.Execute(ItemsSource.ElementAt(position));
        }

        /// <summary>
        /// Children that are not ViewGroups are skipped, so the children after them are still
        /// subscribed.
        /// </summary>
        private void SubscribeAllChilds()
        {
            try
            {
                for (var i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i) as ViewGroup;
                    if (child != null)
                    {
                        child.Tag = i;
                        child.Click += OnClick;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike subscribing, this has no catch; children that are not ViewGroups are skipped.
        /// </summary>
        private void UnsubscribeAllChilds()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i) as ViewGroup;
                if (child != null)
                {
                    child.Click -= OnClick;
                }
            }
        }

        public ICommand ClickCommand { get; set; }

        private void ApplyStyle(XStyle style)
        {
            if (style != null)
            {
                this.ApplyBackgroundFromStyles(style, _roundedCorners, false);
            }
        }

        private void ApplyStyle(Android.Content.Res.TypedArray styledAttrs)
        {
            // Index 0 of the XStyled attribute array holds the style name; when no name is set
            // nothing is applied.
            string xStyle = styledAttrs.GetString(0);
            if (xStyle != null)
            {
                // The name is resolved through AppRes.Styles; a null result is ignored by the
                // other overload.
                var style = AppRes.Styles.GetStyle(xStyle);
                ApplyStyle(style);
            }
        }
    }
}
