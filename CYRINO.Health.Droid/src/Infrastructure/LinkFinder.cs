/*
 * Finds the HTML anchor elements in a string and returns each one's href and its text with the
 * tags stripped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CYRINO.Health.Droid.Infrastructure
{
    public struct Occurrence
    {
        public int Start { get; set; }

        public int End { get; set; }
    }

    public struct LinkItem
    {
        public string Href { get; set; }

        public string Text { get; set; }

        public Occurrence LinkOccurence { get; set; }

        public Occurrence WordOccurence { get; set; }

        public override string ToString()
        {
            return Href + "\n\t" + Text;
        }
    }

    public static class LinkFinder
    {
        /// <summary>
        /// Non-greedy, so each match ends at the nearest &gt;. Without Singleline a dot does not
        /// match a newline, so tags that span lines are not removed.
        /// </summary>
        private static readonly Regex HtmlRegex = new Regex("<.*?>", RegexOptions.Compiled);

        public static string GetTextWithoutTags(string text)
        {
            return HtmlRegex.Replace(text, string.Empty);
        }

        public static List<LinkItem> Find(string text)
        {
            var list = new List<LinkItem>();

            // Non-greedy with Singleline, so each match runs from an opening <a to the first
            // closing </a>, even across lines.
            const string pattern = "(<a.*?>.*?</a>)";

            var allMatchingSubjects = Regex.Matches(text, pattern, RegexOptions.Singleline);
            foreach (Match match in allMatchingSubjects)
            {
                var value = match.Groups[1].Value;
                var item = default(LinkItem);

                // Only a double-quoted href is read, and Href stays null when there is none. For
                // <a href="x">Hi</a> the result is Href "x" and Text "Hi".
                var hMatch = Regex.Match(value, @"href=\""(.*?)\""", RegexOptions.Singleline);
                if (hMatch.Success)
                {
                    item.Href = hMatch.Groups[1].Value;
                }

                var textWithoutTags = GetTextWithoutTags(value);
                item.Text = textWithoutTags;

                list.Add(item);
            }

            return list;
        }
    }
}
