/*
 * Formats a pace in seconds per mile as minutes and two-digit seconds, e.g. "7:07 min/mi".
 */
using System;

namespace CYRINO.Health.Core
{
    public static class PaceCalculateHelper
    {
        public static string PaceToMinSec(double paceSecondsPerMile)
        {
            // paceSecondsPerMile = 427

            var paceSecondsPerMileRounded = Math.Round(paceSecondsPerMile); // 427


            var minutes = Math.Truncate(paceSecondsPerMileRounded / 60); // 7

            var seconds = Math.Round(paceSecondsPerMileRounded - (minutes * 60)); // 7


            return String.Format("{0}:{1:00} min/mi", minutes, seconds);
        }
    }
}
