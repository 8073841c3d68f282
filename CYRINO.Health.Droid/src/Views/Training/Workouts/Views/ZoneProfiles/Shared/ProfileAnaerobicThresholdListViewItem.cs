/*
 * Row for the anaerobic threshold entry in the zone list. Its constructor fills the type column
 * with a fixed localized label and gives it a bold white style.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;


namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.ZoneProfiles.Shared
{
    public class ProfileAnaerobicThresholdListViewItem : MvxListItemView
    {
        /// <summary>
        /// Bold text of size 12 with a 15 line height, white in the normal, pressed and focused
        /// states, so the label keeps its colour on touch.
        /// </summary>
        private readonly XStyle _anaerobicThresholdLabelStyle = new XStyle()
        {
            Font = FontType.Bold,
            Size = 12.0F,
            LineHeight = 15.0F,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White
        };

        public ProfileAnaerobicThresholdListViewItem(Context context, IMvxLayoutInflaterHolder layoutInflater, object dataContext, ViewGroup parent, int templateId) : base(context, layoutInflater, dataContext, parent, templateId)
        {
            var tvType = Content.FindViewById<TextViewX>(Resource.Id.tvType);

            // Set once in the constructor, so a recycled row keeps this text.
            tvType.Text = AppRes.Strings.AnaerobicThreshold;
            tvType.Style = _anaerobicThresholdLabelStyle;
        }
    }
}
