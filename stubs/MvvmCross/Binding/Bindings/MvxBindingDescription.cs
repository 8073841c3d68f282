// Stands in for MvvmCross.Binding.Bindings.MvxBindingDescription: what one binding joins: a target
// property (or custom binding name) and a source property path of the data context ("" for the data
// context itself), with converter, fallback and mode.
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Bindings
{
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string SourcePath { get; set; }

        public IMvxValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object FallbackValue { get; set; }

        public MvxBindingMode Mode { get; set; }
    }
}
