/*
 * Navigation payload carrying an object parameter and the view type to return to.
 */
using System;

namespace CYRINO.Health.Core.Models.Dto.NavigationParams
{
    public interface INavigationParameter
    {
        Type BackNavigationTargetType { get; set; }
        object Parameter { get; }
    }
}
