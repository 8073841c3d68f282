/*
 * Backs the Articles bottom tab. The constructor builds a fixed list of three category rows, and
 * the list's command opens the tapped row's link as a web page. Opening first runs a connectivity
 * check. If the status is anything other than Success, an internet-failure alert is shown and
 * nothing opens. Nothing in this class reloads the list after construction, so Source changes only
 * if some other code assigns it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Exceptions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Main.ViewModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.Articles
{
	[BottomNavigation(TabBarType.Articles)]
	public class ArticlesViewModel : AlbevanViewModel, IRootItemViewModel
    {
	    readonly IWebOpener _webOpener;

	    List<ArticleItemViewModel> _source;

	    public ArticlesViewModel(IWebOpener webOpener)
	    {
		    _webOpener = webOpener;

		    // The analytics title keeps a trailing colon and space, while the display title does
		    // not; the two are set independently.
		    AnalyticsTitle = "Resources: ";
		    DisplayTitle = "Resources";

		    Source = GetSource();
	    }

        public List<ArticleItemViewModel> Source
        {
            get => _source;
            set
            {
                SetProperty(ref _source, value);
            }
        }

        ICommand _openWebPageCommand;
	    /// <summary>
	    /// The command is created on first read and then cached, so every binding gets the same
	    /// instance; its parameter is the tapped row.
	    /// </summary>
	    public ICommand OpenWebPageCommand => _openWebPageCommand ?? (_openWebPageCommand = new AlbevanAsyncCommand<ArticleItemViewModel>(OpenArticle));

	    List<ArticleItemViewModel> GetSource()
	    {
		    return new List<ArticleItemViewModel>
		    {
				new ArticleItemViewModel
				{
					Title = "Health",
					SubTitle = "Weight loss, sleep, stress and more",
					ImageName = AppRes.Platform == PlatformType.Android ? "Articles1Health".ToLower() : "image_articles_health",
					URL = "https://magazine.example/category/health/",
				},
				new ArticleItemViewModel
				{
					Title = "Fitness",
					SubTitle = "Workouts, fitness tips and more",
					ImageName = AppRes.Platform == PlatformType.Android ? "Articles2Fitness".ToLower() : "image_articles_fitness",
					URL = "https://magazine.example/category/fitness/",
				},
				new ArticleItemViewModel
				{
					Title = "Food",
					SubTitle = "Recipes, nutrition and more",
					ImageName = AppRes.Platform == PlatformType.Android ? "Articles3Food".ToLower() : "image_articles_food",
					URL = "https://magazine.example/category/food/",
				},
			};
	    }

		async Task OpenArticle(ArticleItemViewModel article)
		{
		    // Only NetworkStatus.Success leads to opening the page; every other status falls
		    // through to the alert.
		    if (await this.CheckConnection() == NetworkStatus.Success)
		    {
                _webOpener.OpenWebPage(article.URL);
            }
		    else
		    {
                await AlertDialogService.ShowAlert(AlertDialogType.InternetFailure);
            }
        }
    }
}
