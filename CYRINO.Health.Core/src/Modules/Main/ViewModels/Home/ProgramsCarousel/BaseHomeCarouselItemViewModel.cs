/*
 * Holds the shared base for home carousel tiles and three fixed-text tiles built on the simple
 * tile type. The base keeps a button label, an image path and a bindable command. It derives
 * overlay visibility from whether an image path is set. The three subclasses only fill the title,
 * body and button text in their constructors.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel
{
    public abstract class BaseHomeCarouselItemViewModel: MvxNotifyPropertyChanged, IHomeLandingPageItem
    {   
        /// <summary>
        /// Outlined white button on a transparent background. The pressed, focused and disabled
        /// states switch the border to Gray9, and the pressed and disabled states also switch the
        /// text. No focused text colour is set here.
        /// </summary>
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle)
        {
            BorderColor = AppRes.ColorGuide.White,
            BorderColor_Pressed = AppRes.ColorGuide.Gray9,
            BorderColor_Focused = AppRes.ColorGuide.Gray9,
            BorderColor_Disabled = AppRes.ColorGuide.Gray9,

            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Focused = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.Gray9,
            Text_Disabled = AppRes.ColorGuide.Gray9,
        };

        private string _buttonName;

        public string ButtonName
        {
            get => _buttonName;
            set => SetProperty(ref _buttonName, value);
        }

        private string _imagePath;

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                // IsOverlayVisible is computed from ImagePath, so its change notice is raised
                // after every set, even when SetProperty finds the value unchanged. Without it,
                // bound views would keep the old overlay state.
                SetProperty(ref _imagePath, value);
                RaisePropertyChanged(() => IsOverlayVisible);
            }
        }

        /// <summary>
        /// Plain auto property with no change notice, so it must be set before a view binds to it.
        /// </summary>
        public ICommand ButtonCommand { get; set; }

        /// <summary>
        /// Visibility follows whatever the IsEmpty extension reports for the current ImagePath, and
        /// it is re-announced from the ImagePath setter.
        /// </summary>
        public bool IsOverlayVisible => !ImagePath.IsEmpty();

    }

    public class TakeHealthAssesmentCarouselItemViewModel:SimpleCarouselItemViewModel
    {
        public TakeHealthAssesmentCarouselItemViewModel()
        {
            TitleText = "How balanced is your lifestyle?";
            BodyText = "Find out with our health assessment";

            ButtonName = "Take Assessment";
        }
    }

    public class ViewMoreCarouselItemViewModel : SimpleCarouselItemViewModel
    {
        public ViewMoreCarouselItemViewModel()
        {
            // The title is an empty string, which SimpleCarouselItemViewModel checks through
            // IsEmpty to drive IsTitleVisible, so this tile leads with its body text.
            TitleText = string.Empty;
            BodyText = "Not seeing what you’re looking for?";

            ButtonName = "Find More Programs";
        }
    }

    public class UnableToLoadItemViewModel:SimpleCarouselItemViewModel
    {
        public UnableToLoadItemViewModel()
        {
            TitleText = "Looking to improve your health?";
            BodyText = "We’ve got a program for that";

            ButtonName = "See options";
        }
    }
}
