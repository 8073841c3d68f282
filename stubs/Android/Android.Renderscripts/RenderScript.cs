// Stands in for Android.Renderscripts: the blur script copies the picture unchanged (pictures are not
// decoded here).
using Android.Content;
using Android.Graphics;

namespace Android.Renderscripts
{
    public class RenderScript : Java.Lang.Object
    {
        public static RenderScript Create(Context context) => new RenderScript();
        public void Destroy() { }
    }

    public class Element : Java.Lang.Object
    {
        public static Element U8_4(RenderScript rs) => new Element();
    }

    public class Allocation : Java.Lang.Object
    {
        public static Allocation CreateFromBitmap(RenderScript rs, Bitmap b) => new Allocation();
        public void CopyTo(Bitmap b) { }
    }

    public class ScriptIntrinsicBlur : Java.Lang.Object
    {
        public static ScriptIntrinsicBlur Create(RenderScript rs, Element e) => new ScriptIntrinsicBlur();
        public void SetRadius(float radius) { }
        public void SetInput(Allocation ain) { }
        /// <summary>
        /// Nothing is written to the output, so the bitmap stays as it was instead of blurred.
        /// </summary>
        public void ForEach(Allocation aout) { }
    }
}
