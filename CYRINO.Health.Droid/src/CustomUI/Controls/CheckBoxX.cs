/*
 * An AppCompatCheckBox registered under its own Java name, whose constructors only pass their
 * arguments on, so layouts can use it by that name.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Android.Support.V7.Widget;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.CheckBoxX")]
    public class CheckBoxX : AppCompatCheckBox
    {
        public CheckBoxX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CheckBoxX(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckBoxX(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBoxX(Context context) : base(context)
        {
        }
    }
}
