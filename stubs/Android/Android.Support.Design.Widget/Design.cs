// Stands in for Android.Support.Design.Widget (TabLayout, BottomNavigationView, AppBarLayout, Snackbar,
// BottomSheetBehavior, BottomSheetDialog, BottomSheetDialogFragment, TextInputEditText): tabs follow the
// pager's pages, the bottom navigation keeps its menu and selection, and a snackbar writes to the log.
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
        readonly List<Tab> tabs = new List<Tab>();

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabMode { get; set; } = ModeFixed;
        public int TabCount => tabs.Count;
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public int SelectedTabPosition { get; private set; } = -1;

        // One tab per page of the pager, titled by the adapter; selecting a tab turns the pager and back.
        public void SetupWithViewPager(ViewPager viewPager)
        {
            tabs.Clear();
            var adapter = viewPager?.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
                tabs.Add(new Tab(this, i, adapter.GetPageTitle(i)));
            SelectedTabPosition = tabs.Count > 0 ? viewPager.CurrentItem : -1;
            if (viewPager != null)
            {
                viewPager.PageSelected += (s, e) => SelectedTabPosition = e.Position;
                Pager = viewPager;
            }
        }

        internal ViewPager Pager;

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal Tab(TabLayout parent, int position, string text) { this.parent = parent; Position = position; Text = text; }
            public int Position { get; }
            public string Text { get; set; }
            public View CustomView { get; private set; }
            public Tab SetCustomView(View view) { CustomView = view; return this; }
            public bool IsSelected => parent.SelectedTabPosition == Position;

            public void Select()
            {
                parent.SelectedTabPosition = Position;
                parent.Pager?.SetCurrentItem(Position, true);
            }
        }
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

        public void Show() => Visibility = ViewStates.Visible;
        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AppBarLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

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
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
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
        public Snackbar SetAction(string text, Action<View> clickHandler) => this;
        public void Show() => Log.Info("Snackbar", text);
        public void Dismiss() { }

        public class SnackbarLayout : LinearLayout
        {
            public SnackbarLayout(Context context) : base(context) { }
        }
    }

    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateDragging = 1, StateSettling = 2, StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        BottomSheetCallback callback;
        int state = StateCollapsed;

        public static BottomSheetBehavior From(View view) => new BottomSheetBehavior();
        public void SetBottomSheetCallback(BottomSheetCallback callback) => this.callback = callback;

        public int State
        {
            get => state;
            set
            {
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
