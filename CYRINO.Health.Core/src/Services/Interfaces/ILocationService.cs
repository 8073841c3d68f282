/*
 * Gets the current location asynchronously. Init takes the command used for cancelling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface ILocationService
    {
        bool IsNeedToRefresh { get; }
        /// <summary>
        /// runThreadAction receives a callback and runs it on a thread of the caller's choice. The
        /// authorize and cancel handlers are optional.
        /// </summary>
        Task<LocationDataModel> GetCurrentLocation(Action<Action> runThreadAction, CancellationToken token, 
            Action authorizeHandler = null, Action cancelHandler = null);

        void Init(ICommand cancelCommand);
    }
}
