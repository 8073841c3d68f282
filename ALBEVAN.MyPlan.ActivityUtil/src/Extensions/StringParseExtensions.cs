/*
 * Parses a string to an int, returning null rather than throwing when parsing fails.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Extensions
{
    internal static class StringParseExtensions
    {
        public static int? ParseInt32(this string s)
        {
            int result;

            if (int.TryParse(s, out result))
            {
                return result;
            }

            return null;
        }
    }
}
