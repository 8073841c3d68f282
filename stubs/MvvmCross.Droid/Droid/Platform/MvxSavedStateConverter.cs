// Stands in for MvvmCross.Droid.Platform.IMvxSavedStateConverter and its implementation: a view
// model's saved state (an IMvxBundle of texts) written into and read back from an Android Bundle.
using System.Collections.Generic;
using Android.OS;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Platform
{
    public interface IMvxSavedStateConverter
    {
        IMvxBundle Read(Bundle bundle);

        void Write(Bundle bundle, IMvxBundle savedState);
    }

    public class MvxSavedStateConverter : IMvxSavedStateConverter
    {
        public IMvxBundle Read(Bundle bundle)
        {
            if (bundle == null)
            {
                return null;
            }

            var data = new Dictionary<string, string>();
            foreach (var key in bundle.KeySet())
            {
                data[key] = bundle.GetString(key);
            }

            return new MvxBundle(data);
        }

        public void Write(Bundle bundle, IMvxBundle savedState)
        {
            foreach (var pair in savedState.Data)
            {
                bundle.PutString(pair.Key, pair.Value);
            }
        }
    }
}
