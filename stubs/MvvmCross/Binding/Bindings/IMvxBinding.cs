// Stands in for MvvmCross.Binding.Bindings.IMvxBinding and IMvxUpdateableBinding: a live binding;
// the updateable kind follows its data context.
using System;

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxBinding : IDisposable
    {
    }

    public interface IMvxUpdateableBinding : IMvxBinding
    {
        object DataContext { get; set; }
    }
}
