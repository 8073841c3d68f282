// Stands in for Android.App.AlertDialog: a dialog whose title, message, list items and buttons are views
// (buttons have the ids Android.Resource.Id.Button1..3); clicking a button or item calls its handler and
// dismisses the dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        string message;
        View view;
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;
        readonly SortedDictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons =
            new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>(Comparer<int>.Create((a, b) => b.CompareTo(a)));

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetMessage(string message) => this.message = message;
        public void SetView(View view) => this.view = view;
        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);

        static int ButtonId(int which) => which == (int)DialogButtonType.Positive ? Android.Resource.Id.Button1
            : which == (int)DialogButtonType.Negative ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;

        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            // Android builds the dialog from its own alert layout, with the title in a title area
            // and the buttons in a button bar. Here every part is a view stacked in one vertical
            // LinearLayout: title, message, items, custom view, then buttons.
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (Title != null)
                content.AddView(new TextView(Context) { Text = Title });
            if (message != null)
                content.AddView(new TextView(Context) { Text = message });
            for (var i = 0; items != null && i < items.Length; i++)
            {
                var which = i;
                var item = new TextView(Context) { Id = Android.Resource.Id.Text1, Text = items[i], Tag = i };
                item.Click += (s, e) => { itemsHandler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                content.AddView(item);
            }
            if (view != null)
                content.AddView(view);
            foreach (var button in buttons)
            {
                var which = button.Key;
                var handler = button.Value.handler;
                var buttonView = new Button(Context) { Id = ButtonId(which), Text = button.Value.text };
                buttonView.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(which)); Dismiss(); };
                content.AddView(buttonView);
            }
            SetContentView(content);
        }

        public override string ToString() =>
            string.Join(" | ", new[] { Title, message, items == null ? null : string.Join(", ", items.Select((t, i) => $"{i}: {t}")), buttons.Count == 0 ? null : string.Join(" ", buttons.Values.Select(b => $"[{b.text}]")) }.Where(s => s != null));

        public class Builder : AlertDialogBuilder<Builder, AlertDialog>
        {
            public Builder(Context context) : base(context) { }
            /// <summary>
            /// The theme id is dropped here, unlike Android, which builds the dialog with that
            /// theme.
            /// </summary>
            public Builder(Context context, int themeResId) : base(context) { }
            protected override AlertDialog NewDialog(Context context) => new AlertDialog(context);
        }
    }

// What both the framework and the support AlertDialog.Builder do; each names its own builder and dialog type.
public abstract class AlertDialogBuilder<TBuilder, TDialog> : Java.Lang.Object where TBuilder : AlertDialogBuilder<TBuilder, TDialog> where TDialog : AlertDialog
    {
        readonly Context context;
        string title, message;
        View view;
        bool cancelable = true;
        string[] items;
        EventHandler<DialogClickEventArgs> itemsHandler;
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;
        readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialogBuilder(Context context) { this.context = context; }
        protected abstract TDialog NewDialog(Context context);
        TBuilder This => (TBuilder)this;

        public Context Context => context;
        public TBuilder SetTitle(string title) { this.title = title; return This; }
        public TBuilder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
        public TBuilder SetMessage(string message) { this.message = message; return This; }
        public TBuilder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
        public TBuilder SetView(View view) { this.view = view; return This; }
        /// <summary>
        /// The layout is inflated at once, with no parent. Android keeps the id and inflates it
        /// when the dialog is created.
        /// </summary>
        public TBuilder SetView(int layoutResId) => SetView(LayoutInflater.From(context).Inflate(layoutResId, null));
        public TBuilder SetCancelable(bool cancelable) { this.cancelable = cancelable; return This; }
        /// <summary>
        /// The icon is ignored here, while Android shows it beside the title.
        /// </summary>
        public TBuilder SetIcon(int iconId) => This;
        public TBuilder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { this.items = items; itemsHandler = handler; return This; }
        public TBuilder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; return This; }
        public TBuilder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { cancelListener = listener; return This; }
        public TBuilder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);
        public TBuilder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(textId), handler);
        public TBuilder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
        public TBuilder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(textId), handler);
        public TBuilder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);
        public TBuilder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(context.GetString(textId), handler);

        TBuilder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons.Add(((int)which, text, handler));
            return This;
        }

        public TDialog Create()
        {
            var dialog = NewDialog(context);
            dialog.SetMessage(message);
            dialog.SetView(view);
            dialog.SetItems(items, itemsHandler);
            dialog.SetTitle(title);
            dialog.SetCancelable(cancelable);
            dialog.SetOnDismissListener(dismissListener);
            dialog.SetOnCancelListener(cancelListener);
            foreach (var (which, text, handler) in buttons)
                dialog.SetButton(which, text, handler);
            return dialog;
        }

        public TDialog Show()
        {
            var dialog = Create();
            dialog.Show();
            return dialog;
        }
    }
}
