/*
 * Key and value string pair attached to goals, sets, user goals and tracking entries.
 */
namespace CYRINO.GoalService.Dto.Model
{
    public class MetaData
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
