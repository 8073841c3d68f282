/*
 * Maps a power value to a speed as the sum of two terms, each of which rises with power and then
 * levels off.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Calculators
{
    public static class BikeCalculator
    {
        public static double CalculateSpeed(double power)
        {
            return 13.26 * power / (18.1 + power) + 38.88 * power / (586.6 + power);
        }
    }
}
