/*
 * A styled text view that applies an XStyle, optional corner radii and ripple from XML, and can
 * draw underline and strike-through through paint flags. On every text change it looks for link
 * tags, strips them, and covers each link's text with a clickable span styled by a link style read
 * from XML. All link spans run ClickPartialCommand with a null parameter. Taps reach the spans
 * through LinkMovementMethod, and the pressed-link background serves as the highlight color.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Droid.CustomUI.Helpers;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Extensions;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using Java.Lang;
using System.Windows.Input;
using Android.Text.Method;

namespace CYRINO.Health.Droid.CustomUI.Controls.TextView
{
    [Register("common.TextViewX")]
    public class TextViewX : AppCompatTextView, IStyled
    {
        private PartialClickableSpan _clickableSpan;

        protected TextViewX(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public TextViewX(Context context) : base(context) { }

        /// <summary>
        /// Only the XML constructors read attributes; the context-only one keeps the default look
        /// and has no link style.
        /// </summary>
        public TextViewX(Context context, IAttributeSet attrs) : base(context, attrs) => Init(attrs);

        public TextViewX(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) => Init(attrs);

        private void Init(IAttributeSet attrs)
        {
            if (IsInEditMode) return;
            var textViewAttr = Context.ObtainStyledAttributes(attrs,
                                                            Resource.Styleable.TextViewX);
            // Link style name and underline flag are read by position from the TextViewX
            // styleable; links are underlined unless the XML says otherwise.
            void SetupLinkStyleFromXmlAttr()
            {
                var linkStyleName = textViewAttr.GetString(2);
                var isLinkUnderlined = textViewAttr.GetBoolean(3, true);

                // The style is looked up by name; a missing name leaves _linkStyle null, so link
                // spans fall back to their default look.
                _linkStyle = AppRes.Styles.GetStyle(linkStyleName);
                _isLinkUnderlined = isLinkUnderlined;
                // LinkMovementMethod shows a pressed link with the view's highlight color, so the
                // link style's pressed background is used, or transparent if there is none.
                var linkBackgroundPressed = _linkStyle?.Background_Pressed ?? AppRes.ColorGuide.Transparent;
                SetHighlightColor(linkBackgroundPressed.ToAndroidColor());
            }

            var layoutAttr = Context.ObtainStyledAttributes(attrs,
                                                            Resource.Styleable.LayoutX);

            try
            {
                Underlined = textViewAttr.GetBoolean(Resource.Styleable.TextViewX_underlined, false);
                Crossed = textViewAttr.GetBoolean(Resource.Styleable.TextViewX_crossed, false);

                SetupLinkStyleFromXmlAttr();

                if (XStyleHelper.TryObtainXStyleFromXmlAttr(Context, attrs, out XStyle style))
                {
                    // Corner radii come from a string attribute, parsed with 2 as the second
                    // argument; they are read only when an XStyle is present.
                    float[] corners = LayoutHelper.GetCornerRadii(layoutAttr.GetString(Resource.Styleable.LayoutX_xCornerRadii), 2);
                    // From XML, ripple is off unless set; when code sets Style, ApplyStyle's
                    // default turns it on.
                    var isNeedRipple = layoutAttr.GetBoolean(1, false);
                    ApplyStyle(style, corners, isNeedRipple);
                }
            }
            finally
            {
                textViewAttr.Recycle();
                layoutAttr.Recycle();
            }
        }

        public bool Underlined
        {
            get => _underlined;
            set
            {
                // The paint flag is flipped only on a real change, so other paint flags are
                // untouched.
                if (_underlined != value)
                    if (value) // not underlined > underlined
                        PaintFlags |= PaintFlags.UnderlineText;
                    else       // underlined > underlined abort
                        PaintFlags &= ~PaintFlags.UnderlineText;
                _underlined = value;
            }
        }

        private bool _crossed;
        public bool Crossed
        {
            get => _crossed;
            set
            {
                if (_crossed != value)
                    if (value) // not crossed > crossed
                        PaintFlags |= PaintFlags.StrikeThruText;
                    else       // crossed > not crossed abort
                        PaintFlags &= ~PaintFlags.StrikeThruText;
                _crossed = value;
            }
        }

        private bool _underlined;

        private XStyle _linkStyle;
        private bool _isLinkUnderlined;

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

        private void ApplyStyle(XStyle style, float[] xmlCorners = null, bool isNeedRippleEffect = true)
        {
            // A null style changes nothing; the XML path passes corners and ripple, while the
            // Style setter uses no corners and ripple on.
            if (style == null) return;

            ViewBackgroundHelper.SetupBackground(this, style, xmlCorners, isNeedRippleEffect);
            XStyleHelper.SetupTextColorStates(this, style);
            XStyleHelper.SetupTextSize(this, style);
            XStyleHelper.SetupLineSpacing(this, style);
            XStyleHelper.SetupLetterSpacing(this, style);

            Typeface = TypefaceHelper.GetTypeface(style.Font);
        }

        /// <summary>
        /// Executed with a null parameter by every link span when any link is tapped.
        /// </summary>
        public ICommand ClickPartialCommand { get; set; }

        /// <summary>
        /// Every text change, including setting Text from code, re-parses the text for links.
        /// </summary>
        protected override void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter) => ParseHref();
       
        private void ParseHref()
        {
            PrepareClickableSpan();
            var links = LinkFinder.Find(Text);
            if (links.Count > 0)
            {
                // Spans are placed on the tag-free text, so offsets are looked up in that string,
                // not in the tagged original.
                var linkFreeText = LinkFinder.GetTextWithoutTags(Text);
                var spannableString = new SpannableString(linkFreeText);
                foreach (LinkItem linkItem in links)
                {
                    // Ordinal search returns the first occurrence of the link text in the tag-free
                    // string.
                    var m = linkFreeText.IndexOf(linkItem.Text, System.StringComparison.Ordinal);
                    // Each link gets its own span instance, but all links share one style and run
                    // the same command without a parameter.
                    var linkSpan = new PartialClickableSpan
                    {
                        Click = ClickableSpanClick,
                        Style = _linkStyle,
                        Underlined = _isLinkUnderlined
                    };
                    // ExclusiveExclusive keeps text inserted at either edge of the link out of the
                    // span.
                    spannableString.SetSpan(linkSpan, m, m + linkItem.Text.Length, SpanTypes.ExclusiveExclusive);
                }
                TextFormatted = spannableString;
                // ClickableSpan only gets taps when the view uses a LinkMovementMethod.
                MovementMethod = new LinkMovementMethod();
            }
        }

        /// <summary>
        /// Creates the shared span once and reuses it on later calls.
        /// </summary>
        private void PrepareClickableSpan()
        {
            if (_clickableSpan != null) return;
            _clickableSpan = new PartialClickableSpan
            {
                Click = ClickableSpanClick,
                Style = _linkStyle,
                Underlined = _isLinkUnderlined
            };
        }

        /// <summary>
        /// Ignores the tapped view and which link it was; the command runs with a null parameter.
        /// </summary>
        private void ClickableSpanClick(Android.Views.View view) => ClickPartialCommand?.Execute(null);

        protected override void Dispose(bool disposing)
        {
            // References to the span's delegate and the command are dropped only on explicit
            // disposal, before the base releases the Java peer.
            if (disposing)
            {
                _clickableSpan.Click = null;
                _clickableSpan.Dispose();
                _clickableSpan = null;
                ClickPartialCommand = null;
            }
            base.Dispose(disposing);
        }
    }
}
