/*
 * Shortcuts that wrap any reference-type object in a NavigationParameter<T>, with or without the
 * type of the view model to navigate back to.
 */
using System;
using CYRINO.Health.Core.Models.Dto.NavigationParams;

namespace CYRINO.Health.Core.Extensions
{
    public static class NavigationParamEx
    {
        public static NavigationParameter<TParam> ToNavigationParam<TParam>(this TParam navigationObject) where TParam : class
        {
            return new NavigationParameter<TParam>(navigationObject);
        }

        public static NavigationParameter<TParam> ToNavigationParam<TParam>(this TParam navigationObject, Type backNavigationTargerViewModel) where TParam : class
        {
            return new NavigationParameter<TParam>(navigationObject, backNavigationTargerViewModel);
        }
    }
}
