/*
 * Search edit text whose Active property lets a binding dismiss input. Setting it to false hides
 * the soft keyboard for this view's window and clears focus. Setting it to true does nothing, and
 * reading it always returns false.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Content;
using System;
using CYRINO.Health.Droid.CustomUI.Controls.EditText;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.SearchEditTextX")]
    public class SearchEditTextX : EditTextX
    {
        protected SearchEditTextX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SearchEditTextX(Context context) : base(context)
        {

        }

        public SearchEditTextX(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public SearchEditTextX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {

        }

        public bool Active
        {
            get
            {
                return false;
            }

            set
            {
                if (!value)
                {                    
                    ((InputMethodManager)Context.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(this.WindowToken, HideSoftInputFlags.None);
                    this.ClearFocus();
                }
            }
        }

    }
}
