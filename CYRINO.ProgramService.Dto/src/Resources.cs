/*
 * Central message text for request errors, split into two groups. ParameterException holds
 * messages for inputs that are absent or malformed, and ValidationException holds messages for
 * inputs that break a rule. Parameter messages are built from a field label each time they are
 * read, while validation messages are fixed constants.
 */
using System;

namespace CYRINO.ProgramService.Dto
{
    public static class Resources
    {
        public static class Messages
        {
            public static class ParameterException
            {
                /// <summary>
                /// Each property passes a label to Message. For example, PROGRAM_NAME_INVALID
                /// yields "Program Name is missing or invalid", and a new string is formatted on
                /// every read.
                /// </summary>
                public static string PROGRAM_NAME_INVALID { get { return Message("Program Name"); } }

                public static string PROGRAM_OPTIONS_INVALID { get { return Message("Program Options"); } }

                public static string PROGRAM_DATE_RANGE_FIELD_LIST_INVALID { get { return Message("Date Range Field List"); } }

                public static string PROGRAM_DATE_RANGE_START_DATE_INVALID { get { return Message("Date Range Start Date"); } }

                public static string PROGRAM_DATE_RANGE_END_DATE_INVALID { get { return Message("Date Range End Date"); } }

                public static string PROGRAM_ADMIN_MANAGER_CONTEXT_INVALID { get { return Message("Program Context"); } }

                public static string PROGRAM_AUDIENCE_INVALID { get { return Message("Audiences"); } }

                public static string PROGRAM_PRODUCT_ID_LIST { get { return Message("Product Id List"); } }

                /// <summary>
                /// Only the label varies, so changing this format changes every parameter message
                /// at once.
                /// </summary>
                private static string Message(string name)
                {
                    return String.Format("{0} is missing or invalid", name);
                }
            }

            /// <summary>
            /// Compile-time constants are copied into any code that references them when that code
            /// is built. Editing a value here takes effect in other assemblies only after they are
            /// rebuilt.
            /// </summary>
            public static class ValidationException
            {
                public const string PROGRAM_NAME_DUPLICATE = "Program Name must be unique";

                /// <summary>
                /// The 5 and 100 bounds appear only in this text, so the length check that reports
                /// it must use the same numbers.
                /// </summary>
                public const string PROGRAM_NAME_LENGTH = "Program Name must be between 5 and 100 characters";

                public const string PROGRAM_TYPE_INVALID = "Invalid program type";

                public const string PROGRAM_DATE_RANGE_REQUIRED = "At least one date range is required";

                public const string PROGRAM_START_DATE_IN_PAST = "Start Date must be in the future";

                public const string PROGRAM_END_DATE_BEFORE_START_DATE = "End Date must be after the start date";

                public const string PROGRAM_DATE_RANGE_TYPE_MISSING =
                    "Date Range Type does not exist in date ranges";

                public const string PROGRAM_AUDIENCE_REQUIRED = "At least one audience is required";

                public const string PROGRAM_AUDIENCE_SELECTION_INVALID = "Selected Audience is invalid";

                public const string PROGRAM_PRODUCT_LIST_EMPTY = "At least one Product Id is required";

                public const string PROGRAM_PRODUCT_ID_INVALID = "Product Id is invalid";

                public const string PROGRAM_ID_INVALID = "Program does not exist";
            }
        }
    }
}
