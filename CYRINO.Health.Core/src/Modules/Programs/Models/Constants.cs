/*
 * Exposes two fixed string keys, each returning its own property name as text.
 */
using System.Diagnostics.Contracts;

namespace CYRINO.Health.Core.Modules.Programs.Models
{
    public static class Constants
    {
        public static string LocalKey { get { return "LocalKey"; } }
        public static string RemoteKey { get { return "RemoteKey"; } }
    }
}
