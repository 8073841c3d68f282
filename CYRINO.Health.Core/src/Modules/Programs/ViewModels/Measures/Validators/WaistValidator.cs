/*
 * Allows waist values from 1.0 to 99.9, typed as one or two digits with at most one decimal, e.g.
 * "85.5".
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators
{
    public class WaistValidator : BaseMeasureValidator
    {
        public override decimal MinValue => 1.0M;
        public override decimal MaxValue => 99.9M;
        public override string Pattern => "^[0-9]{1,2}([.][0-9]?)?$";        
    }
}
