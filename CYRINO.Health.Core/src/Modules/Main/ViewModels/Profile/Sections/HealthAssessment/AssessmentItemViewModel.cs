/*
 * Row inviting the user to take the health assessment: fixed copy, a button label and a form icon
 * chosen by platform. It sets no command, so the base's do-nothing command stays until a caller
 * assigns one.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.HealthAssessment
{
    public class AssessmentItemViewModel : BaseListItemWithTitleViewModel
    {
        public AssessmentItemViewModel() : base()
        {
            Title = "Your Health Assessment";
            Text  = "Tell us about yourself! If we can learn a little bit about you, it’ll help us personalize your content.";
            ButtonText = "Take Assessment";
            IconName = AppRes.Platform == PlatformType.Android ? "ic_profile_form" : "icon_form";
        }
    }
}
