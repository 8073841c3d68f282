using System;

namespace CYRINO.Health.Core.Modules.Programs.Models.Abstractions
{
	/// <summary>
	/// Model to store program home tile informaton
	/// </summary>
	public interface IProgramHomeTileInfo
	{
		/// <summary>
		/// Plain settable data used to build a home screen tile.
		/// </summary>
		Guid ProgramId { get; set; }
		string ProgramName { get; set; }
		string ProgramNameSmall { get; set; }
		string ImageUrl { get; set; }
		string MarketingText1 { get; set; }
		string MarketingText2 { get; set; }
	}
}
