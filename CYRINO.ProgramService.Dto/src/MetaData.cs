/*
 * A single key and value pair of text, with no type or validation applied.
 */
namespace CYRINO.ProgramService.Dto
{
    public class MetaData
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
