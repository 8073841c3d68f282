/*
 * Copies the device manufacturer id and product name from a FIT file id message onto the activity,
 * replacing any earlier values.
 */
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitFileIdMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var idMesg = new FileIdMesg(rawMessage);
            activity.ManufacturerId = idMesg.GetManufacturer().Value;
            activity.ProductName = idMesg.GetProductNameAsString();
        }
    }
}
