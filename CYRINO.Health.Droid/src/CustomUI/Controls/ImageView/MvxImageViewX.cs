/*
 * MvvmCross MvxImageView subclass registered under a Java name so layouts can use it. It only
 * forwards its constructors.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.CustomUI.Controls.ImageView
{
    [Register("common.MvxImageViewX")]
    public class MvxImageViewX : MvxImageView
    {
        /// <summary>
        /// Layout inflation uses this two-argument form, which passes 0 as the third argument.
        /// </summary>
        public MvxImageViewX(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public MvxImageViewX(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public MvxImageViewX(Context context, IAttributeSet attrs, int defStyleRes) : base(context, attrs, defStyleRes) { }

        public MvxImageViewX(Context context) : base(context) { }

        public MvxImageViewX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
