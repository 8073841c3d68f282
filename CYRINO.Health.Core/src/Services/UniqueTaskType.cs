namespace CYRINO.Health.Core.Services
{
	/// <summary>
	/// Holds string keys that name unique task types, grouped into regions for training data and
	/// membership, program center, coaching, health assessment and goal data. Each value is a const
	/// string identical to its field name, including the HealthAssesment spelling, so the key and
	/// the identifier read the same. Because they are const, the values are compiled into every
	/// caller. Renaming a value therefore takes effect only when those callers are rebuilt.
	/// </summary>
	public static class UniqueTaskType
	{
		#region Public Fields

		public const string DownloadTrainingData = "DownloadTrainingData";
		public const string GetMembership = "GetMembership";

		#endregion Public Fields

		#region Program Center

		public const string PreparePrograms = "PreparePrograms";
		public const string LoadProgramsList = "LoadProgramsList";
		public const string LoadUserProgramStatus = "LoadUserProgramStatus";
		public const string LoadProgramDetails = "LoadProgramDetails";
		public const string PrepareProgramsCache = "PrepareProgramsCache";

		#endregion

		#region Coaching

		public const string UpdateCoaching = "UpdateCoaching";

		#endregion

		#region Health Assessment

		public const string HealthAssesment = "HealthAssesment";

		public const string HealthAssesmentQuestionaryForm = "HealthAssesmentQuestionaryForm";

		#endregion Health Assessment

		#region Goal Data

		public const string GoalData = "GoalData";

		public const string UserGoalData = "UserGoalData";

		#endregion
	}
}
