
/*
 * Lists the sort choices: Newest, title and length in ascending or descending order, and a
 * separate Cancel entry.
 */
namespace CYRINO.Health.Core.Modules.Workouts.Enums
{
    public enum SortType
    {
        Newest,
        TitleAsc,
        TitleDesc,
        LengthAsc,
        LengthDesc,
        Cancel
    }
}
