/*
 * Lets a caller get a CaloricDetail without knowing which calorie calculator produced it.
 */
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Calories
{
    public interface ICalorieCalculator
    {
        CaloricDetail CalculateCalories();
    }
}
