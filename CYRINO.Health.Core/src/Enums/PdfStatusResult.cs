/*
 * PDF handling result: OK, no PDF reader, or error.
 */
namespace CYRINO.Health.Core.Enums
{
	public enum PdfStatusResult
	{
		OK, 
		NoPdfReader,
		Error
	}
}
