/*
 * Stores one package acquired by a member, keyed by acquisition id and tied to DBMember through
 * PartyId, which fills the member's DbPackages list; DBMember.UpdateUserTypes reads Category and
 * activity from these rows.
 */
using System;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services.Membership;
using SQLite;
using SQLiteNetExtensions.Attributes;

using CorePackage = CYRINO.Health.Core.Entity.Net.Package;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBPackage : IPackage
    {
        [PrimaryKey]
        public string AcquisitionId { get; set; }

        public string Identifier { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ThruDate { get; set; }
        public int UsageCount { get; set; }
        public int UsageLimit { get; set; }
        public string AcquisitionType { get; set; }
        public string OwnerType { get; set; }
        public PackageCategory Category { get; set; }

        [ForeignKey(typeof(DBMember))]
        public int PartyId { get; set; }

        public DBPackage(CorePackage package, int partyId)
        {
            // A package without an acquisition id gets a fresh random GUID as key, so converting
            // the same such package twice gives two different keys.
            AcquisitionId = package.AcquisitionId ?? Guid.NewGuid().ToString();
            Identifier = package.Identifier;
            Name = package.Name;
            DisplayName = package.DisplayName;
            FromDate = package.FromDate;
            ThruDate = package.ThruDate;
            UsageCount = package.UsageCount;
            UsageLimit = package.UsageLimit;
            AcquisitionType = package.AcquisitionType;
            OwnerType = package.OwnerType;
            Category = package.Category;
            PartyId = partyId;
        }

        /// <summary>
        /// Parameterless constructor lets sqlite-net create instances when reading rows.
        /// </summary>
        public DBPackage()
        {
        }
    }
}
