/*
 * Package kinds with explicit values 0 to 6; Unknown is 6, not zero.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum PackageCategory
	{
        B2B = 0,
        ClubAccess = 1,
        ClubNonAccess = 2,
        Coaching = 3,
        DayPass = 4,
        Member = 5,
        Unknown = 6
    }
}
