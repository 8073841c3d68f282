// Stands in for MvvmCross.Binding.Droid.BindingContext: IMvxAndroidBindingContext and
// MvxAndroidBindingContext (a binding context that inflates layouts for its owner and binds the
// views they make by their MvxBind attributes), MvxAndroidBindingContextHelpers.Current (the context
// inflating right now, for views the inflater makes that want their owner's context) and the
// BindingInflate extensions; and for MvvmCross.Binding.Droid.Views.IMvxLayoutInflaterHolder and
// MvxSimpleLayoutInflaterHolder, which give a binding context its inflater.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Binders;
using MvvmCross.Binding.Droid.Views;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        View BindingInflate(int resourceId, ViewGroup viewGroup);

        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _droidContext;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            return BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        /// <summary>
        /// The holder's inflater, else the context's, given the factory that binds each view it makes;
        /// views made meanwhile find this context (to bind in) through
        /// MvxAndroidBindingContextHelpers.Current.
        /// </summary>
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var inflater = LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(_droidContext);
            if (!(inflater.Factory2 is MvxBindingLayoutInflaterFactory))
            {
                inflater.Factory2 = new MvxBindingLayoutInflaterFactory(inflater);
            }

            using (MvxAndroidBindingContextHelpers.Push(this))
            {
                return inflater.Inflate(resourceId, viewGroup, attachToRoot);
            }
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        [ThreadStatic]
        private static Stack<IMvxAndroidBindingContext> _inflating;

        /// <summary>
        /// The binding context whose layout is being inflated, or null outside BindingInflate.
        /// </summary>
        public static IMvxAndroidBindingContext Current()
        {
            return _inflating != null && _inflating.Count > 0 ? _inflating.Peek() : null;
        }

        internal static IDisposable Push(IMvxAndroidBindingContext context)
        {
            (_inflating ?? (_inflating = new Stack<IMvxAndroidBindingContext>())).Push(context);
            return new Pop();
        }

        private sealed class Pop : IDisposable
        {
            public void Dispose()
            {
                _inflating.Pop();
            }
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return owner.AndroidBindingContext().BindingInflate(resourceId, viewGroup);
        }

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return owner.AndroidBindingContext().BindingInflate(resourceId, viewGroup, attachToRoot);
        }

        private static IMvxAndroidBindingContext AndroidBindingContext(this IMvxBindingContextOwner owner)
        {
            return owner.BindingContext as IMvxAndroidBindingContext
                   ?? throw new InvalidOperationException($"{owner.GetType().Name} has no Android binding context to inflate with");
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater layoutInflater)
        {
            LayoutInflater = layoutInflater;
        }

        public LayoutInflater LayoutInflater { get; }
    }
}
