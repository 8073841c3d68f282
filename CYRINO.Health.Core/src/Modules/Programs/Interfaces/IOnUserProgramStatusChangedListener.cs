using CYRINO.Health.Core.Modules.Programs.Services.Entities.Db.Statuses;
using System;

namespace CYRINO.Health.Core.Modules.Programs.Interfaces
{
	/// <summary>
	/// Internal contract, reachable only from inside this assembly.
	/// </summary>
	interface IOnUserProgramStatusChangedListener
	{
		/// <summary>
		/// Call when status changed
		/// </summary>
		/// <param name="userProgramStatusId"></param>
		/// <param name="status"></param>
		void OnStatusChanged(Guid userProgramStatusId, DBUserProgramStatusHistory status);

		/// <summary>
		/// Call when user tracks program content
		/// </summary>
		/// <param name="userProgramStatusId"></param>
		/// <param name="lastActivityDateTime"></param>
		void OnLastActivityDateChanged(Guid userProgramStatusId, DateTime lastActivityDateTime);
	}
}
