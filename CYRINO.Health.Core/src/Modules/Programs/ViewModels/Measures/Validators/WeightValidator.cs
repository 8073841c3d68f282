/*
 * Allows weight values from 1.0 to 999.9. Both parts of the pattern are optional, so "", "80." and
 * ".5" also match.
 */
using CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Validators
{
    public class WeightValidator : BaseMeasureValidator
    {
        public override decimal MinValue => 1.0M;
        public override decimal MaxValue => 999.9M;
        public override string Pattern => "^([0-9]{1,3})?([.][0-9]?)?$";        
    }
}
