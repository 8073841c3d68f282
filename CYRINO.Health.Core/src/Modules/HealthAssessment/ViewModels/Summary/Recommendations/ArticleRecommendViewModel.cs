/*
 * Tile for a recommended article. It shows the article's name and a reading-time line built from
 * the database record. On tap it opens the article's URL in a simple web page through an
 * IWebOpener resolved from the MvvmCross container.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Recommendations
{
    public class ArticleRecommendViewModel: AlbevanViewModel
    {
        public string Title { get; set; }

        public string TimeToRead { get; set; }

        public string Url { get; set; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17f,
            LineHeight = 21f
        };

        public XStyle TimeReadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Green,
            Text_Disabled = AppRes.ColorGuide.Green,
            Font = FontType.System_Regular,
            Size = 12f,
            LineHeight = 9f
        };

        public ArticleRecommendViewModel(DBHAArticle article)
        {
            // Built from the duration fields. A value of 5 and an interval that displays as "min"
            // gives "5 min read".
            TimeToRead =
                $"{article.DurationValue} {article.DurationInterval.Display()} read";
            Url = article.Url;
            Title = article.Name;
        }

        private AlbevanCommand _clickCommand;

        public ICommand ClickCommand
        {
            get
            {
                // Created once on first read and reused after that.
                _clickCommand = _clickCommand ?? new AlbevanCommand(() =>
                {
                    // If no IWebOpener is registered, the tap does nothing and raises no error.
                    if (Mvx.TryResolve(out IWebOpener webOpener))
                    {
                        webOpener.OpenSimpleWebPage(Url, Title);
                    }
                });

                return _clickCommand;
            }
        }
    }
}
