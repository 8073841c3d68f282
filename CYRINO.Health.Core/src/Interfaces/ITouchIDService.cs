/*
 * Abstracts biometric checks: whether biometry is enabled, and an asynchronous authentication
 * returning a success flag.
 */
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Interfaces
{
    public interface ITouchIDService
    {
        bool BiometryEnable();

        Task<bool> BiometryAuthenticate();
    }
}
