/*
 * Sets up the shared measure-history screen for body weight. It gives the base class the Weight
 * type and a weight validator. Its info-tracking override logs a weight-labelled action under the
 * base class's AnalyticsTitle.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures
{
    public class MeasureHistoryWeightViewModel : BaseMeasureHistoryViewModel
    {
        protected override MeasurementType MeasureType => MeasurementType.Weight;
        /// <summary>
        /// A new WeightValidator is built on each access, since the property is expression-bodied.
        /// </summary>
        protected override BaseMeasureValidator Validator => new WeightValidator();

        public MeasureHistoryWeightViewModel(IProgramsManager manager, IWebOpener webOpener)
            : base(manager, webOpener) { }

        protected override void TrackInfoAnalitics()
        {
            AnalyticsEx.TrackAction("Button: Weight Info", AnalyticsTitle);
        }
    }
}
