/*
 * Carries the settings for one piece of session content: its ContentType, category, name,
 * description and help text, URI, post-action prompt and cheer, order, duration and inactive date.
 */
using System;

namespace CYRINO.ProgramService.Dto.Admin
{
    public class SessionContentRequest
    {
        public ContentType ContentType { get; set; }

        public string ContentCategory { get; set; }

        public string ContentName { get; set; }

        public string ContentDescription { get; set; }

        public string ContentHelp { get; set; }

        public string ContentUri { get; set; }

        public string PostActionPrompt { get; set; }

        public string PostActionCheer { get; set; }

        public int? OrderBy { get; set; }

        /// <summary>
        /// The duration is optional: interval and value are both nullable, and DurationText can
        /// hold a written form.
        /// </summary>
        public DurationInterval? DurationInterval { get; set; }

        public int? DurationValue { get; set; }

        public string DurationText { get; set; }

        public DateTime? InactiveDate { get; set; }
    }
}
