/*
 * Replaces the activity's performer with the user profile's nickname, decoded as UTF-8, and its
 * age, leaving either one null when the message lacks it.
 */
using System.Text;
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit
{
    public class FitUserProfileMessageHandler : IFitMessageHandler
    {
        public void OnMessage(Mesg rawMessage, Activity activity)
        {
            var userProfileMesg = new UserProfileMesg(rawMessage);

            // A new performer object is made for each message, so values from an earlier profile
            // message are not kept.
            activity.Performer = new ActivityPerformer
            {
                Nickname = userProfileMesg.GetFriendlyName() != null
                    ? Encoding.UTF8.GetString(userProfileMesg.GetFriendlyName(), 0,
                        userProfileMesg.GetFriendlyName().Length)
                    : null,
                Age = (userProfileMesg.GetAge() != null)
                    ? (int) (userProfileMesg.GetAge())
                    : (int?) null
            };
        }
    }
}
