// Stands in for the FIT SDK's profile enums that 010 names (values as the public FIT profile numbers them),
// ProtocolVersion and FitException.
using System;

namespace Dynastream.Fit
{
    /// <summary>The protocol version byte of the file header.</summary>
    public enum ProtocolVersion : byte { V20 = 0x20 }

    public enum File : byte { Activity = 4 }

    /// <summary>Profile sport numbers; 010 casts them from ActivityType.</summary>
    public enum Sport : byte { }

    /// <summary>Profile sub-sport numbers; 010 casts them from ActivityType.</summary>
    public enum SubSport : byte { }

    public enum WktStepDuration : byte { Time = 0 }

    public enum WktStepTarget : byte { HeartRate = 1 }

    public class FitException : Exception
    {
        public FitException(string message) : base(message) { }
    }
}
