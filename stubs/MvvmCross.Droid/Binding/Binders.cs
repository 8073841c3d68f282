// Stands in for MvvmCross.Binding.Droid.Binders (the layout inflater factory that BindingInflate gives
// the inflater and the view binder it runs) and MvvmCross.Binding.Droid.ResourceHelpers.MvxAttributeHelpers:
// each view a layout makes is bound, in the binding context inflating it, by its MvxBind attribute
// ("Target Source; Target2 Source2": a property or custom binding of the view, a property path of the
// data context); a list control reads its MvxItemTemplate ("@layout/name") itself.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding.Droid.Binders
{
    public class MvxBindingLayoutInflaterFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        private readonly LayoutInflater _inflater;

        public MvxBindingLayoutInflaterFactory(LayoutInflater inflater)
        {
            _inflater = inflater;
        }

        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            return OnCreateView(null, name, context, attrs);
        }

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            var view = _inflater.CreateView(name, null, attrs);
            var bindingContext = MvxAndroidBindingContextHelpers.Current();
            if (bindingContext != null)
            {
                BindView(bindingContext, view, attrs.GetAttributeValue(null, "MvxBind"));
            }

            return view;
        }

        /// <summary>
        /// A binding that cannot be made (no such target on the view) is traced and left out.
        /// </summary>
        private static void BindView(IMvxBindingContext bindingContext, View view, string bindingText)
        {
            foreach (var clause in (bindingText ?? "").Split(';'))
            {
                var parts = clause.Trim().Split(new[] { ' ' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }

                var description = new MvxBindingDescription { TargetName = parts[0], SourcePath = parts.Length > 1 ? parts[1].Trim() : "" };
                try
                {
                    bindingContext.RegisterBinding(view, new MvxFullBinding(view, description));
                }
                catch (MvxException exception)
                {
                    MvxBindingTrace.Trace(MvxTraceLevel.Error, "MvxBind \"{0}\" left out: {1}", clause.Trim(), exception.Message);
                }
            }
        }
    }
}

namespace MvvmCross.Binding.Droid.ResourceHelpers
{
    public static class MvxAttributeHelpers
    {
        /// <summary>
        /// The layout id of the MvxItemTemplate attribute, 0 without one.
        /// </summary>
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
        {
            var template = attrs?.GetAttributeValue(null, "MvxItemTemplate");
            const string prefix = "@layout/";
            return template != null && template.StartsWith(prefix) ? Host.ResourceId("layout", template.Substring(prefix.Length)) : 0;
        }
    }
}
