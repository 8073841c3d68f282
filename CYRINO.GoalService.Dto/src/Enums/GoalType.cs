/*
 * Kinds of goal; Unspecified is zero, so an unset value reads as Unspecified.
 */
namespace CYRINO.GoalService.Dto.Enums
{
    public enum GoalType
    {
        Unspecified = 0,
        Behavior = 1,
        Outcome = 2,
        Physical = 3,
        FreeForm = 4
    }
}
