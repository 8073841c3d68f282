/*
 * Linear layout that binds device items through DevicesMvxLinearLayoutAdapter. The two-argument
 * constructor, which layout inflation uses, creates that adapter for the context. The write-only
 * property swaps in another adapter through the base Adapter.
 */
using Android.Content;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace CYRINO.Health.Droid.Views.Training.Workouts.Views.Devices
{
    [Android.Runtime.Register("lt.workout.droid.views.devices.DevicesMvxLinearLayout")]
    public class DevicesMvxLinearLayout : MvxLinearLayout
    {
        public DevicesMvxLinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, new DevicesMvxLinearLayoutAdapter(context))
        { 

        }

        public DevicesMvxLinearLayout(Context context, IAttributeSet attrs, DevicesMvxLinearLayoutAdapter adapter) : base(context, attrs, adapter)
        {

        }

        public MvxAdapterWithChangedEvent OverridenAdapter { set { base.Adapter = value; } }
    }
}
