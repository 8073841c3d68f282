namespace CYRINO.Health.Core.Resources
{
    /// <summary>
    /// A colour as red, green, blue and alpha, each 0–255; alpha 255 is opaque.
    /// </summary>
    public class XColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public int Alpha { get; set; }

        public XColor(int red, int green, int blue, int alpha = 255)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        /// <summary>
        /// A copy, so changing it leaves the original as it was. A null colour (a style without
        /// that colour) copies as transparent, as it is drawn.
        /// </summary>
        public XColor(XColor color)
            : this(color?.Red ?? 0, color?.Green ?? 0, color?.Blue ?? 0, color?.Alpha ?? 0)
        {
        }
    }
}
