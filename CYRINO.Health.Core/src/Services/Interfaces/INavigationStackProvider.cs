/*
 * Asynchronously returns the current navigation stack as MvvmCross view model instances.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface INavigationStackProvider
    {
        Task<Stack<IMvxViewModel>> GetCurrentPhysicalNavigationStackAsync();
    }
}
