/*
 * Lets QA create, complete and delete the current user's goals through the goal data manager and
 * sync the changes to the server. Prepare builds the list of goal templates from every goal set,
 * then calls ReloadUserGoals, which rebuilds the list of goals not yet ended. Each action reads
 * its selection and date model, asks for confirmation and shows a blocking loader. It then changes
 * data in the manager, starts delayed synchronization and awaits the sync task if one exists.
 * Finally it reloads the list and raises change for all properties. Prepare must run before any
 * command, since it creates the lists and date models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Goals;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.ListItems;
using CYRINO.GoalService.Dto.Enums;
using CYRINO.GoalService.Dto.Request;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
	public class QAGoalsViewModel : AlbevanViewModel
	{
		private readonly IGoalService _goalService;
		private readonly IMembershipService _membershipService;
		private readonly UserGoalDataManager _userGoalDataManager;


		public QAGoalsViewModel(IGoalService goalService, IMembershipService membershipService)
		{
			_goalService = goalService;
			_membershipService = membershipService;
			// The manager is cast to the concrete type because later calls use its create, stop,
			// delete and sync members.
			_userGoalDataManager = _goalService.GetCurrentUserGoalDataManager() as UserGoalDataManager;
			DisplayTitle = "QA User Goals";
		}

		private List<BaseDropDownItem<KeyValuePair<Guid, string>>> _goalItems;
		private List<BaseDropDownItem<KeyValuePair<Guid, string>>> _userGoalItems;

		public override void Prepare()
		{
			base.Prepare();

			// Flattens the UserGoals of every goal set into one list, keyed by goal Id with the
			// goal text as the label.
			var goalDbModels = _goalService.GoalSets.SelectMany(g => g.UserGoals);
			_goalItems = new List<BaseDropDownItem<KeyValuePair<Guid, string>>>();
			foreach (var goalDbModel in goalDbModels)
			{
				_goalItems.Add(
					new BaseDropDownItem<KeyValuePair<Guid, string>>
					{
						Item = new KeyValuePair<Guid, string>(goalDbModel.Id, goalDbModel.Text)
					});
			}
			StartDateModel = new DateTaskRunManualEntryListItemViewModel();
			// Defaults to the first template, or null when there are none.
			SelectedGoalToCreate = _goalItems.FirstOrDefault();

			ReloadUserGoals();
		}

		private void ReloadUserGoals()
		{
			// Ended goals are left out, so a goal completed here drops from the list on the next
			// reload.
			var goals = _userGoalDataManager.UserGoalsData.Where(g => !g.IsEnded);
			_userGoalItems = new List<BaseDropDownItem<KeyValuePair<Guid, string>>>();
			foreach (var userGoal in goals)
			{
				// Each label shows the start date, the positive, negative and untracked day
				// counts, then the text, for example "{start} yes-3 no-1 u-2 Drink water".
				_userGoalItems.Add(
					new BaseDropDownItem<KeyValuePair<Guid, string>>
					{
						Item = new KeyValuePair<Guid, string>(userGoal.Id, $"{userGoal.StartDate:d} yes-{userGoal.PositiveTracksCount} no-{userGoal.NegativeTracksCount} u-{userGoal.UntrackedDaysCount} {userGoal.Text}")
					});
			}


			SelectedUserGoalToComplete = _userGoalItems.FirstOrDefault();

			// A new end date model is created on every reload, so the end date chosen for the last
			// completion is not kept.
			EndDateModel = new DateTaskRunManualEntryListItemViewModel();
		}

		public List<BaseDropDownItem<KeyValuePair<Guid, string>>> GoalItems
		{
			get { return _goalItems; }
		}

		public BaseDropDownItem<KeyValuePair<Guid, string>> SelectedGoalToCreate { get; set; }

		public DateTaskRunManualEntryListItemViewModel StartDateModel { get; set; }

		public List<BaseDropDownItem<KeyValuePair<Guid, string>>> UserGoalItems
		{
			get { return _userGoalItems; }
		}

		public BaseDropDownItem<KeyValuePair<Guid, string>> SelectedUserGoalToComplete { get; set; }

		public DateTaskRunManualEntryListItemViewModel EndDateModel { get; set; }

		public ICommand CreateGoalCommand
		{
			// Each get returns a new command wrapping the matching private method.
			get { return new AlbevanAsyncCommand(async () => await CreateGoal()); }
		}

		public ICommand CompleteUserGoalCommand
		{
			get { return new AlbevanAsyncCommand(async () => await CompleteUserGoal()); }
		}

		public ICommand DeleteAllGoalsCommand
		{
			get { return new AlbevanAsyncCommand(async () => await DeleteAllGoals()); }
		}

		public XStyle CreateGoalButtonStyle
		{
			get { return AppRes.StyleGuide.PrimaryButtonStyle; }
		}

		public XStyle DeleteGoalsButtonStyle
		{
			get { return AppRes.StyleGuide.SecondaryButtonStyle; }
		}

		private async Task CreateGoal()
		{
			// Looks the selected key up again among the templates; if it is no longer there,
			// nothing happens.
			var selectedGoal = _goalService.GoalSets.SelectMany(g=>g.UserGoals)
				.FirstOrDefault(g => g.Id == SelectedGoalToCreate.Item.Key);
			if (selectedGoal == null)
			{
				return;
			}
			var startDate = StartDateModel.Date;

			if(await AlertDialogService.ShowConfirmationDialog(null,$"Do you want to create goal '{selectedGoal.Text}' with Start Date: {startDate:d}?","Yes","Cancel"))
			{
				this.ShowBlockingLoaderWithMessage(true, $"Creating goal on server {selectedGoal.Text} {startDate}");

				await CreateGoalOnServer(selectedGoal, startDate);

				this.ShowBlockingLoaderWithMessage(false);
			}
		}

	    private async Task CreateGoalOnServer(DBGoal selectedGoal, DateTimeOffset startDate)
	    {
			// The category comes from the goal set that owns the template, and the template's Id
			// is sent as the parent goal.
			var userGoalRequest = new UserGoalRequest(_membershipService.CurrentMember.PartyId)
			{
				Category = _goalService.GoalSets.First(gs=>gs.Id==selectedGoal.GoalSetId).Category,
				GoalText = selectedGoal.Text,
				TargetSystem = TargetSystem.Core,
				GoalType = GoalType.FreeForm,
				StartDate = startDate,
				ParentGoalId = selectedGoal.Id
			};

			// Creation is queued in the manager; the server sees it only after the delayed
			// synchronization that starts next.
			_userGoalDataManager.CreateUserGoal(userGoalRequest);
			_userGoalDataManager.StartDelayedSyncronization();

			// SyncCompletionTask may be null, in which case the list reloads without waiting.
			var task = _userGoalDataManager.SyncCompletionTask;
			if (task != null)
			{
				await task;
			}

			ReloadUserGoals();
			RaiseAllPropertiesChanged();
		}

		private async Task CompleteUserGoal()
		{
			// Because of the null-conditional lookup, no selection matches no goal and the method
			// returns.
			var selectedUserGoal = _userGoalDataManager.UserGoalsData.FirstOrDefault(g => g.Id == SelectedUserGoalToComplete?.Item.Key);
			if(selectedUserGoal == null)
			{
				return;
			}

			var endDate = EndDateModel.Date;

			// An end date before the start date is refused with a message, so a goal started on
			// the 10th cannot end on the 9th.
			if (endDate < selectedUserGoal.StartDate)
			{
				await AlertDialogService.ShowOkDialog("Error", "Selected End date is less then goal's Start date.", "Ok");
				return;
			}

			if(await AlertDialogService.ShowConfirmationDialog(null, $"Do you want to complete the goal '{selectedUserGoal.Text}' at End Date: {endDate:d}?", "Yes", "Cancel"))
			{
				this.ShowBlockingLoaderWithMessage(true, $"Creating goal on server {selectedUserGoal.Text} {endDate}");

				await CompleteGoalOnServer(selectedUserGoal, endDate);

				this.ShowBlockingLoaderWithMessage(false);
			}
		}

		private async Task CompleteGoalOnServer(IUserGoalModel userGoal, DateTimeOffset endDate)
		{
			// Tracking stops at the chosen end date, and the change is synced the same way as a
			// creation.
			_userGoalDataManager.StopTrackingUserGoal(userGoal.Id, endDate);
			_userGoalDataManager.StartDelayedSyncronization();

			var task = _userGoalDataManager.SyncCompletionTask;
			if (task != null)
			{
				await task;
			}

			ReloadUserGoals();
			RaiseAllPropertiesChanged();
		}

		private async Task DeleteAllGoals()
		{
			// The dialog shows how many goals the manager holds and the user name, because the
			// deletion reaches the server for that user.
			if(await AlertDialogService.ShowConfirmationDialog($"WARNING! {_userGoalDataManager.UserGoalsData.Count} goals to be deleted", $"ALL goals would be deleted from SERVER for user '{_membershipService.CurrentMember.LocalState.UserName}' ! Are you sure?!","Yes, I am 100% sure!","Cancel"))
			{
				this.ShowBlockingLoaderWithMessage(true, $"DeletingGoals... Goals count = {_userGoalDataManager.UserGoalsData.Count}");

				await DeleteAllGoalsFromServer();

				this.ShowBlockingLoaderWithMessage(false);
			}
		}

		private async Task DeleteAllGoalsFromServer()
		{
			// Deletes every goal the manager holds, ended ones included, then syncs once for all
			// of them.
			foreach (var userGoalBenchmarkData in _userGoalDataManager.UserGoalsData)
			{
				_userGoalDataManager.DeleteUserGoal(userGoalBenchmarkData.Id);
			}

			_userGoalDataManager.StartDelayedSyncronization();

			var task = _userGoalDataManager.SyncCompletionTask;
			if (task != null)
			{
				await task;
			}

			ReloadUserGoals();
			RaiseAllPropertiesChanged();
		}
	}
}
