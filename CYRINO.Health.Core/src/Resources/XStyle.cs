/*
 * Bundles per-state colours with border, font and spacing values for one control. The copy
 * constructor copies each of the 21 values one by one, so changing a field on the copy leaves the
 * source style as it was. Both styles still point at the same XColor objects: changing a channel
 * of a colour through one changes the other, and new XColor(color) gives a separate colour.
 */
namespace CYRINO.Health.Core.Resources
{
    /// <summary>
    /// How a control looks in each of its states: text, hint, background and border colours,
    /// font and sizes in points.
    /// </summary>
    public class XStyle
    {
        public XColor Text { get; set; }
        public XColor Text_Pressed { get; set; }
        public XColor Text_Disabled { get; set; }
        public XColor Text_Focused { get; set; }

        public XColor Text_Hint { get; set; }
        public XColor Text_Hint_Pressed { get; set; }
        public XColor Text_Hint_Disabled { get; set; }

        public XColor Background { get; set; }
        public XColor Background_Pressed { get; set; }
        public XColor Background_Disabled { get; set; }
        public XColor Background_Focused { get; set; }

        public XColor BorderColor { get; set; }
        public XColor BorderColor_Pressed { get; set; }
        public XColor BorderColor_Disabled { get; set; }
        public XColor BorderColor_Focused { get; set; }

        public float BorderRadius { get; set; }
        public float BorderWidth { get; set; }

        public FontType Font { get; set; }
        public float Size { get; set; }
        public float LineHeight { get; set; }
        public float LetterSpacing { get; set; }

        /// <summary>
        /// A new style has every colour null, every number zero and Font at its default value until
        /// set.
        /// </summary>
        public XStyle()
        {
        }

        /// <summary>
        /// A copy of every value; the colours themselves are shared.
        /// </summary>
        public XStyle(XStyle style)
        {
            // style must not be null; reading style.Text would throw before anything is copied.
            Text = style.Text;
            Text_Pressed = style.Text_Pressed;
            Text_Disabled = style.Text_Disabled;
            Text_Focused = style.Text_Focused;
            Text_Hint = style.Text_Hint;
            Text_Hint_Pressed = style.Text_Hint_Pressed;
            Text_Hint_Disabled = style.Text_Hint_Disabled;
            Background = style.Background;
            Background_Pressed = style.Background_Pressed;
            Background_Disabled = style.Background_Disabled;
            Background_Focused = style.Background_Focused;
            BorderColor = style.BorderColor;
            BorderColor_Pressed = style.BorderColor_Pressed;
            BorderColor_Disabled = style.BorderColor_Disabled;
            BorderColor_Focused = style.BorderColor_Focused;
            // From here on the values are copied outright, so the copy owns them.
            BorderRadius = style.BorderRadius;
            BorderWidth = style.BorderWidth;
            Font = style.Font;
            Size = style.Size;
            LineHeight = style.LineHeight;
            LetterSpacing = style.LetterSpacing;
        }
    }
}
