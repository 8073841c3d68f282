/*
 * Sets up the shared measure-history screen for waist measurements. It gives the base class the
 * Waist type and a waist validator, and logs a waist-labelled info action under AnalyticsTitle.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures
{
    public class MeasureHistoryWaistViewModel : BaseMeasureHistoryViewModel
    {
        protected override MeasurementType MeasureType => MeasurementType.Waist;
        /// <summary>
        /// Every read returns a new WaistValidator, so no validator state carries over between
        /// reads.
        /// </summary>
        protected override BaseMeasureValidator Validator => new WaistValidator();

        public MeasureHistoryWaistViewModel(IProgramsManager manager, IWebOpener webOpener)
            : base(manager, webOpener) { }

        protected override void TrackInfoAnalitics()
        {
            AnalyticsEx.TrackAction("Button: Waist Info", AnalyticsTitle);
        }
    }
}
