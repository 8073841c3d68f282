/*
 * Program kinds numbered from zero, so Content is the default.
 */
namespace CYRINO.ProgramService.Dto
{
    public enum ProgramTypes
    {
        Content = 0,
        Challenge = 1,
        Collection = 2
    }
}
