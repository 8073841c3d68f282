namespace CYRINO.Health.Core.Modules.QASettings.Enums
{
	/// <summary>
	/// All availabble settings QA types in app
	/// </summary>
	public enum SettingsTypes
	{
		/// <summary>
		/// QA setting for Visitor section module
		/// </summary>
		VisitorPasses,

		/// <summary>
		/// QA setting for Deals section module
		/// </summary>
		Deals,

		/// <summary>
		/// QA setting for Location section module
		/// </summary>
		Locations,

		/// <summary>
		/// QA setting for LTBucks module
		/// </summary>
		LTBucksCount,

		/// <summary>
		/// QA setting for Messages module
		/// </summary>
		Messages,

		/// <summary>
		/// QA setting for SSOID access time
		/// </summary>
		SSOIDTime,

		/// <summary>
		/// QA setting for services types (mock/test/production)
		/// </summary>
		Services,

		/// <summary>
		/// QA setting for simulation of invalid credentials
		/// </summary>
		InvalidCredentials,

		/// <summary>
		/// QA setting to simulation of Inactive member
		/// </summary>
		InActiveMember,

		/// <summary>
		/// QA setting for membership updates frequency
		/// </summary>
		FrequencyMembeshipUpdates,

		/// <summary>
		/// QA setting for messages updates frequency
		/// </summary>
		FrequencyMessageUpdate,

		/// <summary>
		/// QA setting for coaching
		/// </summary>
		Coaching,

		/// <summary>
		/// QA setting for mock services status
		/// </summary>
		MockSerivicesStatus,

		/// <summary>
		/// QA setting for has health assessment
		/// </summary>
		HasHealthAssessment,

		/// <summary>
		/// QA setting for Chart
		/// </summary>
		Chart,

		/// <summary>
		/// QA setting for User Goals
		/// </summary>
		UserGoals,

		/// <summary>
		/// QA setting for Program Synchronizer
		/// </summary>
		ProgramSynchronizer,

		/// <summary>
		/// QA setting for enable logging
		/// </summary>
		QaLogs,

		/// <summary>
		/// QA setting for enable workout info list
		/// </summary>
		WorkoutsInfo,

		/// <summary>
		/// QA setting to set rating request time
		/// </summary>
		RatingRequestTime,

		/// <summary>
		/// QA setting to set url validator
		/// </summary>
		UrlValidator,

		/// <summary>
		/// QA setting to quickly change Cardio HR zone dialog
		/// </summary>
		CardioHR,

		/// <summary>
		/// QA setting to set touch id for fake user without password requirement
		/// </summary>
		TouchID,

		/// <summary>
		/// QA setting to enable analytics
		/// </summary>
		Analytics,

		/// <summary>
		/// QA setting to request rating on Android
		/// </summary>
		AndroidRequestRating,
	}
}
