/*
 * Pairs one heart rate with a fat percentage.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class ZoneDataPoint
    {
        public int HeartRate { get; set; }

        public decimal FatPercent { get; set; }
    }
}
