/*
 * Sets the activity description from the sport message's name when one is present, and sets its
 * type from sport and sub-sport, reading a missing sub-sport as 0.
 */
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitSportMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var sportMesg = new SportMesg(rawMessage);

            if (sportMesg.GetName() != null && sportMesg.GetName().Length != 0)
            {
                activity.Description = System.Text.Encoding.UTF8.GetString(sportMesg.GetName(), 0,
                    sportMesg.GetName().Length);
            }

            // Type is always overwritten here, so whichever of this handler and the session
            // handler runs last decides it.
            if (sportMesg.GetSport() != null)
            {
                activity.Type = ActivityType.FromFitSportAndSubSport((byte)sportMesg.GetSport(), (byte) (sportMesg.GetSubSport() ?? 0));
            }
            else
            {
                activity.Type = ActivityType.Unknown;
            }
        }
    }
}
