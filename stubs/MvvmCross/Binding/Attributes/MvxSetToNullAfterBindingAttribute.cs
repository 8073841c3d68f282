// Stands in for MvvmCross.Binding.Attributes.MvxSetToNullAfterBindingAttribute: a target property
// that is set to null when the bindings of its object are cleared.
using System;

namespace MvvmCross.Binding.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}
