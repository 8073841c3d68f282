/*
 * Carousel tile for a program not yet started. Image, title and body come from the tile info's
 * image URL and two marketing texts, with a View Details button.
 */
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Services.Membership;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.ProgramsCarousel {
    public class NotStartedCaurouselItemViewModel: SimpleCarouselItemViewModel {
        public NotStartedCaurouselItemViewModel(IProgramHomeTileInfo programHomeTileInfo) {
            ButtonName = "View Details";

            ImagePath = programHomeTileInfo.ImageUrl;
            TitleText = programHomeTileInfo.MarketingText1;
            BodyText = programHomeTileInfo.MarketingText2;
        }
    }
}
