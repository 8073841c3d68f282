/*
 * Abstracts a timer that raises Elapsed, so code that depends on timing can run against a
 * replaceable implementation.
 */
namespace CYRINO.Health.Core.Interfaces
{
    public interface ITimer
    {
        event System.EventHandler<ElapsedEventArgs> Elapsed;

        bool AutoReset { get; set; }

        bool Enabled { get; set; }

        double Interval { get; set; }

        void Start();

        void Stop();

        void Reset();
    }
}
