/*
 * Holds shared settings and limits as static members: identifiers for a heart-rate service and its
 * measurement characteristic, ranges for heart rate, age and the AT value, name length, refresh
 * intervals, workout data sizes, tag names and an error code. Members with a setter can be changed
 * at run time by any caller; the rest are fixed.
 */
namespace CYRINO.Health.Core
{
	public static class Constants
	{
		/// <summary>
		/// Stands in texts for the number that replaces it.
		/// </summary>
		public const string numReplacementString = "#num#";
	    public static double MonthsBetweenRequest { get; set; } = 4;
		/// <summary>
		/// The ushort values below are the short forms written inside the matching 128-bit UUID
		/// strings (0x2A37 in HEART_RATE_MEASUREMENT, 0x180d in ServiceUUIDString), so each pair
		/// must change together.
		/// </summary>
		public static string HEART_RATE_MEASUREMENT { get; } = "00002a37-0000-1000-8000-00805f9b34fb";
		public static ushort ServiceUUID { get; } = 0x180d;
		public static string ServiceUUIDString { get; } = "0000180d-0000-1000-8000-00805f9b34fb";
		public static ushort HeartRateMeasurementCharacteristicUUID { get; } = 0x2A37;
		public static int MINIMUM_HEART_RATE { get; } = 40;
		public static readonly int MAXIMUM_HEART_RATE = 220;
		public static readonly int MINIMUM_AGE = 1;
		public static readonly int MAXIMUM_AGE = 170;
		/// <summary>
		/// These copy the heart-rate limits, 40 and 220. Static initializers run top to bottom, so
		/// these must stay below the values they read, or they would get 0.
		/// </summary>
		public static readonly int MINIMUM_AT = MINIMUM_HEART_RATE;
		public static readonly int MAXIMUM_AT = MAXIMUM_HEART_RATE;
		public static readonly int ZONES_COUNT = 5;
		public static readonly int MAXIMUM_NAME_LENGTH = 30;
		public static readonly int UPDATE_THRESHOLD = 7;

        public static int ExpiryTimeSSOID { get; set; } = 60;
        public static int FrequencyMembershipUpdateTime { get; set; } = 10;
        public static int FrequencyMessagesUpdateTime { get; set; } = 10;
        public static int WorkoutDetailsDesiredHrDataSize { get; } = 2000;
        public static int WorkoutDetailsDesiredLocDataSize { get; } = 1000;

		public static string EQUIPMENT_TAG_NAME { get; } = "Equipment";
		public static string DIFFICULTY_TAG_NAME { get; } = "Difficulty";
		public static string MUSCLE_GROUP_TAG_NAME { get; } = "Muscle Group";

        public static readonly int ResourceUnavailableErrorCode = -1008;

	    public static readonly int DelayToPlayAddingCalculatedItemsAnimationMs = 550;
    }

}
