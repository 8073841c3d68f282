/*
 * Small view utilities. One method creates alert dialog builders with a default theme. Another
 * sizes a ListView to the sum of all its row heights plus dividers. The rest hide the soft
 * keyboard, starting from a fragment, from a context and view pair, or from a view alone. The
 * fragment overload finds the focused view and then hands off to the context overload.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;
using ListView = Android.Widget.ListView;
using InputMethodManager = Android.Views.InputMethods.InputMethodManager;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class UIHelper
    {
        public static AlertDialog.Builder GetAlertBuilder(Context context) => GetAlertBuilder(context, null);

        /// <summary>
        /// A null context returns null instead of a builder, so callers must check the result. A
        /// null theme falls back to the app's common alert dialog style.
        /// </summary>
        public static AlertDialog.Builder GetAlertBuilder(Context context, int? theme)
        {
            if (context == null)
            {
                return null;
            }

            return new AlertDialog.Builder(context, theme ?? Resource.Style.AppTheme_Common_AlertDialog);
        } 
        
        public static void ExpandListViewToFullHeight(ListView listview)
        {
            var listAdapter = listview.Adapter;
            if (listAdapter == null)
            {
                return;
            }

            var totalHeight = listview.PaddingTop + listview.PaddingBottom;
            // A width of 0, as before layout, becomes spec 0, which is the unspecified mode, so
            // rows measure at their natural width. Otherwise rows may be at most as wide as the
            // list.
            var desiredWidth = listview.Width == 0 ? 0 : View.MeasureSpec.MakeMeasureSpec(listview.Width, MeasureSpecMode.AtMost);

            for (var i = 0; i < listAdapter.Count; i++)
            {
                // Every row is inflated and measured, so the cost grows with the adapter count.
                // Passing null as the convert view always produces a fresh view.
                var item = listAdapter.GetView(i, null, listview);
                if (item is ViewGroup)
                {
                    // Group rows get wrap-content layout params so that Measure has params to work
                    // from.
                    item.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                }

                // A height spec of 0 is the unspecified mode, so each row reports its full height.
                item.Measure(desiredWidth, 0);
                totalHeight += item.MeasuredHeight;
            }

            // Dividers sit only between rows. For example, 3 rows with 2px dividers add 2 × 2 =
            // 4px.
            totalHeight += listview.DividerHeight * (listAdapter.Count - 1);

            // If the height is unchanged, the method returns early and skips a needless layout
            // request.
            if (listview.LayoutParameters.Height == totalHeight)
            {
                return;
            }
            
            var layoutParams = listview.LayoutParameters;
            layoutParams.Height = totalHeight;
            listview.LayoutParameters = layoutParams;
            listview.RequestLayout();
        }

        public static void HideKeyboard(Fragment fragment)
        {
            if (fragment == null || fragment.Activity == null)
            {
                return;
            }

            var view = fragment.Activity.CurrentFocus;
            if (view == null)
            {
                return;
            }

            HideKeyboard(fragment.Context, view);
        }

        public static void HideKeyboard(Context context, View view)
        {
            var inputMethodManager = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
            // NotAlways hides the keyboard unless it was forced open. The View overload passes
            // None instead.
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
        }

        public static void HideKeyboard(this View view)
        {
            if (view == null)
            {
                return;
            }
            
            // Uses the application context, so this overload needs only the view's window token
            // and no activity.
            var context = Android.App.Application.Context;
            var inputMethodManager = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }
}
