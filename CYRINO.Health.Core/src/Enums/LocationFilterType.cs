/*
 * Club filter choices: clubs near you or all clubs.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum LocationFilterType
	{
		NearYou,
		AllClubs
    }
}
