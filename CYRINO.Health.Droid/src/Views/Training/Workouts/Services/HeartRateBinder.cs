/*
 * Android Binder that carries a HeartRateService reference and hands it back unchanged through the
 * read-only Service property.
 */
using Android.OS;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Services
{
    public class HeartRateBinder : Binder
    {
        HeartRateService _service;

        public HeartRateBinder(HeartRateService service)
        {
            this._service = service;
        }
        public HeartRateService Service
        {
            get { return _service; }
        }
    }
}
