/*
 * A typed piece of activity detail that can derive its own fields from the whole Activity.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public interface IActivityDetail
    {
        string Type { get; }
        void CalculateFields(Activity activity);
    }
}
