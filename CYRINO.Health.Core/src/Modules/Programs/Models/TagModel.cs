/*
 * Wraps one tag string, stored as given, as a read-only ITagModel.
 */
namespace CYRINO.Health.Core.Modules.Programs.Models
{
	public class TagModel : ITagModel
	{
		public string Text { get; }

		public TagModel(string tag)
		{
			Text = tag;
		}
	}
}
