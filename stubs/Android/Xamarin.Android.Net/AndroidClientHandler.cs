// Stands in for Xamarin.Android.Net.AndroidClientHandler: the host's own HTTP handler.
using System.Net.Http;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
    }
}
