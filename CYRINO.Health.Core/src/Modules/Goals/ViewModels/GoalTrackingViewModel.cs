/*
 * Dialog that asks whether the user met a goal on a given day and records the answer. The caller
 * passes the day model and the user goal id. Each answer method logs an analytics action and sends
 * the answer and date to the user goal data manager. It updates IsCompleted on the shared day
 * model only when the manager returns a goal. The dialog also exposes the text styles and captions
 * the view binds to, and cancel just closes it.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.Models;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.ViewModels.Calendar;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Goals.ViewModels
{
	public class GoalTrackingViewModel : AlbevanViewModel<GoalTrackingViewModel.Parameters>
    {
        public class Parameters : AlbevanViewModelParameter
        {
            public GoalDayModel TrackingDayModel { set; get; }
            public Guid UserGoalId { set; get; }
        }


        private readonly IGoalService _goalService;

        /// <summary>
        /// Shared by all instances. The same gray is used for normal, pressed and disabled text, so
        /// the message never changes color.
        /// </summary>
        public static readonly XStyle MessageTextStyle = new XStyle()
        {
            Font = FontType.RobotoSlab_Regular,
            Size = 21,
            Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
		};

		public static readonly XStyle CancelStyle = new XStyle()
		{
			Font = FontType.System_Regular,
			Size = 14,
			LetterSpacing = 0.5f,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
		};

        public string Title => "Did you complete \nyour goal this day?";
        
        /// <summary>
        /// The captions come from the tracking model's messages for the true and false answers.
        /// </summary>
        public string PositiveActionTitle => UserGoalTrackingModel.GetGoalMessage(true);

        public string NegativeActionTitle => UserGoalTrackingModel.GetGoalMessage(false);

        private ICommand _cancelCommand;
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new AlbevanCommand(CloseScreen));

        public GoalTrackingViewModel(IGoalService goalService)
        {
            _goalService = goalService;
        }

        public void CloseScreen()
        {
            // The close task is not awaited, so this method returns before navigation finishes.
            NavigationService.Close(this);
        }

        /// <summary>
        /// Neither answer closes the dialog; closing is left to CloseScreen.
        /// </summary>
        public void OnYesSelected()
        {
            AnalyticsEx.TrackAction("Track Goal Yes", AnalyticsTitle);
            var userGoal = _goalService.GetCurrentUserGoalDataManager()
                                       .TrackUserGoal(Parameter.UserGoalId, true, Parameter.TrackingDayModel.Date);
            // A null result means nothing was recorded, so the day model is left as it was.
            // Otherwise the change is made on the object the caller passed in, so the caller sees
            // it without a return value.
            if (userGoal != null)
            {
                Parameter.TrackingDayModel.IsCompleted = true;
            }
        }

        public void OnNoSelected()
        {
            AnalyticsEx.TrackAction("Track Goal No", AnalyticsTitle);
            var userGoal = _goalService.GetCurrentUserGoalDataManager()
                                       .TrackUserGoal(Parameter.UserGoalId, false, Parameter.TrackingDayModel.Date);
            if (userGoal != null)
            {
                // Same rule as the Yes path, but it marks the day as not completed.
                Parameter.TrackingDayModel.IsCompleted = false;
            }
        }

        public XStyle TextStyle => MessageTextStyle;
    }
}
