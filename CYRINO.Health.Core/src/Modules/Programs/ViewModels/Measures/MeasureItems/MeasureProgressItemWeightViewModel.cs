/*
 * Opens the weight measurement history when this progress item is tapped. ClickCommand packs the
 * program and status ids, name, info link and edit flag into a MeasureHistoryParameter. It then
 * navigates to MeasureHistoryWeightViewModel, whose base Initialize reads those fields.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.MeasureItems
{
    public class MeasureProgressItemWeightViewModel : BaseMeasureProgressItemViewModel
    {
        public MeasureProgressItemWeightViewModel(IMeasurementModel measurements, IUserProgramStatusInfoModel statusInfo) : base(measurements, statusInfo)
        {
        }

        /// <summary>
        /// Each read returns a new command; the parameter takes the property values current at tap
        /// time.
        /// </summary>
        public override ICommand ClickCommand
        {
            get
            {
                return new AlbevanCommand(() =>
                {
                    var parameterToPass = new BaseMeasureHistoryViewModel.MeasureHistoryParameter(ProgramId, UserProgramStatusId)
                    {
                        Name = Name,
                        MeasureInfoWebUrl = MeasureInfoWebUrl,
                        IsEditEnabled = IsEditMeasureEnabled,
                    };
                    NavigationService.Navigate<MeasureHistoryWeightViewModel, BaseMeasureHistoryViewModel.MeasureHistoryParameter>(parameterToPass);
                });
            }
        }
    }
}
