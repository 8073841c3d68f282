/*
 * Carousel tile for a program the member has started and partly completed. It reuses the started
 * tile's name, image and Continue button, swaps in a smaller program-name style, and exposes the
 * completion percentage as a bindable Progress value.
 */
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel {
    public class InProgressCarouselItemViewModel: StartedCaurouselItemViewModel {

        private int _progress;

        public override XStyle ProgramNameStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = AppRes.PlatformValue<int>(21, 19),
            LetterSpacing = 0.25f,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            Text_Focused = AppRes.ColorGuide.White,
        };

        public InProgressCarouselItemViewModel(IUserProgram infoModel, IProgramHomeTileInfo programHomeTileInfo) :
            base(infoModel, programHomeTileInfo) {
            // Copied once from the user program during construction. Later changes to
            // PercentComplete show only if Progress is set again.
            Progress = infoModel.PercentComplete;
        }

        public int Progress
        {
            get => _progress;
            set => SetProperty(ref _progress, value);
        }
    }
}
