/*
 * Timed analytics event: Start and Stop mark its span, and AddParameter attaches string key/value
 * data.
 */
namespace CYRINO.Health.Core.Services.Interfaces
{
    public interface IAnalyticsTimeTrackEventHandler
    {
        void Start();
        void Stop();
        void AddParameter(string key, string value);
    }
}
