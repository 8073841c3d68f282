/*
 * Plain data for the person who did the activity; Age is null when not given.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model
{
    public class ActivityPerformer
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Nickname { get; set; }
        public int? Age { get; set; }
    }
}
