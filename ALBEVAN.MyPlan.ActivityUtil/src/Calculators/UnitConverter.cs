/*
 * Converts between feet, miles and kilometres, and between speed units, by multiplying or dividing
 * by fixed factors.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Calculators
{
    public static class UnitConverter
    {
        public static double FeetPerSecondToMilesPerHour(double feetPerSecond)
        {
            // This factor and the one below are rounded separately, so converting there and back
            // multiplies by about 0.99999996 rather than exactly 1.
            return feetPerSecond * 0.681818;
        }

        public static double MilesPerHourToFeetPerSecond(double milesPerHour)
        {
            return milesPerHour * 1.466667;
        }

        public static double MilesPerHourToMetersPerSecond(double milesPerHour)
        {
            return milesPerHour * 0.44704;
        }

        public static double MetersPerSecondToMilesPerHour(double metersPerSecond)
        {
            // Divides by the same 0.44704 that the opposite conversion multiplies by, so these two
            // round-trip apart from floating-point rounding.
            return metersPerSecond / 0.44704;
        }

        public static double FeetToMiles(double feet)
        {
            return feet / 5280.0;
        }

        public static double MilesToKilometers(double miles)
        {
            return miles * 1.609340;
        }
    }
}
