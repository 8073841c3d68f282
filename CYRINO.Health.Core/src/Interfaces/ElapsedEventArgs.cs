/*
 * Event data whose signal time is set once in the constructor and cannot be changed from outside.
 */
using System;

namespace CYRINO.Health.Core.Interfaces
{
    public class ElapsedEventArgs : EventArgs
    {
        public ElapsedEventArgs(DateTime signalTime)
        {
            SignalTime = signalTime;
        }

        public DateTime SignalTime { get; private set; }
    }
}
