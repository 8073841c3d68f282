/*
 * Plain TextView registered under a Java name so layouts can reference it. It adds no behaviour.
 */
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;


namespace CYRINO.Health.Droid.Views.Programs.CustomUI
{
    [Register("lt.program.droid.customui.AutomationTextView")]
    public class AutomationTextView : TextView
    {
        /// <summary>
        /// Only the attribute-set constructors exist, so instances are made by inflating layout
        /// XML.
        /// </summary>
        public AutomationTextView(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {           
        }

        public AutomationTextView(Context context, IAttributeSet attrs, int defStyle) 
            : base(context, attrs, defStyle)
        {
        }
    }
}
