/*
 * Callback that receives a raw FIT SDK message together with the Activity it concerns.
 */
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public interface IFitMessageHandler
    {
        void OnMessage(Mesg rawMessage, Activity activity);
    }
}
