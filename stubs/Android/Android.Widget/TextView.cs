// Stands in for Android.Widget.TextView, Button and EditText: views that keep their text (raising the text
// change events), hint, colour and size.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        Java.Lang.ICharSequence text = new Java.Lang.String("");
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var value = Attributes.Text(Context, attrs, "text");
            if (value != null)
                text = new Java.Lang.String(value);
            Hint = Attributes.Text(Context, attrs, "hint");
        }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public PaintFlags PaintFlags { get; set; }

        public virtual Java.Lang.ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text;
                var next = value ?? new Java.Lang.String("");
                var args = new TextChangedEventArgs(old, 0, old.ToString().Length, next.ToString().Length);
                BeforeTextChanged?.Invoke(this, args);
                foreach (var w in watchers.ToArray()) w.BeforeTextChanged(old, 0, args.BeforeCount, args.AfterCount);
                text = next;
                OnTextChanged(next, 0, args.BeforeCount, args.AfterCount);
                TextChanged?.Invoke(this, new TextChangedEventArgs(next, 0, args.BeforeCount, args.AfterCount));
                foreach (var w in watchers.ToArray()) w.OnTextChanged(next, 0, args.BeforeCount, args.AfterCount);
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(EditableText));
                foreach (var w in watchers.ToArray()) w.AfterTextChanged(EditableText);
            }
        }

        public string Text
        {
            get => text.ToString();
            set => TextFormatted = new Java.Lang.String(value ?? "");
        }

        /// <summary>
        /// Returns a new wrapper over Text on every call and is never null, whereas Android returns
        /// null when the buffer is not editable, as in a plain TextView.
        /// </summary>
        public IEditable EditableText => new Editable(this);
        /// <summary>
        /// The buffer type is ignored here; Android uses it to decide whether the stored text is
        /// spannable or editable.
        /// </summary>
        public virtual void SetText(string value, BufferType type) => Text = value;
        public virtual void SetText(Java.Lang.ICharSequence value, BufferType type) => TextFormatted = value;
        public void SetText(int resid) => Text = Context.GetString(resid);
        public int Length() => Text.Length;
        public void Append(string value) => Text += value;
        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);
        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextColor(Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors.DefaultColor;
        public void SetHintTextColor(Color color) { }
        public void SetHintTextColor(Android.Content.Res.ColorStateList colors) { }
        public float TextSize { get; set; } = 14;
        /// <summary>
        /// The unit is ignored and the size is stored as given; Android converts it to pixels by
        /// the unit, so TextSize there reads back in pixels.
        /// </summary>
        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public Typeface Typeface { get; set; }
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        public GravityFlags Gravity { get; set; }
        public ImeAction ImeOptions { get; set; }
        public float LetterSpacing { get; set; }
        IInputFilter[] filters = new IInputFilter[0];
        public IInputFilter[] GetFilters() => filters;
        public void SetFilters(IInputFilter[] value) => filters = value;
        public void SetCursorVisible(bool visible) { }
        public void SetHighlightColor(Color color) { }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        /// <summary>
        /// Always null here; Android's TextView returns an input connection when the text is
        /// editable, as in an EditText.
        /// </summary>
        public virtual IInputConnection OnCreateInputConnection(EditorInfo outAttrs) => null;
        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;
        public void SetLineSpacing(float add, float mult) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }

        public override string ToString() => Text;

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, TextView v, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView view;
            public Editable(TextView view) { this.view = view; }
            public int Length() => view.Text.Length;
            public void Clear() => view.Text = "";
            public IEditable Append(string text) { view.Append(text); return this; }
            /// <summary>
            /// Clear, Append and Insert all go through Text, so listeners see the whole text
            /// replaced from index 0, not only the edited range as with Android's Editable.
            /// </summary>
            public IEditable Insert(int where, string text) { view.Text = view.Text.Insert(where, text); return this; }
            public override string ToString() => view.Text;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        /// <summary>
        /// There is no range check here; Android throws IndexOutOfBoundsException for an index
        /// outside the text.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = SelectionEnd = index;
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SetSelectAllOnFocus(bool selectAllOnFocus) { }
    }
}
