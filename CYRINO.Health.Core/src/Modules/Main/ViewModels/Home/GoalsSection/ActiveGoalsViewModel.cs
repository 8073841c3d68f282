/*
 * Builds the home screen's today's-goals section. The constructor takes up to three of today's
 * active goals from the section listener's model, oldest start date first, and turns the
 * undismissed ones into numbered track items. It appends an up-to-three-goals prompt when fewer
 * than three goals exist. Each track item calls back through ITrackGoalListener when a goal is
 * tracked or swiped away. Those callbacks save the change through the same model, then refresh the
 * completed and total counters and the toggle button. The expanded state is restored from the
 * section listener and reported back to it on every toggle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Commands.BlockingOtherExecutions;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.GoalsSection
{
	public class ActiveGoalsViewModel : MvxViewModel, IGoalSectionViewModel, ITrackGoalListener
	{
		readonly IMembershipService _membershipService;
		readonly IAlbevanNavigationService _navigationService;
		private readonly IActiveGoalSectionListener _sectionListener;
		private const string ToggleTextWhenClosed = "Track Today's Goals";
		private const string ToggleTextWhenOpened = "Hide Today's Goals";

		public ActiveGoalsViewModel()
		{

		}

		/// <summary>
		/// The listener and its HomeBehaviorGoalSectionModel are used right away, so both must be
		/// set. _todayGoals keeps dismissed goals, so they still count in the totals. For example,
		/// with three goals of which one was dismissed today, two items are shown, no prompt is
		/// added, and the total reads 3.
		/// </summary>
		public ActiveGoalsViewModel(IActiveGoalSectionListener sectionListener, IMembershipService membershipService, IAlbevanNavigationService navigationService)
		{
			_membershipService = membershipService;
			_navigationService = navigationService;

			_sectionListener = sectionListener;
			// oldest first && limit to 3 goals
			_todayGoals = _sectionListener.HomeBehaviorGoalSectionModel.GetTodayActiveGoals().OrderBy(ug => ug.StartDate).Take(3).ToList();

			var waitingToDismissGoals = _todayGoals
				.Where(x => !x.IsTodaysTrackDismissed).ToList();

			var addToGoalList = GetTodayGoalsToDisplay(waitingToDismissGoals);

			// The check uses the capped list including dismissed goals, so the prompt appears only
			// when today has fewer than three active goals, however many were dismissed.
			if (_todayGoals.Count < 3)
			{
				addToGoalList.Add(new UpToThreeGoalsCopyItemViewModel()
				{
					LinkCommand = new AlbevanCommand(() => _sectionListener.RedirectToGoalsCategory())
				});
			}

			// Assigning through the Goals setter also raises the counter texts and the button
			// state.
			Goals = new MvxObservableCollection<MvxNotifyPropertyChanged>(addToGoalList);
			// The IsExpanded setter also sets ButtonText, so restoring the last state gives the
			// matching label.
			IsExpanded = _sectionListener.IsSectionOpenedLastState;
		}

		private List<MvxNotifyPropertyChanged> GetTodayGoalsToDisplay(List<IUserGoalModel> waitingToDismissGoals)
		{
			var models = new List<MvxNotifyPropertyChanged>(waitingToDismissGoals.Count);
			waitingToDismissGoals.ForEach((goal, index) =>
			{
				// The index is raised by one before it is passed, so a zero-based position becomes
				// the item's 1-based number. The weak reference lets the item call back without
				// keeping this view model alive.
				models.Add(new HomeTrackGoalItemViewModel(goal, ++index, new WeakReference<ITrackGoalListener>(this)));
			});
			return models;
		}

		public string Title { get; set; } = "TODAY’S GOALS";

		public string LinkText { get; set; } = "See All Goals";

		private ObservableCollection<MvxNotifyPropertyChanged> _goals;

		public ObservableCollection<MvxNotifyPropertyChanged> Goals
		{
			get
			{
				return _goals;
			}
			set
			{
				SetProperty(ref _goals, value);
				UpdateTrackingStatistic();
				UpdateButtonState();
			}
		}

		public XStyle LinkStyle { get; set; } = new XStyle
		{
			Size = 16,
			Font = FontType.System_Regular,
			Text = Resources.AppRes.ColorGuide.Green,
			Text_Pressed = Resources.AppRes.ColorGuide.GreenDark,
			Text_Disabled = Resources.AppRes.ColorGuide.Gray7
		};

		public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle);

		private string _buttonText = ToggleTextWhenClosed;
		public string ButtonText
		{
			get { return _buttonText; }
			set
			{
				SetProperty(ref _buttonText, value);
			}
		}

		public XStyle FractionViewStyle { get; } = new XStyle
		{
			Size = 40,
			Font = FontType.RobotoSlab_Regular,
			Text = Resources.AppRes.ColorGuide.Gray5,
			Text_Pressed = Resources.AppRes.ColorGuide.Gray5,
			Text_Disabled = Resources.AppRes.ColorGuide.Gray5,
		};

		public XStyle TitleStyle { get; } = new XStyle
		{
			Size = 14,
			Font = FontType.System_Regular,
			Text = Resources.AppRes.ColorGuide.Gray5,
			Text_Pressed = Resources.AppRes.ColorGuide.Gray5,
			Text_Disabled = Resources.AppRes.ColorGuide.Gray5,
		};

		public string CompletedGoalsText => GetCompletedCount().ToString();

		private int GetCompletedCount()
		{
			// Each of today's goals is matched by Id to a displayed track item. A goal counts as
			// completed when it has no item, as happens after dismissal, or when its item holds
			// any tracked value, true or false. For example, with one goal dismissed, one tracked
			// as not achieved and one untracked, the count is 2.
			var completed = _todayGoals.Select(todayGoal =>
					Goals.OfType<HomeTrackGoalItemViewModel>()
						.FirstOrDefault(x => x.Model.Id == todayGoal.Id))
				.Where(displayedGoal => displayedGoal == null || displayedGoal.IsTodayGoalTrackAchived.HasValue);

			return completed.Count();
		}

		/// <summary>
		/// The total counts dismissed goals too, so the completed and total texts together read,
		/// for example, 2 of 3.
		/// </summary>
		public string TotalGoalsText => _todayGoals?.Count.ToString();

		private bool _isExpanded;

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				SetProperty(ref _isExpanded, value);
				ButtonText = _isExpanded ? ToggleTextWhenOpened : ToggleTextWhenClosed;
			}
		}

		/// <summary>
		/// Goals includes the prompt item, so the button stays enabled while the prompt shows. The
		/// list is empty only when three goals exist and none of them is displayed.
		/// </summary>
		public bool IsButtonEnabled => !Goals.IsEmpty();

		private ICommand _toggleOpenListCommand;
		public ICommand ToggleOpenListCommand
		{
			get
			{
				return _toggleOpenListCommand ?? (_toggleOpenListCommand = new SingleExecutionCommand(() =>
				{
					IsExpanded = !IsExpanded;
					// The logged label is the text for the state before the toggle, which is the
					// button text the user pressed.
					AnalyticsEx.TrackAction(IsExpanded ? ToggleTextWhenClosed : ToggleTextWhenOpened, "Home");
					_sectionListener.OnSectionToggle(IsExpanded);
				}, () => IsButtonEnabled, 300));
			}
		}

		private ICommand _seeAllGoalsCommand;

		public ICommand SeeAllGoalsCommand
		{
			get
			{
				return _seeAllGoalsCommand ?? (_seeAllGoalsCommand = new AlbevanCommand(() =>
				{
					AnalyticsEx.TrackAction("See All Goals", "Home");
					_sectionListener.RedirectToAllGoals();
				}));
			}
		}

		private readonly List<IUserGoalModel> _todayGoals;

		/// <summary>
		/// A selection without a value is ignored. If saving fails, the item is asked to undo its
		/// state and the counters are left alone. After every successful save, coach marks open
		/// unless the member's activity states include DontShowCoachingMarks.
		/// </summary>
		public void OnGoalTrackSelected(IGoalTrackResult goalModel)
		{
			if (!goalModel.IsTodayGoalTrackAchived.HasValue)
			{
				return;
			}
			///If can't save result(error) - undo result
			if (!_sectionListener.HomeBehaviorGoalSectionModel.TrackUserGoal(goalModel.Model.Id, goalModel.IsTodayGoalTrackAchived.Value, DateTimeOffset.Now))
			{
				goalModel.UndoTrackState();
				return;
			}

			UpdateTrackingStatistic();

			if (_membershipService.CurrentMember.LocalState.ActivityStates.HasFlag(MemberActivityState.DontShowCoachingMarks))
			{
				return;
			}
			_navigationService.Navigate<CoachMarksViewModel>();
		}

		public void OnSwypeToRemove(IGoalTrackResult goalModel)
		{
			var goalItemViewModel = goalModel as HomeTrackGoalItemViewModel;
			// The dismissal is saved first. If it fails, the item stays in the list. Once the item
			// is removed, GetCompletedCount treats that goal as completed.
			if (!_sectionListener.HomeBehaviorGoalSectionModel.DismissUserGoalForToday(goalModel.Model.Id))
			{
				Logger.Error("Unable to dismiss UserGoal");
				return;
			}
			Goals.Remove(goalItemViewModel);
			UpdateTrackingStatistic();
			UpdateButtonState();
		}

		/// <summary>
		/// When the list becomes empty, only the label is reset to the closed text, and IsExpanded
		/// keeps its value.
		/// </summary>
		void UpdateButtonState()
		{
			RaisePropertyChanged(() => IsButtonEnabled);
			if (!IsButtonEnabled)
			{
				ButtonText = ToggleTextWhenClosed;
			}
		}

		void UpdateTrackingStatistic()
		{
			RaisePropertyChanged(() => CompletedGoalsText);
			RaisePropertyChanged(() => TotalGoalsText);
		}
	}
}
