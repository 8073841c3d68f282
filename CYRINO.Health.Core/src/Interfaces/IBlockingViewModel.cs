/*
 * Two settable flags: whether the screen is blocked and whether the bottom bar is clickable.
 */
namespace CYRINO.Health.Core.Interfaces
{
	public interface IBlockingViewModel
	{
		bool IsScreenBlocked { get; set; }
		bool IsBottomBarClickable { get; set; }
	}
}
