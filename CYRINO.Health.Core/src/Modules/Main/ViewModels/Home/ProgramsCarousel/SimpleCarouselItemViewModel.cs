/*
 * Abstract carousel tile with a small title above larger body text, both in white styles, adding
 * title and body strings to the base tile. IsTitleVisible turns false when the title is empty, so
 * layouts can hide the title line.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel {
    public abstract class SimpleCarouselItemViewModel : BaseHomeCarouselItemViewModel {
        public XStyle TitleStyle { get; set; } = new XStyle {
            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = -0.030f,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
        };

        public XStyle BodyStyle { get; set; } = new XStyle {
            Font = FontType.RobotoSlab_Light,
            Size = AppRes.PlatformValue<int>(34, 30),
            LineHeight = 34,
            LetterSpacing = 0.26f,

            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
        };

        private string _titleText;

        public string TitleText {
            get => _titleText;
            set
            {
                SetProperty(ref _titleText, value);
                // IsTitleVisible is computed from TitleText, so its change notice is raised after
                // every set, even when SetProperty finds the value unchanged.
                RaisePropertyChanged(()=>IsTitleVisible);
            }
        }

        private string _bodyText;

        public string BodyText {
            get => _bodyText;
            set => SetProperty(ref _bodyText, value);
        }

        public bool IsTitleVisible => !TitleText.IsEmpty();

        #region Constructors
        /// <summary>
        /// Protected and parameterless, so each subclass sets its own text in its constructor.
        /// </summary>
        protected SimpleCarouselItemViewModel() { }
        #endregion
    }
}
