/*
 * Lazily turns a sequence into one MovingAverage.Current value per input, pushing each number (or
 * the number picked by the selector) before yielding.
 */
using System;
using System.Collections.Generic;

namespace ALBEVAN.MyPlan.ActivityUtil.Calculators
{
    internal static class MovingAverageExtensions
    {
        public static IEnumerable<double> MovingAverage<T>(this IEnumerable<T> inputStream, Func<T, double> selector, int period)
        {
            // A fresh MovingAverage is created each time the result is enumerated, so a second
            // enumeration starts over rather than continuing from earlier values.
            var ma = new MovingAverage(period);
            foreach (var item in inputStream)
            {
                ma.Push(selector(item));
                yield return ma.Current;
            }
        }

        public static IEnumerable<double> MovingAverage(this IEnumerable<double> inputStream, int period)
        {
            var ma = new MovingAverage(period);
            foreach (var item in inputStream)
            {
                ma.Push(item);
                yield return ma.Current;
            }
        }
    }
}
