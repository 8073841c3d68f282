/*
 * Seven power zones valued 1 to 7, leaving the default value 0 unnamed.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public enum PowerZoneEnum
    {
        Zone1 = 1,
        Zone2 = 2,
        Zone3 = 3,
        Zone4 = 4,
        Zone5 = 5,
        Zone6 = 6,
        Zone7 = 7
    }
}
