/*
 * Exposes the text of a tag as a read-only string.
 */
namespace CYRINO.Health.Core.Modules.Programs.Models
{
	public interface ITagModel
	{
		string Text { get; }
	}
}
