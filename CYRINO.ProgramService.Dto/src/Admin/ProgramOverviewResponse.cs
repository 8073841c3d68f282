/*
 * Returns a program's overview with the same fields as ProgramOverviewRequest, but with its dates
 * as nullable DateTimeOffset values and with the program's session groups attached.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class ProgramOverviewResponse
    {
        public Guid ProgramId { get; set; }
        public string Name { get; set; }
        public ProgramTypes ProgramType { get; set; }
        /// <summary>
        /// These dates are nullable offset values, unlike the request's DateTime, so a missing date
        /// reads as null and a present one keeps its UTC offset.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? InactiveDate { get; set; }
        public int? OrderBy { get; set; }
        public int ProductId { get; set; }
        public string PurchaseUrl { get; set; }
        public double Price { get; set; }
        public int CouponCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Virtual, so a derived class may override it; with no initializer, it stays null until it
        /// is set.
        /// </summary>
        public virtual ICollection<string> ProgramFocus { get; set; }
        public string VideoUrl { get; set; }
        public string ImageUrl { get; set; }
        public string SessionPanelImageUrl { get; set; }
        public string TileImageUrl { get; set; }
        public string RegistrationRequestEmailCode { get; set; }
        public ProgramProgressions ProgressionType { get; set; }
        public string CompletionTitle { get; set; }
        public string CompletionMessage { get; set; }
        public string MinimumMobileAppVersion { get; set; }
        public bool IsFreeProgram { get; set; } = false;
        /// <summary>
        /// When unset, this is Mobile, the enum member with value zero.
        /// </summary>
        public PlatformFilter Platform { get; set; }
        public string MobileHomeScreenImageUrl { get; set; }
        public string MobileProgramNameSmall { get; set; }
        public string MobileMarketingText1 { get; set; }
        public string MobileMarketingText2 { get; set; }

        /// <summary>
        /// No initializer, so this is null until it is assigned, unlike the menu types whose child
        /// lists start empty.
        /// </summary>
        public ICollection<SessionGroup> SessionGroups { get; set; }
    }
}
