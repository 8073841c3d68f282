using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitTotalsMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var totalsMesg = new TotalsMesg(rawMessage);

            /* If Total Calories is specified by the device, it overrides any existing calorie information we have */
            if (totalsMesg.GetCalories() != null)
            {
                /* Create important detail with device's reported value */
                var calorieDetails = new CaloricDetail
                {
                    TotalCalories = (int) totalsMesg.GetCalories()
                };

                // This replaces any calorie detail already stored under "calories".
                activity.Details["calories"] = calorieDetails;
            }
        }
    }
}
