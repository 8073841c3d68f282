/*
 * Allows body fat from 0 to 100, typed as one to three digits with at most one decimal, e.g.
 * "25.5".
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators
{
    public class BodyFatValidator : BaseMeasureValidator
    {
        public override decimal MinValue => 0.0M;
        public override decimal MaxValue => 100.0M;
        public override string Pattern => "^[0-9]{1,3}([.][0-9]?)?$";        
    }
}
