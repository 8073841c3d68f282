// Stands in for the MvvmCross.Core.Platform bundle extension SafeGetData: a bundle's data, or null
// for no bundle.
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Platform
{
    public static class MvxBundleExtensions
    {
        public static IDictionary<string, string> SafeGetData(this IMvxBundle bundle)
        {
            return bundle?.Data;
        }
    }
}
