/*
 * Binds an XColor to a view's background. The color is converted with ToAndroidColor; a CardView
 * gets it through SetCardBackgroundColor and any other View through SetBackgroundColor. A value
 * that is not an XColor, including null, is only logged and the background is left as it was.
 */
using System;
using Android.Graphics;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Mobile.Util;
using MvvmCross.Binding.Droid.Target;

namespace CYRINO.Health.Droid.CustomUI.Bindings
{
    public class BackgroundColorBinding : MvxAndroidTargetBinding
    {
        public BackgroundColorBinding(object target)
            : base(target)
        {
        }

        public override Type TargetType => typeof(XColor);

        protected override void SetValueImpl(object target, object value)
        {

            if (value is XColor xColor)
            {
                var color = xColor.ToAndroidColor();
                // A target that is not a View matches neither case and is silently ignored.
                switch (target)
                {
                    // CardView is itself a View, so this case must stay above the View case or it
                    // would never be reached.
                    case CardView cardView:
                        cardView.SetCardBackgroundColor(color);
                        break;
                    case View view:
                        view.SetBackgroundColor(color);
                        break;
                }
            }
            else
            {
                Logger.Error("Unable to parse xColor");
            }
        }

    }
}
