namespace CYRINO.Health.Core.Modules.Programs.Services.Entities.Db
{
	/// <summary>
	/// State of entry for active Session Content in database
	/// </summary>
	public enum ActiveSessionGroupItemState
	{
		/// <summary>
		/// None means no voting is pending for the item.
		/// </summary>
		None,
		ShouldVote,
		Voted
	}
}
