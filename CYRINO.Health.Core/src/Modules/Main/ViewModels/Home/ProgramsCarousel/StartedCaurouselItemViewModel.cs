/*
 * Carousel tile for a program the member has started. It keeps the user program and its tile info,
 * and shows the program name, the tile image, a fixed attribution line and a Continue button.
 * ProgramNameStyle is virtual, so subclasses such as the in-progress tile can use a different
 * size.
 */
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel {

    public class StartedCaurouselItemViewModel : BaseHomeCarouselItemViewModel {
        private string _programName;

        private string _albevanCopy;

        public IUserProgram UserProgram { get; }

        public IProgramHomeTileInfo ProgramInfo { get; }

        /// <summary>
        /// Virtual get-only auto property. An override such as InProgressCarouselItemViewModel's
        /// replaces what bindings read, while this initializer still runs for the base field.
        /// </summary>
        public virtual XStyle ProgramNameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = AppRes.PlatformValue<int>(34,30),
            LetterSpacing = 0.26f,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
        };

        public XStyle AlbevanCopyStyle { get; } = new XStyle
        {
            Font = FontType.System_Light,
            Size = 10,
            LetterSpacing = 0.12f,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
        };

        /// <summary>
        /// Both arguments are stored as given. programHomeTileInfo is dereferenced at once, so it
        /// must not be null, while infoModel is only stored here.
        /// </summary>
        public StartedCaurouselItemViewModel(IUserProgram infoModel, IProgramHomeTileInfo programHomeTileInfo) {
            AlbevanCopy = "by Contoso Wellness®";
            ButtonName = "Continue";

            UserProgram = infoModel;
            ProgramInfo = programHomeTileInfo;

            ProgramName = programHomeTileInfo.ProgramName;
            ImagePath = programHomeTileInfo.ImageUrl;
        }

        public string ProgramName {
            get => _programName;
            set => SetProperty(ref _programName, value);
        }

        public string AlbevanCopy {
            get => _albevanCopy;
            set => SetProperty(ref _albevanCopy, value);
        }
    }
}
