/*
 * Final wizard step: takes the serialized zones from the previous step, lets the user name the
 * profile, and saves it as a custom metabolic profile. Initialize must run before Finish, because
 * it fills the zone list from the navigation parameter. Finish stores the profile, publishes a
 * change message, and asks navigation to replace the wizard's first step with the zone profile
 * overview.
 */
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard
{
    public class ZoneProfileSaveViewModel : AlbevanViewModel<ZoneProfileSaveViewModel.ZoneProfileParametr>
    {
        private readonly IMvxMessenger _messenger;
        private readonly IWorkoutDataManager _dataManager;
        private List<ZoneModel> _zones;

        private string _name;
		public string Name
		{
			get
			{
                return _name;
			}

			set
			{
                // Null becomes an empty string and leading whitespace is removed, so a name made
                // only of spaces ends up empty and CanProceed turns false; trailing spaces are
                // kept.
                value = (value ?? "").TrimStart();
                // The setter and CanProceed both measure with the CharsSubstring and CharsLength
                // extensions, so the limit and the check count length the same way.
                _name = value.CharsSubstring(Constants.MAXIMUM_NAME_LENGTH);

                RaisePropertyChanged(() => Name);
                // CanProceed is computed from Name, so its change is raised here as well.
                RaisePropertyChanged(() => CanProceed);
			}
		}

		public bool CanProceed
		{
			get
			{
                return Name.CharsLength() > 0 &&
                    Name.CharsLength() <= Constants.MAXIMUM_NAME_LENGTH;
			}
		}


		public ICommand FinishCommand { get; private set; }

        public ICommand BackToOverviewCommand { get; private set; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21f,
        };

        public static XStyle Body1Style { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 14f,
        };

		/// <summary>
		/// Starts from Body1Style and changes only the hint colors and the backgrounds, which
		/// become white.
		/// </summary>
		public XStyle TextFieldStyle { get; } = new XStyle(Body1Style)
        {
			Text_Hint = AppRes.ColorGuide.Gray7,
			Text_Hint_Pressed = AppRes.ColorGuide.Gray7,
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
        };

        public ZoneProfileSaveViewModel(IMvxMessenger messenger, IWorkoutDataManager dataManager)
        {
            _messenger = messenger;
            _dataManager = dataManager;

            FinishCommand = new AlbevanCommand(() =>
            {
                Finish();
            });

            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });
        }

		public override Task Initialize()
		{
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Save";
            DisplayTitle = AppRes.Strings.CreateProfile;
            // Throws if the parameter string is empty or does not hold five well-formed zones.
            _zones = HeartRateZonesSerializer.Deserialize(Parameter.Zones);

            return base.Initialize();
		}

        private void Finish()
        {
            // The entered name is stored as AssessmentType, and every profile saved here is marked
            // IsCustom with the current UTC time.
            var metabolicProfile = new MetabolicProfileModel
            {
                AssessmentDateTime = DateTime.UtcNow,
                AssessmentType = Name,
                IsCustom = true,
                Zones = _zones
            };

            _dataManager.AddMetabolicProfile(metabolicProfile);

            // Published only after AddMetabolicProfile has been called.
            _messenger.Publish(new ZoneProfilesUpdatedMessage(this));
            NavigationService.Replace<ZoneProfileWizardStepOneViewModel, ZoneProfilesOverviewViewModel>();
        }

		public class ZoneProfileParametr : AlbevanViewModelParameter
		{
			/// <summary>
			/// Holds the string built by HeartRateZonesSerializer.Serialize in
			/// ZoneProfileEnterZonesViewModel.Next.
			/// </summary>
			public string Zones { get; set; }
		}
	}
}
