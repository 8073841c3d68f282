/*
 * Relative layout that draws an XStyle background, taken from its XML attributes or from the Style
 * property, and records where it was last touched. KeyboardEventArgs is a plain holder of a shown
 * flag and a height. Init runs only in the constructors that receive attributes and applies the
 * XML style with the XML corner radii. Later Style assignments apply without radii.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Helpers;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
	public class KeyboardEventArgs : EventArgs
	{
        public bool IsShown { get; set; }

        public int Height { get; set; }
	}

	[Register("common.RelativeLayoutX")]
	public class RelativeLayoutX : RelativeLayout, ILastTouchCoordinates, IStyled
	{
		XStyle _style;

		protected RelativeLayoutX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public RelativeLayoutX(Context context) : base(context)
		{
		}

		public RelativeLayoutX(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs);
		}

		public RelativeLayoutX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Init(attrs);
		}

		void Init(IAttributeSet attrs)
		{
			// Design-time previews skip the style lookup.
			if (IsInEditMode)
			{
				return;
			}

			var typedArr = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LayoutX);

			try
			{
				string backgroundStyle = typedArr.GetString(Resource.Styleable.LayoutX_xCornerRadii);
				XStyle xStyle;
				// A style is applied only when the XML declares one; corner radii alone change
				// nothing.
				if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out xStyle))
				{
					var xmlCorners = LayoutHelper.GetCornerRadii(backgroundStyle, 2);
					// This path does not store the style in _style, so the Style getter returns
					// null until the property is set.
					ApplyStyle(xStyle, xmlCorners);
				}
			}
			finally
			{
				// Recycled in finally so the array is returned even if the style lookup throws.
				typedArr.Recycle();
			}
		}

		void ApplyStyle(XStyle style, float[] xmlCorners = null)
		{
			if (style == null)
			{
				return;
			}

			// SetupBackground receives null corners when called from the Style setter.
			this.SetupBackground(style, xmlCorners, true);
		}

        public XStyle Style
        {
            get
            {
                return _style;
            }

            set
            {
                // A null value leaves the look as it is. The style is applied only when it differs
                // from the current one, but it is stored either way.
                if (!Equals(value, _style))
                {
                    ApplyStyle(value);
                }
                _style = value;
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Coordinates are relative to this layout and truncated to whole pixels; they change
            // only for events that reach this layout's own OnTouchEvent.
            LastTouchX = (int)e.GetX();
            LastTouchY = (int)e.GetY();

            return base.OnTouchEvent(e);
        }

        public int LastTouchX
        {
            get;
            private set;
        }

        public int LastTouchY
        {
            get;
            private set;
        }
	}
}
