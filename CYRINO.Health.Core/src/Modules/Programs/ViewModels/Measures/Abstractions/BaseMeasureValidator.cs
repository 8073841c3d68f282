/*
 * Filters text typed into a measurement field using a pattern and a range that derived validators
 * supply. Validate returns the new text when it is acceptable, empty when the field is cleared,
 * and the previous text to reject the edit.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Measures.Abstractions
{
    public abstract class BaseMeasureValidator
    {
        public abstract decimal MinValue { get; }

        public abstract decimal MaxValue { get; }

        public abstract string Pattern { get; }

        public string Validate(string current, string previous)
        {
            // Commas become dots, so either decimal separator parses under en-US.
            current = current?.Replace(",", ".");

            if (string.IsNullOrEmpty(current))
            {
                return string.Empty;
            }

            // This only checks that the pattern matches somewhere in the text; the whole current
            // string, not just the match, is parsed below.
            var matchStrNumber = Regex.Match(current, Pattern).Value;

            if (string.IsNullOrEmpty(matchStrNumber))
            {
                return previous;
            }

            var culture = new CultureInfo("en-US");

            if (decimal.TryParse(current, NumberStyles.Number, culture, out var number) &&
                IsInRange(MinValue, MaxValue, number))
            {
                return current;
            }

            return previous;
        }

        /// <summary>
        /// Accepts the bounds in either order: with min 10 and max 2, the value 5 still counts as
        /// in range.
        /// </summary>
        private bool IsInRange(decimal min, decimal max, decimal value)
        {
            return max > min
                ? value >= min && value <= max
                : value >= max && value <= min;
        }
    }
}
