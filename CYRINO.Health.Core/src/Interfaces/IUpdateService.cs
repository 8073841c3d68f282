/*
 * Abstracts an asynchronous update request and a hook to run on logout.
 */
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Interfaces
{
    public interface IUpdateService
    {
        Task Request();

        void OnLogout();
    }
}
