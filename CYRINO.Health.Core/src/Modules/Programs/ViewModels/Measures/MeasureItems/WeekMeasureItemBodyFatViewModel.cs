/*
 * Weekly body-fat entry that gives the shared measurement item a new BodyFatValidator. When its
 * info page opens, it logs an analytics action naming this class and the measure.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems
{
    public class WeekMeasureItemBodyFatViewModel : BaseMeasurementItemViewModel
    {
        public WeekMeasureItemBodyFatViewModel(IMeasurementModel measurementModel, decimal? value, int position, IToastHelper toastHelper, IWebOpener webOpener, IReachability reachability) : 
            base(measurementModel, value, position, toastHelper, webOpener, reachability, new BodyFatValidator())
        {
        }

        /// <summary>
        /// Called by the base MeasureInfoCommand only after the connection check succeeds.
        /// </summary>
        protected override void TrackInfoAnalitics()
        {
            AnalyticsEx.TrackAction($"Opened info screen for {nameof(WeekMeasureItemBodyFatViewModel)}", MeasureName);
        }
    }
}
