/*
 * Text case options for converters: all capitals or small capitals.
 */
using CYRINO.Health.Core.Resources;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Converters
{
    public enum ConverterTransform
    {
        AllCaps,
        SmallCaps,
    }
}
