/*
 * Number picker whose selection divider color can be changed at run time. SetLineColor uses Java
 * reflection to replace NumberPicker's private mSelectionDivider drawable with a solid color
 * drawable. Any failure, such as the field not existing, is swallowed and the divider keeps its
 * current look.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using Java.Lang.Reflect;
using Java.Lang;
using Android.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
	[Register ("common.NumberPickerX")]
	public class NumberPickerX : NumberPicker
	{
		public NumberPickerX (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public NumberPickerX (Context context) : base (context)
		{
		}

		public NumberPickerX (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public NumberPickerX (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
		}

		public NumberPickerX (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public void SetLineColor(Color color)
		{
			try
			{
				var selectionDividerField = Class.FromType(typeof(NumberPicker)).GetDeclaredField("mSelectionDivider");
                // The field is private, so access has to be opened before Set can write it.
                selectionDividerField.Accessible = true;
                selectionDividerField.Set(this, new ColorDrawable(color));
			}
			catch
			{
			}
		}
	}
}
