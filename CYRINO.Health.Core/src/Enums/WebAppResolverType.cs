/*
 * Web destination kinds, most with a Display label holding their title. Login, ShopCallsStore and
 * Feedback carry no label, and some labels differ from the member name, such as "Edit Password" on
 * ResetPassword.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum WebAppResolverType
	{
		Login,
		[Display("Account Settings", "")]
		AccountAccess,
        [Display("Health Score", "")]
		HealthScore,
		[Display("Health Profile", "")]
		HealthProfile,
        [Display("Health Summary", "")]
		Summary,
		[Display("LTBucks", "")]
		LtBucks,
		[Display("Health Store", "")]
		HealthStore,
		[Display("Experience Life", "")]
		HealthArticles,
        [Display("Member Advantage", "")]
		MemberAdvantage,
		[Display("LTBucks for B2B", "")]
		LtBucksInfo,
		[Display("Create B2B Account", "")]
		CreateB2BAccount,
		/// <summary>
		/// Pinned to 12, so the value 11 has no member. The members after it run from 13
		/// (ShopCallsStore) to 22 (Feedback), and casting 11 gives an unnamed value.
		/// </summary>
		[Display("External Link", "")]
		ExternalLink = 12,
        ShopCallsStore,
        [Display("Member Advantage/Buck$", "")]
        MemberAdvantageBucks,
        [Display("Court Reservations", "")]
        CourtReservations,
        [Display("Edit Password", "")]
        ResetPassword,
        [Display("Club Visits", "")]
        ClubVisits,
        [Display("Guest Policy", "")]
        GuestPolicy,
        [Display("Buy More", "")]
        BuyMoreDayPasses,
        [Display("Day Passes", "")]
        DayPasses,
        [Display("Club News", "")]
        ClubNews,
        Feedback
    }
}
