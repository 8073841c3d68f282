/*
 * Record of one acquired package for a party: identifiers, names, a FromDate to ThruDate window, a
 * usage count against a limit, and a category. Every property is settable.
 */
using System;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Core.Services.Membership
{
    public interface IPackage
    {
        string AcquisitionId { get; set; }

        string Identifier { get; set; }

        string Name { get; set; }

        string DisplayName { get; set; }

        DateTime FromDate { get; set; }

        DateTime ThruDate { get; set; }

        int UsageCount { get; set; }

        int UsageLimit { get; set; }

        string AcquisitionType { get; set; }

        string OwnerType { get; set; }

        PackageCategory Category { get; set; }

        int PartyId { get; set; }        
    }
}
