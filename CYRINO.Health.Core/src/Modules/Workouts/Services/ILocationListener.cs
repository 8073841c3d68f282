using CYRINO.Health.Core.Models;

namespace CYRINO.Health.Core.Modules.Workouts.Services
{
	/// <summary>
	/// Declares the callback that receives each LocationDataModel update.
	/// </summary>
	public interface ILocationListener
	{
		void OnLocationChanged(LocationDataModel data);
	}
}
