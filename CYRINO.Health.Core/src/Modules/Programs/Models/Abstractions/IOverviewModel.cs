using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	/// <summary>
	/// Disposable, so owners must dispose the overview when the screen closes.
	/// </summary>
	public interface IOverviewModel : IDisposable
	{
		/// <summary>
		/// Flag indicates coaching potential for all user programs
		/// </summary>
		bool IsCoachingEnabled { get; }

		/// <summary>
		/// Return program logo image for the top of the page
		/// </summary>
		string LogoImage { get; }

		/// <summary>
		/// Name for menu button
		/// </summary>
		string ActionMenuTitle { get; }

		/// <summary>
		/// Return true if program status has expired
		/// Use for Recap (or other program View) to show recap information
		/// </summary>
		bool IsStatusExpired { get; }

		/// <summary>
		/// Flag indicates current program overview should be available in read only mode
		/// </summary>
		bool IsReadOnlyMode { get; }

		/// <summary>
		/// Status Details linked to your Program instance
		/// </summary>
		IUserProgramStatusDetailsModel StatusDetails { get; set; }

		/// <summary>
		/// This has overview Progress for the current program
		/// </summary>
		bool HasProgressOverview { get; }

		/// <summary>
		/// The program details behind this overview.
		/// </summary>
		IProgramDetailsModel Program { get; }

		/// <summary>
		/// Synchronous: builds the session group rows from data already loaded.
		/// </summary>
		List<SessionItemViewModel> GetSessionGroupItems();

		/// <summary>
		/// Returns a network status so callers can tell an offline sync from success.
		/// </summary>
		Task<NetworkStatus> SyncronizeStatusAsync();

		/// <summary>
		/// Takes a token so a pending progress load can be cancelled when leaving the page.
		/// </summary>
		Task<List<BaseProgressItemViewModel>> GetProgressListingAsync(CancellationToken token);
	}
}
