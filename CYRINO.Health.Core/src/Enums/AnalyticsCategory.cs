/*
 * Analytics event categories, covering login, membership, custom search steps, call and map
 * buttons, sharing, exceptions, profile and favorites.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum AnalyticsCategory
	{
		Login,
		Membership,
		CustomSearch,
		CustomSearchFilter,
		CustomSearchExecute,
		CustomSearchSaved,
		CallButton,
		MapButton,
		Exit,
		AddToCalendar,
		SocialShare,
		Exception,
        Profile,
        MakeFavorite,
        CustomSearchUpdated
	}
}
