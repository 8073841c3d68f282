/*
 * Converts a behaviour goal status into the drawable resource id for its progress icon, for use
 * from bindings.
 */
using System;
using Android.Graphics.Drawables;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Programs.Adapters
{
    public class WeekGoalProgressIconConverter : MvxValueConverter<BehaviorGoalStatus, int>
    {
        protected override int Convert(BehaviorGoalStatus value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case BehaviorGoalStatus.Failed:
                    return Resource.Drawable.ic_entry_icon_fail;
                case BehaviorGoalStatus.Completed:
                    return Resource.Drawable.ic_check_success;
                // Any other status gives 0, which is not a valid Android resource id, so that
                // status has no icon resource.
                default:
                    return 0;
            }
            
        }
    }
}
