/*
 * A generic pair of an identifier, whose type is chosen by T, and display text.
 */
namespace CYRINO.ProgramService.Dto.Admin
{
	public class ListResponse<T>
	{
		public T Id { get; set; }

		public string Value { get; set; }
	}
}
