/*
 * Drives a goal's tracking calendar screen. Initialize finds the goal by id in the current goal
 * data manager. It builds one month grid per calendar month from the goal's start to its last
 * date, plus the weekday header row, and selects the final month. Each month grid lays out day
 * cells, marks which days can be tracked and shows recorded results. The shared track command
 * opens the tracking screen for an active day. The goal number chooses whether the action menu
 * deletes the goal or ends it; either one asks for confirmation, then closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar
{
	public class GoalCalendarViewModel : AlbevanViewModel<GoalCalendarViewModel.Parameters>
	{
	    /// <summary>
	    /// GoalNumber left at DefaultGoalNumber means a recap of a past goal; any other value is
	    /// shown as the goal's number.
	    /// </summary>
	    public class Parameters : AlbevanViewModelParameter
	    {
	        public const int DefaultGoalNumber = -1;
	        public Guid UserGoalId { get; set; }
	        public int GoalNumber { get; set; } = DefaultGoalNumber;
	    }

	    public Guid UserGoalId => _userGoal.Id;

		private readonly IGoalService _goalService;
		private List<GoalMonthModel> _items;
		private List<GoalWeekModel> _weekItems;
	    private IUserGoalModel _userGoal;
	    private int _selectedMonth;
	    private string _yearText;
	    private string _monthText;
	    private string _goalText;
        private ICommand _trackCommand;

	    public XStyle YearTextStyle { get; } = YearItemTextStyle;

	    /// <summary>
	    /// Starts both lists empty so bindings have non-null collections before Initialize runs or
	    /// when it stops early.
	    /// </summary>
	    public GoalCalendarViewModel(IGoalService goalService)
	    {
	        _goalService = goalService;

			Items = new List<GoalMonthModel>();
		    WeekItems = new List<GoalWeekModel>();
		}

		public List<GoalMonthModel> Items
		{
			get
			{
				return _items;
			}
			set
			{
				SetProperty(ref _items, value);
			}
		}

		public List<GoalWeekModel> WeekItems
		{
			get
			{
				return _weekItems;
			}
			set
			{
				SetProperty(ref _weekItems, value);
			}
		}

		public ICommand ActionMenueCommand { get; private set; }

		/// <summary>
		/// A missing data manager or goal is reported through AnalyticsEx and the task completes
		/// normally, leaving the lists empty and no title or action menu set.
		/// </summary>
		public override Task Initialize()
	    {

            var gId = Parameter.UserGoalId;
            var gManager = _goalService.GetCurrentUserGoalDataManager();
            if (gManager == null)
	        {
	            AnalyticsEx.TrackException(new InvalidOperationException("gManager is null"));
	            return Task.FromResult(true);
	        }

            var userGoal = gManager.UserGoalsData.FirstOrDefault(x => x.Id == gId);
            if (userGoal == null)
	        {
	            AnalyticsEx.TrackException(new InvalidOperationException("userGoal is null"));
	            return Task.FromResult(true);
	        }
            _userGoal = userGoal;

	        int goalNumber = Parameter.GoalNumber;
		    // For example, -1 gives the title "Goal Recap" with a Delete action, and 2 gives "Goal
		    // 2" with an "End Goal" action.
		    if (goalNumber == Parameters.DefaultGoalNumber)
		    {
		        DisplayTitle = "Goal Recap";
		        ActionMenuText = "Delete";
                ActionMenueCommand = new AlbevanAsyncCommand(DeleteGoal);

            }
            else { 
                DisplayTitle = $"Goal {goalNumber}";
                ActionMenuText = "End Goal";
                ActionMenueCommand = new AlbevanAsyncCommand(EndGoal);
            }
            AnalyticsTitle = "Goal Tracking Calendar";
			GoalText = _userGoal.Text;

		    var items = new List<GoalMonthModel>();

		    var startDate = _userGoal.StartDate;
		    var lastDate = _userGoal.LastDate;
		    var monthOffset = startDate.Date.TotalMonths(lastDate.Date);

		    // The bound is inclusive: with monthOffset 2, three month models are built, for the
		    // start month and the two months after it.
		    for (int i = 0; i <= monthOffset; i++)
		    {
		        var dt = startDate.AddMonths(i);
                // Every month shares the one cached TrackCommand instance.
                items.Add(new GoalMonthModel(dt.DateTime, _userGoal) { TrackCommand = TrackCommand });
		    }

		    Items = items;

		    var weekItems = DateTimeExtension.DaysOfWeekAbbrList().Select(x => new GoalWeekModel(x)).ToList();
		    WeekItems = weekItems;
		    // Set last, after _userGoal is assigned, because the setter reads the goal's start
		    // date; the calendar opens on the final month.
		    MonthOffset = monthOffset;

            return Task.FromResult(true);


		}

	    public string ActionMenuText { get; private set; }

		public string GoalText
		{
			get { return _goalText; }
			set { SetProperty(ref _goalText, value); }
		}

		public string MonthText
		{
			get { return _monthText; }
			set { SetProperty(ref _monthText, value); }
		}

		public string YearText
		{
			get { return _yearText; }
			set { SetProperty(ref _yearText, value); }
		}

		public int MonthOffset
		{
			get { return _selectedMonth; }
			// Recomputes the header text from StartDate plus the offset, using the current
			// culture's full month name and four-digit year; GoalMonthModel formats its own month
			// name with the invariant culture.
			set
			{
				SetProperty(ref _selectedMonth, value);
                var dt = _userGoal.StartDate.AddMonths(value);
				MonthText = dt.ToString("MMMM");
				YearText = dt.ToString("yyyy");
			}
		}

	    async Task EndGoal()
	    {
	        AnalyticsEx.TrackAction("End Goal", AnalyticsTitle);
            var message = new AlertConfirmation
            {
                Title = "Are you sure you want to end your goal?",
                Message = "This will move it to your goal history and you’ll no longer be able to edit it.",
                CancelButton = "Cancel",
                OkButton = "End Goal"
            };

			// Nothing happens on cancel; on confirm, tracking stops before the screen closes.
			bool endGoal = await message.Show();
	        if (endGoal)
	        {
	            _goalService.GetCurrentUserGoalDataManager().StopTrackingUserGoal(_userGoal.Id);
	            await NavigationService.Close(this);
	        }
	    }

	    async Task DeleteGoal()
	    {
	        AnalyticsEx.TrackAction("Delete Goal", AnalyticsTitle);

            var deleteGoal = await AlertDialogService.ShowConfirmationDialog(
                "Are you sure you want to delete your goal?",
                "It will be permanently removed from your goal history.",
                "Delete Goal",
                "Cancel"
                );
	        // Nothing happens on cancel; on confirm, the goal is deleted and the screen closes.
	        if (deleteGoal)
	        {
	            _goalService.GetCurrentUserGoalDataManager().DeleteUserGoal(_userGoal.Id);
	            await NavigationService.Close(this);
	        }
	    }

        /// <summary>
        /// Created on first access and cached; taps on inactive days, including the hidden padding
        /// cells, are ignored.
        /// </summary>
        public ICommand TrackCommand => _trackCommand ?? (_trackCommand = new AlbevanCommand<GoalDayModel>((item) =>
            {
                if (!item.IsActive)
                {
                    Logger.Debug("Track command prevented because target item is not active.");
                    return;
                }

                NavigationService.Navigate<GoalTrackingViewModel, GoalTrackingViewModel.Parameters>(new GoalTrackingViewModel.Parameters { TrackingDayModel = item, UserGoalId = UserGoalId });
            })
            );
        /// <summary>
        /// Expression-bodied, so each read builds a new style; YearTextStyle keeps the one built
        /// when the view model was constructed.
        /// </summary>
        public static XStyle YearItemTextStyle => new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
        };

	    public XStyle GoalTextStyle => new XStyle
	    {
	        Font = FontType.System_Regular,
            Size = AppRes.PlatformValue(17, 0),
            Text = AppRes.ColorGuide.Gray4,
	        Text_Pressed = AppRes.ColorGuide.Gray4,
	        Text_Disabled = AppRes.ColorGuide.Gray4,
	    };

	    public XStyle MonthTextStyle => MonthItemTextStyle;

        /// <summary>
        /// Built once, so every month model and view model share the same style instance.
        /// </summary>
        public static XStyle MonthItemTextStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 34,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
        };
    }

    /// <summary>
    /// One calendar cell; a null date makes a hidden, blank padding cell with IsActive false and a
    /// default Date.
    /// </summary>
    public class GoalDayModel : MvxNotifyPropertyChanged
	{
        public XStyle DateInactiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray9,
            Text_Pressed = AppRes.ColorGuide.Gray9,
            Text_Focused = AppRes.ColorGuide.Gray9,
            Text_Disabled = AppRes.ColorGuide.Gray9,
            Font = FontType.System_Bold,
            Size = 14,
            LetterSpacing = 0.3f,
            LineHeight = 15,
        };

        public XStyle DateActiveStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Focused = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Font = FontType.System_Bold,
            Size = 14,
            LetterSpacing = 0.3f,
            LineHeight = 15,
        };

        public GoalDayModel(DateTime? date, bool active, bool? completed)
        {
            if (date != null)
            {
                Date = date.Value.Date;
                Title = Date.Day.ToString();
                IsCompleted = completed;
                // Only an active cell can be marked as today, so the current day of an ended goal
                // is not highlighted.
                IsToday = Date == DateTime.Now.Date && active;
                IsHidden = false;
                IsActive = active;
            }
            else
            {
                Title = string.Empty;
                IsHidden = true;
            }


        }

		public string Title { get; private set; }

		public DateTime Date { get; private set; }

        private bool? _isCompleted;
        public bool? IsCompleted
		{
		    get { return _isCompleted; }
            set { SetProperty(ref _isCompleted, value);}
		}

		public bool IsActive { get; private set; }

		public bool IsToday { get; private set; }

		public bool IsHidden { get; private set; }

        /// <summary>
        /// Active days use the green style and others the gray one.
        /// </summary>
        public XStyle DateStyle => IsActive ? DateActiveStyle : DateInactiveStyle;
    }


    public class GoalMonthModel : MvxNotifyPropertyChanged
    {
        public List<GoalDayModel> Days { get; private set; }

        public ICommand TrackCommand { get; set; }

        /// <summary>
        /// Lays the month out as a grid that starts on Sunday and shows day results from the goal's
        /// history.
        /// </summary>
        public GoalMonthModel(DateTime monthDate, IUserGoalModel goal)
        {
            var trackingsOfMonth = goal.UserGoalTrackingHistory.Where(h => (h.TrackingDate.Month == monthDate.Month)).ToList();
            Month = monthDate.ToString("MMMM", CultureInfo.InvariantCulture);
            Year = monthDate.Year.ToString();
            Days = new List<GoalDayModel>();

            var mDate = new DateTime(monthDate.Year, monthDate.Month, 1);
            // Adds one padding cell per weekday before the 1st, using DayOfWeek with Sunday as 0:
            // a month starting on a Wednesday gets three blanks.
            for (var i = 0; i < (int)mDate.DayOfWeek; i++)
            {
                Days.Add(new GoalDayModel(null, false, false));
            }

            for (int i = 0; i < DateTime.DaysInMonth(monthDate.Year, monthDate.Month); i++)
            {
                var targetDate = mDate.AddDays(i);

                var track = trackingsOfMonth.FirstOrDefault(x => x.TrackingDate.Date == targetDate.Date);

                // An ended goal has no active days. Otherwise, a day is active if it has a
                // tracking entry or lies between the start date and now; since targetDate is
                // midnight, today counts.
                var isActive = !goal.EndDate.HasValue && (track != null || (goal.StartDate.Date <= targetDate && targetDate <= DateTime.Now));
                // Null for untracked days, so the cell can tell "not tracked" apart from a
                // negative result.
                bool? isCompleted = track?.Completed;

                Days.Add(new GoalDayModel(targetDate, isActive, isCompleted));
            }
        }

        public string Month { get; }
        public string Year { get; }

        public XStyle WeekStyle => GoalWeekModel.WeekIndicatorStyle;
        public XStyle MonthStyle => GoalCalendarViewModel.MonthItemTextStyle;
        public XStyle YearStyle => GoalCalendarViewModel.YearItemTextStyle;
    }

    /// <summary>
    /// One weekday label in the calendar header row, all sharing the same static style.
    /// </summary>
    public class GoalWeekModel : MvxNotifyPropertyChanged
    {
        public GoalWeekModel(string title)
        {
            Title = title;
        }

		public string Title { get; private set; }

        public static XStyle WeekIndicatorStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            LineHeight = 18,
        };
	    public XStyle Style => WeekIndicatorStyle;
    }
}
