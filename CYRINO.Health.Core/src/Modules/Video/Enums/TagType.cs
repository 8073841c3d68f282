namespace CYRINO.Health.Core.Modules.Video.Enums
{
	/// <summary>
	/// Video Content Tag Type
	/// </summary>
	public enum TagType
	{
		/// <summary>
		/// Tag with Category info
		/// </summary>
		Category,

		/// <summary>
		/// Tag with Instructor info
		/// </summary>
		Instructor
	}
}
