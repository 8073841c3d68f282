/*
 * Callback contract that receives a user program status once its status synchronization finishes.
 */
using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;

namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	public interface IOnUserProgramContentStatusChangedListener
	{
		void OnStatusSyncronizationFinished(DBUserProgramStatus status);
	}
}
