/*
 * A decimal Min and Max pair; no ordering between the two is enforced.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public class ZoneDataRange
    {
        public decimal Min { get; set; }
        public decimal Max { get; set; }
    }
}
