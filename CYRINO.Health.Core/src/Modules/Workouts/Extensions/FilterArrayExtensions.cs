/*
 * Converts filter values between comma-separated strings, string arrays and int arrays, with ','
 * between items and '_' separating an optional prefix from an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRINO.Health.Core.Modules.Workouts.Extensions
{
    public static class FilterArrayExtensions
    {
        public static readonly char Separator = ',';
        public static readonly char PrefixDelimiter = '_';

        public static string ToCommaSeparatedString(this string[] array)
        {
            // A null array gives an empty string, while the List overload below gives null for a
            // null list.
            if (array == null)
            {
                return string.Empty;
            }
            string result = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                result += $"{array[i]}{Separator}";
            }

            // ["a","b"] builds "a,b," and trimming gives "a,b"; TrimEnd removes every trailing
            // separator, so ["a",""] also ends up as "a".
            return result.TrimEnd(Separator);
        }

        public static string ToCommaSeparatedString(this List<string> list)
        {
            if (list == null)
            {
                return null;
            }
            var array = list.ToArray();
            if (array == null)
            {
                return null;
            }
            return array.ToCommaSeparatedString();
        }

        /// <summary>
        /// Expects a non-null array. Items that fail to parse are dropped rather than added as
        /// zero.
        /// </summary>
        public static int[] ToIntArray(this string[] arr)
        {
            List<int> list = new List<int>();

            for (int i = 0; i < arr.Length; i++)
            {
                int id = 0;

                var splitted = arr[i].Split(new[] { PrefixDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                // "cat_12" splits into two parts and yields 12, and "7" has no delimiter and is
                // parsed whole. "a_b_3" splits into three parts, so the whole item is parsed and
                // skipped. "_5" loses its empty entry, leaving one part, so "_5" is parsed and
                // skipped.
                var value = splitted.Length == 2 ? splitted[1] : arr[i];

                if (int.TryParse(value, out id))
                {
                    list.Add(id);
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Null returns null, but a string with no non-empty items makes ToStringArray return null,
        /// and an empty array is then returned.
        /// </summary>
        public static int[] ToIntArray(this string value)
        {
            if (value == null)
            {
                return null;
            }
            string[] arr = value.ToStringArray();

            // "1,,2" gives [1,2], and ",," has no items, so an empty array is returned.
            return arr == null ? new int[0] : arr.ToIntArray();
        }

        public static string[] ToStringArray(this string value)
        {
            // Empty entries are removed, so consecutive or trailing commas add nothing; a null
            // value throws here.
            string[] arr = value.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length == 0)
            {
                return null;
            }
            return arr;

        }
    }
}
