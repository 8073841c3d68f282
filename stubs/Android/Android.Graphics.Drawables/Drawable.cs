// Stands in for Android.Graphics.Drawables (Drawable and its kinds): what a view is given to show; a
// drawable resource is of the kind its file in Host.ResourcesFolder/drawable says; nothing is drawn.
using Android.Graphics;
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; internal set; }
        public virtual int Alpha { get; set; } = 255;
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(ColorFilter filter) => ColorFilter = filter;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public virtual void SetTint(int tintColor) { }
        public void SetAlpha(int alpha) => Alpha = alpha;
        public Rect Bounds { get; set; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public virtual void Draw(Canvas canvas) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }
        public Bitmap Bitmap { get; }
    }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }
        public float[] CornerRadii { get; private set; }
        public void SetColor(int argb) => Color = new Color(argb);
        public void SetCornerRadii(float[] radii) => CornerRadii = radii;
        public void SetStroke(int width, Color color) { }
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable) { }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shapes.Shape shape) { }
    }

    public class RippleDrawable : Drawable
    {
        public RippleDrawable(Android.Content.Res.ColorStateList color, Drawable content, Drawable mask) { Content = content; }
        public Drawable Content { get; }
        public void SetColor(Android.Content.Res.ColorStateList color) { }
        public void SetHotspot(float x, float y) { }
    }

    // A drawable named by its resource id (@drawable/name) whose file is not there or is a picture.
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId) { ResourceId = resourceId; }

        // The kind the root element of drawable/NAME.xml names (layer-list, shape, selector...).
        internal static Drawable FromResource(int id)
        {
            var path = System.IO.Path.Combine(Android.Runtime.Host.ResourcesFolder, "drawable", Android.Runtime.Host.ResourceName("drawable", id) + ".xml");
            var drawable = System.IO.File.Exists(path) ? FromElement(System.Xml.Linq.XDocument.Load(path).Root) : new ResourceDrawable(id);
            drawable.ResourceId = id;
            return drawable;
        }

        static Drawable FromElement(System.Xml.Linq.XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "layer-list": return new LayerDrawable(e);
                case "shape": return new GradientDrawable();
                case "selector": return new StateListDrawable();
                case "transition": return new TransitionDrawable();
                case "animated-vector": return new AnimatedVectorDrawable();
                default: return new ResourceDrawable(0);
            }
        }

        internal static Drawable FromItem(System.Xml.Linq.XElement item)
        {
            foreach (var child in item.Elements())
                return FromElement(child);
            var src = Android.Util.Attributes.Get(new Android.Util.XmlAttributeSet(item), "drawable");
            return src == null ? new ResourceDrawable(0) : FromResource(Android.Util.Attributes.ResourceId(src));
        }
    }

    public class LayerDrawable : Drawable
    {
        readonly System.Collections.Generic.Dictionary<int, Drawable> layers = new System.Collections.Generic.Dictionary<int, Drawable>();

        internal LayerDrawable(System.Xml.Linq.XElement e)
        {
            foreach (var item in e.Elements())
            {
                var id = Android.Util.Attributes.Get(new Android.Util.XmlAttributeSet(item), "id");
                if (id != null)
                    layers[Android.Util.Attributes.ResourceId(id)] = ResourceDrawable.FromItem(item);
            }
        }

        public Drawable FindDrawableByLayerId(int id) => layers.TryGetValue(id, out var d) ? d : null;
    }

    public class TransitionDrawable : Drawable
    {
        public void StartTransition(int durationMillis) { }
        public void ReverseTransition(int duration) { }
    }

    public interface IAnimatable : Android.Runtime.IJavaObject
    {
        bool IsRunning { get; }
        void Start();
        void Stop();
    }

    public class AnimatedVectorDrawable : Drawable, IAnimatable
    {
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
    }

    public class RoundRectShape : Shape
    {
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii) { }
    }
}
