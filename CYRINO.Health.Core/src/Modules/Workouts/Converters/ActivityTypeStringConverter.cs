/*
 * Converts a WorkoutSessionType value into display text by returning the enum member's name
 * unchanged, ignoring the target type, parameter and culture.
 */
using System;
using System.Globalization;
using CYRINO.Health.Core.Enums;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Core.Modules.Workouts.Converters {
    public class ActivityTypeStringConverter : MvxValueConverter<WorkoutSessionType, string> {
        protected override string Convert(WorkoutSessionType value, Type targetType, object parameter, CultureInfo culture) {
            return value.ToString();
        }
    }
}
