// Stands in for MvvmCross.Plugins.Location.IMvxLocationWatcher, MvxLocationOptions and MvxLocationError:
// a source of location fixes that a platform part registers.
using System;

namespace MvvmCross.Plugins.Location
{
    public interface IMvxLocationWatcher
    {
        void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error);

        void Stop();
    }

    public class MvxLocationOptions
    {
    }

    public class MvxLocationError
    {
        public MvxLocationError(string code)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
