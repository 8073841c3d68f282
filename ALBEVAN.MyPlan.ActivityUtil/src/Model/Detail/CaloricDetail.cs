/*
 * Activity detail stored under the "calories" key, with a required total and an optional fat and
 * carbohydrate split; CalculateFields derives nothing.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.Detail
{
    public class CaloricDetail : IActivityDetail
    {
        public const string KEY = "calories";
        public string Type { get { return KEY; } }

        public int? FatCalories { get; set; }
        public int? CarbCalories { get; set; }
        public int TotalCalories { get; set; }

        public void CalculateFields(Activity activity)
        {
            
        }
    }
}
