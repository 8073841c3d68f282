/*
 * Times named spans; Start and Stop take the same string key.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IStopwatchWrapper
    {
        void Start(string key);
        void Stop(string key);
    }
}
