// Stands in for Dynastream.Fit.DateTime: a FIT timestamp, whole seconds since 1989-12-31 00:00 UTC.
namespace Dynastream.Fit
{
    public class DateTime
    {
        static readonly System.DateTime Epoch = new System.DateTime(1989, 12, 31, 0, 0, 0, System.DateTimeKind.Utc);

        readonly uint timeStamp;

        public DateTime(uint timeStamp) { this.timeStamp = timeStamp; }

        public DateTime(System.DateTime dateTime) { timeStamp = (uint)(dateTime.ToUniversalTime() - Epoch).TotalSeconds; }

        public uint GetTimeStamp() => timeStamp;

        public System.DateTime GetDateTime() => Epoch.AddSeconds(timeStamp);
    }
}
