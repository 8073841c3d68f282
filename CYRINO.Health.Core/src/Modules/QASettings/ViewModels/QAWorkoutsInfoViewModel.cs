/*
 * Shows QA workout logs and the workout data state, and appends new workout logs as they arrive.
 * Initialize loads the logs with the workout tag, adds a line with the service's data state, then
 * registers this view model as the logger's listener. OnFinished removes the listener by setting
 * it to null. The order matters because the statistics line is added to Source, which must already
 * be loaded.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Logging;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QAWorkoutsInfoViewModel : AlbevanViewModel, IQaLogListener
    {
        private readonly IWorkoutService _workoutService;

        /// <summary>
        /// Gray text on a transparent background in every state, in RobotoSlab regular at size 16.
        /// </summary>
        public virtual XStyle Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray10,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Font = FontType.RobotoSlab_Regular,
            Size = 16,
        };

        public QAWorkoutsInfoViewModel(IWorkoutService workoutService)
        {
            _workoutService = workoutService;

            this.DisplayTitle = "Workouts Info";
        }

        private IList<QaLogItem> _source;

        public IList<QaLogItem> Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        public bool QaLoggerOn
        {
            get { return QaLogger.IsEnabled; }
            // Reads and switches the logger's static on/off state directly.
            set { QaLogger.EnableQaLogger(value); }
        }

        public override Task Initialize()
        {
            Source = QaLogger.Instance.GetLogs("WorkoutLogsTag");
            SetWorkoutsStaticstics();
            QaLogger.Instance.SetLogsListener(this);
            return base.Initialize();
        }

        public override void OnFinished()
        {
            QaLogger.Instance.SetLogsListener(null);
            base.OnFinished();
        }

        private void SetWorkoutsStaticstics()
        {
            var statBuilder = new StringBuilder();
            var trainingDataState = _workoutService.DataStateInfo;

            statBuilder.AppendLine($"Workout Data State: {trainingDataState}");

            // Added at Error level under "no tag", as one log item in the same list.
            Source.Add(new QaLogItem(statBuilder.ToString(), LogLevel.Error, "no tag"));
        }

        public void OnNewLog(QaLogItem logItem)
        {
            // Only items tagged "WorkoutLogsTag" are kept; the list is then announced as changed
            // so the view refreshes.
            if (logItem.Tag == "WorkoutLogsTag")
            {
                Source.Add(logItem);
                RaisePropertyChanged(() => Source);
            }
        }
    }
}
