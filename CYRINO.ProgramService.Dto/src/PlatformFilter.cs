/*
 * Platform choices numbered from zero, so Mobile is the default.
 */
namespace CYRINO.ProgramService.Dto
{
	public enum PlatformFilter
	{
		Mobile = 0,
		Web = 1,
		Both = 2,
		All = 3
	}
}
