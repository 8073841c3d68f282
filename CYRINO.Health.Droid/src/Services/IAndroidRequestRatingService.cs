/*
 * Adds to the rating service a setter for the rating feature's result and the app's current build
 * number.
 */
using Android.App;
using Android.Content;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Droid.Services
{
    public interface IAndroidRequestRatingService : IRequestRatingService
    {
        void SetRequestResult(RequestRatingServiceAndroid.RatingFeatureResult ratingFeatureResult);

        int AppCurrentBuild { get; }
    }
}
