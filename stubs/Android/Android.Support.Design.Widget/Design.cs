// Stands in for Android.Support.Design.Widget (TabLayout, BottomNavigationView, AppBarLayout, Snackbar,
// BottomSheetBehavior, BottomSheetDialog, BottomSheetDialogFragment, TextInputEditText): the tab layout keeps
// its mode, the bottom navigation its menu and selection, and a snackbar writes to the log.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class TabLayout : HorizontalScrollView
    {
        public const int ModeScrollable = 0, ModeFixed = 1;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabMode { get; set; } = ModeFixed;

        // Nothing reads the tabs: the pager's pages are what the app and the host use.
        public void SetupWithViewPager(ViewPager viewPager) { }
    }

    public class BottomNavigationView : FrameLayout
    {
        IOnNavigationItemSelectedListener listener;

        public BottomNavigationView(Context context) : base(context) { Menu = new Menu(context); }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Menu = new Menu(context);
            var menu = Attributes.Get(attrs, "menu") ?? attrs?.GetAttributeValue(null, "menu");
            if (menu != null)
                new MenuInflater(context).Inflate(Attributes.ResourceId(menu), Menu);
        }
        public BottomNavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected BottomNavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMenu Menu { get; }
        public int SelectedItemId { get; private set; }
        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => this.listener = listener;

        // A tap on the item with the given id.
        public bool SelectItem(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (item == null || listener?.OnNavigationItemSelected(item) == false)
                return false;
            SelectedItemId = itemId;
            item.SetChecked(true);
            return true;
        }

        public interface IOnNavigationItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Visibility changes at once; the real button animates showing and hiding.
        /// </summary>
        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Nothing here raises OffsetChanged; the real layout raises it as it scrolls.
        /// </summary>
        public event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        public class OffsetChangedEventArgs : EventArgs
        {
            public OffsetChangedEventArgs(AppBarLayout appBarLayout, int verticalOffset) { AppBarLayout = appBarLayout; VerticalOffset = verticalOffset; }
            public AppBarLayout AppBarLayout { get; }
            public int VerticalOffset { get; }
        }
    }

    public abstract class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthLong = 0;
    }

    public sealed class Snackbar : BaseTransientBottomBar
    {
        readonly string text;

        Snackbar(View view, string text)
        {
            var layout = new SnackbarLayout(view.Context);
            layout.AddView(new TextView(view.Context) { Id = Android.Runtime.Host.ResourceId("id", "snackbar_text"), Text = text });
            View = layout;
            this.text = text;
        }

        public View View { get; }
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text);
        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString());
        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId));
        /// <summary>
        /// The action is dropped: no button is added and the handler never runs.
        /// </summary>
        public Snackbar SetAction(string text, Action<View> clickHandler) => this;
        /// <summary>
        /// The text is only logged and the duration ignored; the real snackbar appears on screen.
        /// </summary>
        public void Show() => Log.Info("Snackbar", text);
        public void Dismiss() { }

        public class SnackbarLayout : LinearLayout
        {
            public SnackbarLayout(Context context) : base(context) { }
        }
    }

    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateCollapsed = 4, StateHidden = 5;
        BottomSheetCallback callback;
        int state = StateCollapsed;

        /// <summary>
        /// Each call makes a new behavior unrelated to the view; the real From returns the view's
        /// own behavior and throws if it has none.
        /// </summary>
        public static BottomSheetBehavior From(View view) => new BottomSheetBehavior();
        public void SetBottomSheetCallback(BottomSheetCallback callback) => this.callback = callback;

        public int State
        {
            get => state;
            set
            {
                // The new state and the callback take effect at once with a null sheet; the real
                // behavior animates through settling states, passes the sheet view and reports
                // slides.
                state = value;
                callback?.OnStateChanged(null, value);
            }
        }

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }

    public class BottomSheetDialog : AppCompatDialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
        public BottomSheetDialog(Context context, int theme) : base(context, theme) { }
    }

    public class BottomSheetDialogFragment : AppCompatDialogFragment
    {
        public BottomSheetDialogFragment() { }
        protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(Context, Theme);
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
