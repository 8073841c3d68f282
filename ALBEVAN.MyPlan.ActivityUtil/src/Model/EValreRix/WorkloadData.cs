/*
 * A workload amount with its unit as free text; Incline is optional.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class WorkloadData
    {
        public decimal Workload { get; set; }

        public string WorkloadUnit { get; set; }

        public decimal? Incline { get; set; }
    }
}
