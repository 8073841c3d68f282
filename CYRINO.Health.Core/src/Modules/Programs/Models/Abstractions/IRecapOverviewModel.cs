/*
 * Overview model for a recap view. It adds a recap header, an Init step, a materials list, and a
 * way to open one listed task asynchronously with cancellation.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	public interface IRecapOverviewModel : IOverviewModel
	{
		RecapInfoHeaderItemViewModel RecapInfoModel { get; }

		void Init();
		List<BaseListItemElementViewModel> GetMaterials();
		Task OpenTaskAsync(BaseListItemElementViewModel task, CancellationToken token);
	}
}
