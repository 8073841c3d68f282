// Stands in for Android.Views.LayoutInflater: builds views from the app's layout files,
// Host.ResourcesFolder/layout/NAME.xml, NAME being what the app's Resource.Layout class calls the id.
// An element names a framework widget (TextView), or a class by its full name or [Register] name; a
// factory set by the app (as MvvmCross sets one) may make each view instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<Context, LayoutInflater> inflaters = new ConditionalWeakTable<Context, LayoutInflater>();
        /// <summary>
        /// Type names match in any case here, while Android class names are case-sensitive.
        /// </summary>
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static int indexedAssemblies;

        protected LayoutInflater(Context context) { Context = context; }
        protected LayoutInflater(LayoutInflater original, Context newContext) : this(newContext) { Factory = original.Factory; Factory2 = original.Factory2; }

        public Context Context { get; }
        public IFactory Factory { get; set; }
        public IFactory2 Factory2 { get; set; }

        public static LayoutInflater From(Context context) => inflaters.GetValue(context, c => new LayoutInflater(c));
        public static LayoutInflater FromContext(Context context) => From(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = Load(resource);
            // With a null root this returns null without error, where Android throws an
            // InflateException for a merge that has no root to attach to.
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, root);
                return root;
            }
            var view = CreateViewFromTag(root, element);
            var layoutParams = root?.GenerateLayoutParams(new XmlAttributeSet(element));
            InflateChildren(element, view as ViewGroup);
            if (root != null && attachToRoot)
            {
                root.AddView(view, layoutParams);
                return root;
            }
            if (layoutParams != null)
                view.LayoutParameters = layoutParams;
            return view;
        }

        static XElement Load(int resource)
        {
            var name = Host.ResourceName("layout", resource);
            var path = Path.Combine(Host.ResourcesFolder, "layout", name + ".xml");
            if (name != null && File.Exists(path))
                return XDocument.Load(path).Root;
            // A missing layout gives this empty FrameLayout here; Android throws for a resource id
            // it cannot find.
            Log.Warn("LayoutInflater", $"No layout file for layout 0x{resource:x} ({name ?? "unknown id"}); an empty FrameLayout stands for it.");
            return new XElement("FrameLayout");
        }

        void InflateChildren(XElement element, ViewGroup parent, bool finish = true)
        {
            if (parent == null)
                return;
            foreach (var child in element.Elements())
            {
                var attrs = new XmlAttributeSet(child);
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        continue;
                    case "include":
                        var layout = Attributes.ResourceId(child.Attribute("layout")?.Value ?? "");
                        var root = Load(layout);
                        if (root.Name.LocalName == "merge")
                        {
                            InflateChildren(root, parent, false);
                            continue;
                        }
                        var included = Inflate(layout, parent, false);
                        // Only the include's id carries over; Android also applies its visibility
                        // and layout attributes to the included view.
                        var id = Attributes.Get(attrs, "id");
                        if (id != null)
                            included.Id = Attributes.ResourceId(id);
                        parent.AddView(included);
                        continue;
                    case "fragment":
                        parent.AddView(Android.Support.V4.App.FragmentManager.Inflated(Context, ResolveType(Attributes.Get(attrs, "name") ?? child.Attribute("class")?.Value), attrs), parent.GenerateLayoutParams(attrs));
                        continue;
                }
                var view = CreateViewFromTag(parent, child);
                InflateChildren(child, view as ViewGroup);
                parent.AddView(view, parent.GenerateLayoutParams(attrs));
            }
            if (finish)
                parent.OnFinishInflate();
        }

        View CreateViewFromTag(View parent, XElement element)
        {
            var name = element.Name.LocalName == "view" ? element.Attribute("class")?.Value : element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            try
            {
                var view = Factory2?.OnCreateView(parent, name, Context, attrs) ?? Factory?.OnCreateView(name, Context, attrs)
                    ?? OnCreateView(parent, name, attrs);
                if (!(view is ViewGroup))
                    view.OnFinishInflate();
                return view;
            }
            catch (Exception e) when (!(e is InflateException))
            {
                throw new InflateException($"Error inflating class {name}", e);
            }
        }

        protected virtual View OnCreateView(View parent, string name, IAttributeSet attrs) => OnCreateView(name, attrs);
        protected virtual View OnCreateView(string name, IAttributeSet attrs) => CreateView(name, null, attrs);

        // Makes the view class the element names, through its (Context, IAttributeSet) constructor.
        public View CreateView(string name, string prefix, IAttributeSet attrs)
        {
            var type = ResolveType(prefix + name) ?? throw new InflateException($"Binary XML file: Error inflating class {prefix}{name}", null);
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                // Classes without a (Context, IAttributeSet) constructor fall back to a (Context)
                // one here; Android needs the two-argument constructor and fails without it.
                return (View)(withAttrs != null ? withAttrs.Invoke(new object[] { Context, attrs }) : Activator.CreateInstance(type, Context));
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException($"Binary XML file: Error inflating class {name}", e.InnerException);
            }
        }

        // A bare name is a framework widget; a dotted one is a [Register] name or a type's full name in any case.
        internal static Type ResolveType(string name)
        {
            if (name == null)
                return null;
            lock (types)
            {
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (assemblies.Length != indexedAssemblies)
                {
                    indexedAssemblies = assemblies.Length;
                    foreach (var type in assemblies.Where(UsesAndroid).SelectMany(Types))
                    {
                        var register = type.GetCustomAttribute<RegisterAttribute>(false)?.Name?.Replace('/', '.');
                        if (register != null)
                            types[register] = type;
                        if (type.FullName != null && !types.ContainsKey(type.FullName))
                            types[type.FullName] = type;
                    }
                }
                if (!name.Contains("."))
                    foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
                        if (types.TryGetValue(ns + name, out var widget))
                            return widget;
                return types.TryGetValue(name, out var found) ? found : null;
            }
        }

        static bool UsesAndroid(Assembly assembly) =>
            !assembly.IsDynamic && (assembly == typeof(View).Assembly || assembly.GetReferencedAssemblies().Any(n => n.Name == typeof(View).Assembly.GetName().Name));

        static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public interface IFactory : IJavaObject
        {
            View OnCreateView(string name, Context context, IAttributeSet attrs);
        }

        public interface IFactory2 : IFactory
        {
            View OnCreateView(View parent, string name, Context context, IAttributeSet attrs);
        }
    }
}
