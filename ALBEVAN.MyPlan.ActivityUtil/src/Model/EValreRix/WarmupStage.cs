/*
 * One warmup step: its duration, its heart rate and the workload applied.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class WarmupStage
    {
        public int Duration { get; set; }

        public int HeartRate { get; set; }

        public WorkloadData WorkloadData { get; set; }
    }
}
