/*
 * Recycler adapter for notification rows. It inflates each row through the MvvmCross binding
 * context and then styles the title, body, timestamp and row background. The styles come from the
 * adapter's first item, not from the item the row will show, so every row gets item 0's styles.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using CYRINO.Health.Core.Modules.Login.ViewModels.NotificationCenter;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding.Droid.BindingContext;
using Android.Runtime;
using CYRINO.Health.Droid.CustomUI.Controls;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Droid.Views.NotificationCenter
{
    class MessageAdapter : MvxRecyclerAdapter
    {
        public MessageAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            // attachToRoot is false because RecyclerView attaches the holder view to the parent
            // itself.
            var view = bindingContext.BindingInflate(Resource.Layout.notification_list_item, parent, false);

            var titleView = view.FindViewById<TextViewX>(Resource.Id.notif_message_title_text);

            TryApplyImmutableStyles(view);

            return view;
        }

        private void TryApplyImmutableStyles(View view)
        {
            try
            {
                // Item 0 is read for every row, whatever position is being created.
                var messageItems = GetItem(0) as NotificationMessageViewModel;

                var titleText = view.FindViewById<TextViewX>(Resource.Id.notif_message_title_text);
                var messageText = view.FindViewById<TextViewX>(Resource.Id.notif_message_body_text);
                var timestampText = view.FindViewById<TextViewX>(Resource.Id.notif_message_timestamp_text);
                var linearLayout = view.FindViewById<LinearLayoutX>(Resource.Id.notification_message_list_item);

                // Each of the four controls takes a matching style property from that first item.
                titleText.Style = messageItems.TitleStyle;
                messageText.Style = messageItems.MessageStyle;
                timestampText.Style = messageItems.TimeStampStyle;
                linearLayout.Style = messageItems.MessageBackgroundStyle;
            }
            catch (IndexOutOfRangeException ex)
            {
                // Only IndexOutOfRangeException is caught. The warning is logged and the row is
                // returned without styles, while other exceptions reach the caller.
                Logger.Warn($"No items found when try to InflateViewForHolder: {ex.InnerException} ");
            }

        }
    }
}
