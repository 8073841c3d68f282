/*
 * Builds y-axis labels for a chart from its largest value. The result is a descending list of
 * dividerCount whole numbers, top label first, one step apart, with zero not included.
 */
using System;
using System.Collections.Generic;

namespace CYRINO.Health.Core.Helpers
{
    public static class ChartViewHelper
    {
        public static List<int> GetYBasisValues(double maxValue, int dividerCount = 3)
        {
            var ceilingValue = Math.Ceiling(maxValue); // rounding up the max value for convenient division
            var stepValue = Math.Ceiling(ceilingValue / dividerCount); // average step, will be rounded to *5 if input value is too big
            double columnMaxValue;

            // Worked cases for dividerCount 3: a max of 2.3 gives 3,2,1 and 4.2 gives 5,3,1. A max
            // of 20 gives step 7 and 21,14,7. A max of 100 gives step 34, which is above 15, so
            // the labels become 105,70,35.
            if (ceilingValue <= 3)
            {
                columnMaxValue = 3;
                stepValue = 1;
            }
            else if (ceilingValue <= 5)
            {
                columnMaxValue = 5;
                stepValue = 2;
            }
            else if (stepValue > 15)
            {
                columnMaxValue = GetClosestUpperValueMultipleOf(ceilingValue, 15);
                stepValue = GetClosestUpperValueMultipleOf(stepValue, 5);
            }
            else 
            {
                columnMaxValue = stepValue * dividerCount; // not rounding for smaller numbers, so output looks more intuitive
            }

            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, dividerCount), x => (int)(columnMaxValue - x * stepValue)));
        }

        public static double GetClosestUpperValueMultipleOf(double targetValue, int multipleOf)
        {
            // Remainders within 0.01 count as exact, so 45 with 15 stays 45, while 100 with 15
            // becomes 100 + (15 - 10) = 105.
            if (Math.Abs(targetValue % multipleOf) > 0.01)
            {
                return targetValue + (multipleOf - (targetValue % multipleOf));
            }

            return targetValue;
        }
    }
}
