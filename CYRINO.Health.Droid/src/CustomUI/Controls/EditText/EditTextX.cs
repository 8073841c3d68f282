/*
 * Two text-input helpers. EditTextX is an app-compat edit text configured from XML attributes,
 * with underline and strike-through flags and an XStyle for background, colors, size, spacing and
 * typeface. It also swaps to an error color, keeps a replaceable max-length filter, and manages
 * the soft keyboard through its own focus listener, the Back key and detachment. MaskedTextWatcher
 * inserts a mask's literal characters while the user types at the end of the text. Its
 * BeforeTextChanged records the cursor and whether the edit deletes or lands mid-text, and
 * AfterTextChanged uses that to decide whether to insert.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Droid.CustomUI.Controls.EditText
{
	[Register("common.EditTextX")]
	public class EditTextX : Android.Support.V7.Widget.AppCompatEditText, IStyled, View.IOnFocusChangeListener
	{
		private Color _textColor;
		private bool _underlined;
		private bool _crossed;
		private XStyle _style;
		private bool _isError;
		private int _maxLength;
		private bool _shouldClear;
		private bool _shouldKeep;
		public Action OnKeyboardMinimize { get; set; }

		protected EditTextX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Only captures the current text color for IsError. Attributes, the focus listener and
		/// keyboard options are not set up here, so HideKeyboardOnTouchOutside stays false.
		/// </summary>
		public EditTextX(Context context) : base(context)
		{
			_textColor = new Color(CurrentTextColor);
		}

		public EditTextX(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(attrs);
		}

		public EditTextX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Init(attrs);
		}

		void Init(IAttributeSet attrs)
		{
			// Skipped in the layout editor, where the styled attributes are not read.
			if (IsInEditMode)
			{
				return;
			}

			TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TextViewX);
			// A one-entry attribute array, so the text color sits at index 0.
			TypedArray b = Context.ObtainStyledAttributes(attrs, new[] { Android.Resource.Attribute.TextColor });
			TypedArray c = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EditTextX);

			try
			{
				Underlined = a.GetBoolean(Resource.Styleable.TextViewX_underlined, false);
				Crossed = a.GetBoolean(Resource.Styleable.TextViewX_crossed, false);
				SetCursorVisible(true);
				_textColor = b.GetColor(0, CurrentTextColor);
				_shouldClear = c.GetBoolean(Resource.Styleable.EditTextX_shouldClear, false);
				DisableLineBreaks = c.GetBoolean(Resource.Styleable.EditTextX_disableLineBreaks, false);
				// Defaults to true when the attribute is absent.
				HideKeyboardOnTouchOutside = c.GetBoolean(Resource.Styleable.EditTextX_hideKeyboardOnTouchOutside, true);

				if (XStyleHelper.TryObtainXStyleFromXmlAttr(this.Context, attrs, out XStyle xStyle))
				{
					ApplyStyle(xStyle);
				}

				// The view listens to its own focus changes to show and hide the soft keyboard.
				OnFocusChangeListener = this;
			}
			finally
			{
				// Recycled in finally so the typed arrays are returned even if reading an
				// attribute throws.
				a.Recycle();
				b.Recycle();
				c.Recycle();
			}
		}		

		#region KeyPreIme

		public bool DisableLineBreaks { get; set; }
		public bool HideKeyboardOnTouchOutside { get; set; }

		public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
		{
			IInputConnection i = base.OnCreateInputConnection(outAttrs);
			if (DisableLineBreaks)
			{
				// Clears the NoEnterAction flag from the editor options the base class produced.
				outAttrs.ImeOptions &= ~ImeFlags.NoEnterAction;
			}
			return i;
		}

		#endregion

		public bool Underlined
		{
			get { return _underlined; }
			set
			{
				// PaintFlags is changed only on a real change, while the stored value is updated
				// either way.
				if (_underlined != value)
				{
					if (value)
					{
						PaintFlags |= PaintFlags.UnderlineText;
					}
					else
					{
						PaintFlags &= ~PaintFlags.UnderlineText;
					}
				}
				_underlined = value;
			}
		}

		public bool Crossed
		{
			get { return _crossed; }
			set
			{
				if (_crossed != value)
				{
					if (value)
					{
						PaintFlags |= PaintFlags.StrikeThruText;
					}
					else
					{
						PaintFlags &= ~PaintFlags.StrikeThruText;
					}
				}
				_crossed = value;
			}
		}

		public XStyle Style
		{
			get { return _style; }
			set
			{
				// A null style is stored, but ApplyStyle ignores it, leaving the previous look in
				// place.
				if (!Equals(value, _style))
				{
					ApplyStyle(value);
				}

				_style = value;
			}
		}

		public bool IsError
		{
			get { return _isError; }
			set
			{
				if (_isError != value)
				{
					// Leaving the error state restores the color captured at construction.
					SetTextColor(value ? AppRes.ColorGuide.BrandDanger.ToAndroidColor() : _textColor);
				}

				_isError = value;
			}
		}

		public int MaxLength
		{
			get { return _maxLength; }
			set
			{
				if (_maxLength != value)
				{
					var maxLengthFilter = new InputFilterLengthFilter(value);

					// Every existing length filter is dropped and all other filters are kept, so
					// repeated sets leave exactly one length filter. Because the field starts at
					// 0, a first set to 0 adds no filter.
					var newFilters = new List<IInputFilter>(GetFilters()
															.Where(f => !(f is InputFilterLengthFilter)));

					newFilters.Add(maxLengthFilter);

					var inputFilters = newFilters;

					SetFilters(inputFilters.ToArray());
				}

				_maxLength = value;
			}
		}

		private void ApplyStyle(XStyle style)
		{
			if (style == null)
			{
				return;
			}

			ViewBackgroundHelper.SetupBackground(this, style);
			XStyleHelper.SetupTextColorStates(this, style);
			XStyleHelper.SetupTextHintColorStates(this, style);
			XStyleHelper.SetupTextSize(this, style);

			XStyleHelper.SetupLineSpacing(this, style);
			XStyleHelper.SetupLetterSpacing(this, style);

			Typeface = TypefaceHelper.GetTypeface(style.Font);
		}

		public override bool OnKeyPreIme([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// The text is cleared only on the key-up of Back, and only when shouldClear was set in
			// XML.
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Up && _shouldClear)
			{
				Text = string.Empty;
			}
			
			var handler = OnKeyboardMinimize;

			// The minimise callback is posted 50 ms later for each Back event, both down and up,
			// and the key still goes to the base handler.
			if (keyCode == Keycode.Back && handler != null)
			{
				PostDelayed(handler, 50);
			}

			return base.OnKeyPreIme(keyCode, e);
		}

		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
			// Hides the soft keyboard when the view leaves the window.
			UIHelper.HideKeyboard(this);
		}

		public void OnFocusChange(View v, bool hasFocus)
		{
			var im = (InputMethodManager)v.Context.GetSystemService(Context.InputMethodService);
			// Gaining focus always asks for the keyboard implicitly; losing focus hides it only
			// when HideKeyboardOnTouchOutside is true.
			if (hasFocus)
			{
				im.ShowSoftInput(v, ShowFlags.Implicit);
			}
			else if(HideKeyboardOnTouchOutside)
			{
				im.HideSoftInputFromWindow(v.WindowToken, 0);
			}			
		}
	}


	public class MaskedTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
	{
		public const char DefaultPlaceholderChar = '#';

		public string Mask { get; }
		public char PlaceholderChar { get; }

		readonly bool _isInvalidMask;
		bool _isEditing;
		bool _isDeleting;
		int _cursorPosition;

		public MaskedTextWatcher(string mask, char placeholderChar = DefaultPlaceholderChar)
		{
			Mask = mask;
			PlaceholderChar = placeholderChar;
			// The mask is invalid when it is null or empty or lacks the placeholder character, and
			// the watcher then leaves all text untouched.
			_isInvalidMask = String.IsNullOrEmpty(Mask) || !mask.Contains(PlaceholderChar.ToString());
		}

		public void AfterTextChanged(IEditable editable)
		{
			// Skips the re-entry caused by its own Insert, as well as deletions and edits before
			// the end of the text.
			if (_isInvalidMask
				|| _isEditing
				|| _isDeleting)
			{
				return;
			}

			// This flag blocks the nested callback that Insert triggers.
			_isEditing = true;

			// Example with mask "##/##": typing a third character into "12" at position 2 finds
			// "/" at that mask position and inserts it before the new character, giving "12/3".
			// Once the text is as long as the mask, nothing is added.
			if (editable.Length() < Mask.Length)
			{
				var chars = GetMaskFromPosition(_cursorPosition);
				if (!string.IsNullOrEmpty(chars))
				{
					editable.Insert(_cursorPosition, chars);
				}
			}

			_isEditing = false;
		}

		string GetMaskFromPosition(int position, string chars = "")
		{
			// Recurses over literal characters until the next placeholder, so "##-/##" at position
			// 2 yields "-/"; a mask ending in literals stops at its end.
			if (position >= Mask.Length)
			{
				return chars;
			}

			var charMask = Mask[position];
			if (charMask.Equals(PlaceholderChar))
			{
				return chars;
			}

			chars += GetMaskFromPosition(++position, charMask.ToString());
			return chars;
		}

		public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
		{
			// A deletion removes more characters than it adds.
			_isDeleting = count > after;
			_cursorPosition = start;
			// True when the change starts before the end of the existing text, so mid-text edits
			// get no mask literals.
			_isEditing = s.Length() > _cursorPosition;
		}

		public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
		{
		}
	}
}
