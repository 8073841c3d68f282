/*
 * Defines a tag request type with no declared members.
 */
namespace CYRINO.ProgramService.Dto.Admin
{
    public class TagRequest
    {
    }
}
