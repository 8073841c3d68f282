using System;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Services.Extensions
{
    public static class PackageExtension
    {
        /// <summary>
        /// A package is active from its FromDate through its ThruDate, both included.
        /// </summary>
        public static bool IsActive(this IPackage package)
        {
            var now = DateTime.Now;
            return package.FromDate <= now && now <= package.ThruDate;
        }
    }
}
