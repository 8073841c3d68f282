/*
 * A styled text-input field that reads its text color, a clear-on-back flag, a hide-keyboard flag
 * and an XStyle from XML. It then acts as its own focus listener, showing the soft keyboard on
 * focus and hiding it on blur when allowed. The remembered text color lets IsError switch to the
 * danger color and back. On Back, before the IME handles the key, the text can be cleared and a
 * minimize callback is posted; detaching from the window hides the keyboard.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
    [Register("common.TextInputEditTextX")]
    public class TextInputEditTextX : TextInputEditText, IStyled, View.IOnFocusChangeListener
    {
        protected TextInputEditTextX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// With no attributes, the color the base view already uses is kept so IsError can restore
        /// it later.
        /// </summary>
        public TextInputEditTextX(Context context) : base(context) { _textColor = new Color(CurrentTextColor); }

        public TextInputEditTextX(Context context, IAttributeSet attrs) : base(context, attrs) => Init(attrs);

        public TextInputEditTextX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Init(attrs);

        private void Init(IAttributeSet attrs)
        {
            if (IsInEditMode) return;
            // Two typed arrays are obtained, one for the framework text color and one for the
            // custom styleable, and both are recycled in the finally block.
            var primaryTextColor = Context.ObtainStyledAttributes(attrs, new int[] { Android.Resource.Attribute.TextColor });
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EditTextX);

            try
            {
                SetCursorVisible(true);
                // Falls back to the current text color when the XML sets none.
                _textColor = primaryTextColor.GetColor(0, CurrentTextColor);
                _shouldClear = a.GetBoolean(Resource.Styleable.EditTextX_shouldClear, false);
                // Defaults to true, so losing focus hides the keyboard unless the layout turns
                // this off.
                HideKeyboardOnTouchOutside = a.GetBoolean(Resource.Styleable.EditTextX_hideKeyboardOnTouchOutside, true);

                if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style))
                    ApplyStyle(style);

                // Registering itself as the listener routes focus changes to OnFocusChange below.
                OnFocusChangeListener = this;
            }
            finally
            {
                primaryTextColor.Recycle();
                a.Recycle();
            }
        }

        public bool HideKeyboardOnTouchOutside { get; set; }

        /// <summary>
        /// Posted 50 ms after a Back key reaches the field, whether the key is going down or up.
        /// </summary>
        public Action OnKeyboardMinimize { get; set; }

        private XStyle _style;
        public XStyle Style
        {
            get => _style;
            set
            {
                // A null style is stored and leaves the look as it is.
                if (!Equals(value, _style))
                    ApplyStyle(value);
                _style = value;
            }
        }

        private bool _isError;
        public bool IsError
        {
            get => _isError;
            set
            {
                // Only a real change recolors the text, so repeated false assignments never
                // overwrite a color set elsewhere; false restores the color captured at
                // construction.
                if (_isError != value)
                    SetTextColor(value ? AppRes.ColorGuide.BrandDanger.ToAndroidColor() : _textColor);
                _isError = value;
            }
        }

        private int _maxLength;
        public int MaxLength
        {
            get => _maxLength;
            set
            {
                // Equal values do nothing, so the filter list is only rebuilt on a change.
                if (_maxLength != value)
                {
                    var fArray = new InputFilterLengthFilter(value);
                    // Every existing length filter is dropped and the others are kept in order, so
                    // at most one length limit ends up in the list, placed last.
                    var filters = new List<IInputFilter>(GetFilters().Where(f => !(f is InputFilterLengthFilter)));
                    filters.Add(fArray);
                    var newFilters = filters;
                    SetFilters(newFilters.ToArray());
                }
                _maxLength = value;
            }
        }

        private void ApplyStyle(XStyle style)
        {
            // A null style returns before any helper runs; unlike the switch, this field also
            // applies hint color states.
            if (style == null) return;

            ViewBackgroundHelper.SetupBackground(this, style, null, false);
            XStyleHelper.SetupTextColorStates(this, style);
            XStyleHelper.SetupTextHintColorStates(this, style);
            XStyleHelper.SetupTextSize(this, style);
            XStyleHelper.SetupLineSpacing(this, style);
            XStyleHelper.SetupLetterSpacing(this, style);
            Typeface = TypefaceHelper.GetTypeface(style.Font);
        }

        private Color _textColor;
        private bool _shouldClear;

        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
        {
            // Clearing happens only on the key-up of Back, and only when the XML set shouldClear.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Up && _shouldClear)
                Text = string.Empty;
            // The delegate is copied to a local so the null check and the post use the same
            // instance.
            var onKeyboardMinimize = OnKeyboardMinimize;
            if (keyCode == Keycode.Back && onKeyboardMinimize != null)
                PostDelayed(onKeyboardMinimize, 50);
            // The base handler still runs, so the IME's own Back handling is unchanged.
            return base.OnKeyPreIme(keyCode, e);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // The view is already leaving the window, so the keyboard is hidden explicitly rather
            // than left open for a field that is gone.
            UIHelper.HideKeyboard(this);
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            var inputMethodManager = (InputMethodManager)v.Context.GetSystemService(Context.InputMethodService);

            if (hasFocus)
            {
                // Implicit asks the system to show the keyboard without forcing it.
                inputMethodManager.ShowSoftInput(v, ShowFlags.Implicit);
            }
            else if (HideKeyboardOnTouchOutside)
            {
                // Hiding uses the window token of the view losing focus; with
                // HideKeyboardOnTouchOutside false the keyboard is left as it is.
                inputMethodManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
            }
        }
    }
}
