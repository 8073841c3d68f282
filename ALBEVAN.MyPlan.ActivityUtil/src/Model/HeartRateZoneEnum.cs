/*
 * Five heart-rate zones valued 1 to 5, so the default value 0 is not a named zone.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public enum HeartRateZoneEnum
    {
        Zone1 = 1,
        Zone2 = 2,
        Zone3 = 3,
        Zone4 = 4,
        Zone5 = 5
    }
}
