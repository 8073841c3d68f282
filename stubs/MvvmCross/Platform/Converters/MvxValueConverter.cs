// Stands in for MvvmCross.Platform.Converters.MvxValueConverter and MvxValueConverter<TFrom, TTo>:
// bases for value converters. The untyped one passes values through unless overridden; the typed one
// fits the incoming value to TFrom (or TTo going back) before calling the typed method.
using System;
using System.Globalization;
using MvvmCross.Platform.ExtensionMethods;

namespace MvvmCross.Platform.Converters
{
    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert((TFrom)typeof(TFrom).MakeSafeValueCore(value), targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack((TTo)typeof(TTo).MakeSafeValueCore(value), targetType, parameter, culture);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException($"{GetType().Name} does not convert {typeof(TFrom).Name} to {typeof(TTo).Name}");
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException($"{GetType().Name} does not convert back {typeof(TTo).Name} to {typeof(TFrom).Name}");
        }
    }
}
