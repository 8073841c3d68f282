/*
 * Sets up the shared measure-history screen for body-fat percentage. It gives the base class the
 * measurement type and a body-fat validator. Its override of the info-tracking hook logs a
 * body-fat action under the base class's AnalyticsTitle.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures
{
    public class MeasureHistoryBodyFatViewModel : BaseMeasureHistoryViewModel
    {
        protected override MeasurementType MeasureType => MeasurementType.BodyFatPercentage;
        /// <summary>
        /// Expression-bodied, so every read creates a new BodyFatValidator rather than reusing one
        /// instance.
        /// </summary>
        protected override BaseMeasureValidator Validator => new BodyFatValidator();

        public MeasureHistoryBodyFatViewModel(IProgramsManager manager, IWebOpener webOpener)
            : base(manager, webOpener) { }

        protected override void TrackInfoAnalitics()
        {
            AnalyticsEx.TrackAction("Button: Body Fat Info", AnalyticsTitle);
        }
    }
}
