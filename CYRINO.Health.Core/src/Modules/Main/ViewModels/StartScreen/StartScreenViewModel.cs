/*
 * Start-screen onboarding: Initialize fills Items with five pages, each with a title, text and an
 * image name chosen per platform. GetStartedCommand then sends the user to login if legal consent
 * is already approved, and to the consent screen otherwise. Items is null until Initialize runs.
 */
using Newtonsoft.Json;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Commands;
using System.Collections.Generic;
using CYRINO.Health.Core.Modules.Login.ViewModels;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Login.Services;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.StartScreen
{
	/// <summary>
	/// One onboarding page. Its title and copy styles are created per instance and are the same for
	/// every page.
	/// </summary>
	public class StartScreenItemViewModel : MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged
	{
        public string Title { get; set; }

        public string Copy { get; set; }

        public string ImageName { get; set; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 34,
            LetterSpacing = 0.26f,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
        };

        public XStyle CopyStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 17,
            LineHeight = 21,
            LetterSpacing = -0.05f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
        };
    }

    public class StartScreenViewModel : AlbevanViewModel, IStartScreen
    {
        private readonly ILoginDataManager _loginDataManager;

        public string ButtonName { get; set; } = "Get Started";

        /// <summary>
        /// Starts from SecondaryButtonStyle, passed to the XStyle constructor, then makes all three
        /// background states transparent.
        /// </summary>
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
        };

        /// <summary>
        /// The login manager is kept only for the consent check in GetStartedCommand.
        /// </summary>
        public StartScreenViewModel(ILoginDataManager loginDataManager)
        {
            _loginDataManager = loginDataManager;
        }

        public override Task Initialize()
        {
            // Built in Initialize and not in the constructor, so a view bound before Initialize
            // sees a null Items.
            Items = new List<StartScreenItemViewModel>
            {
                new StartScreenItemViewModel {
                    // Android gets the "startscreenN" images and every other platform gets
                    // "image_launch_N", for N from 1 to 5.
                    Title = "Welcome!",
                    Copy = "You’re on your way to living your own healthy way of life.",
                    ImageName = AppRes.Platform == PlatformType.Android ? "startscreen1" : "image_launch_1"
                },
                new StartScreenItemViewModel {
                    Title = "Why Us?",
                    Copy = "We believe in consistency, not perfection. In being fit, not skinny. And that you can’t out-exercise poor eating habits.",
                    ImageName = AppRes.Platform == PlatformType.Android ? "startscreen2" : "image_launch_2"
                },
                new StartScreenItemViewModel {
                    Title = "Nutrition",
                    Copy = "Our meal plans, health programs and articles will help you learn about and make healthier choices.",
                    ImageName = AppRes.Platform == PlatformType.Android ? "startscreen3" : "image_launch_3"
                },
                new StartScreenItemViewModel {
                    Title = "Workouts",
                    Copy = "Our workouts and training programs will help you get stronger and let you track your progress as you go.",
                    ImageName = AppRes.Platform == PlatformType.Android ? "startscreen4" : "image_launch_4"
                },
                new StartScreenItemViewModel {
                    Title = "Coaching",
                    Copy = "Our health coaches meet you where you’re at. Schedule a consultation for one-on-one advice and motivation.",
                    ImageName = AppRes.Platform == PlatformType.Android ? "startscreen5" : "image_launch_5"
                },
            };
            return base.Initialize();
        }

        public List<StartScreenItemViewModel> Items { get; set; }
       
        /// <summary>
        /// Consent is checked each time the command runs, so approving consent later changes where
        /// the next tap goes. Each read of the property builds a new command.
        /// </summary>
        public ICommand GetStartedCommand => new AlbevanCommand(() => 
        {
            if (_loginDataManager.IsLegalConsentApproved())
            {
                // Login is opened with a default Parameters object.
                NavigationService.Navigate<LoginViewModel, LoginViewModel.Parameters>(new LoginViewModel.Parameters());
            } else
            {
                NavigationService.Navigate<AcquireLegalConsentViewModel>();
            }
        }, CanExecuteCommand());
    }
}
