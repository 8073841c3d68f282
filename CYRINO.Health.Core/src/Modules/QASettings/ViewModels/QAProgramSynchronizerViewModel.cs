/*
 * Shows the QA log entries tagged with the ProgramSynchronizer logger tag and keeps the list live
 * while the screen is open. Initialize registers this view model as the QaLogger listener and
 * loads the existing entries for that tag. OnNewLog then appends each matching entry. OnFinished
 * unregisters by passing null, so the logger stops calling a closed screen.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Modules.QASettings.Services;
using System.Collections;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Programs;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QAProgramSynchronizerViewModel : AlbevanViewModel, IQaLogListener
    {
        private IList<QaLogItem> _source;
        private bool _isRefreshing;

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }



        /// <summary>
        /// Text style: gray text on a transparent background in every state; only the disabled text
        /// color differs.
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

        public QAProgramSynchronizerViewModel()
        {
            DisplayTitle = "Program Synchronizer";
        }


        public IList<QaLogItem> Source
        {
            get => _source;
            set => SetProperty(ref _source, value);
        }

        /// <summary>
        /// Reads and sets the logger's global enabled state. The setter raises no property change.
        /// </summary>
        public bool  TraceOn
        {
            get => QaLogger.IsEnabled;
            set =>  QaLogger.EnableQaLogger(value);            
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            QaLogger.Instance.SetLogsListener(this);
            Source = QaLogger.Instance.GetLogs(ProgramSynchronizer.ProgramSynchronizerLoggerTag);
            return base.Initialize();
        }

        public override void OnFinished()
        {
            QaLogger.Instance.SetLogsListener(null);
            base.OnFinished();
        }

        public void OnNewLog(QaLogItem logItem)
        {
            // The logger reports every tag to its listener, so other tags are dropped here.
            if(logItem.Tag == ProgramSynchronizer.ProgramSynchronizerLoggerTag)
            {
                Source.Add(logItem);
                // Source is an IList that does not notify on Add, so the change is raised
                // manually.
                RaisePropertyChanged(() => Source);
            }
           
        }
    }
}
