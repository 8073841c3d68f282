namespace CYRINO.Health.Core.Modules.Video.Services.Entity.DB
{
	/// <summary>
	/// Video Skill Level
	/// </summary>
	public enum SkillLevel
	{
		/// <summary>
		/// None
		/// </summary>
		None,

		/// <summary>
		/// Beginner
		/// </summary>
		Beginner,

		/// <summary>
		/// Intermediate
		/// </summary>
		Intermediate,

		/// <summary>
		/// Advanced
		/// </summary>
		Advanced
	}
}
