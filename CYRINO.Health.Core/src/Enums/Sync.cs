/*
 * Sync state: synced, unsynced or syncing. Synced is the default zero.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum SyncStatus
	{
		Synced,
		Unsynced,
		Syncing
	}
}
