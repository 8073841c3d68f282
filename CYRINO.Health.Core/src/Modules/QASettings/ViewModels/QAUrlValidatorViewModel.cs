/*
 * Lets QA pick a sample URL from a dropdown, or type one, and open it in a webview through the
 * injected IWebOpener. _listUrl pairs display labels with test URLs. Initialize wraps each pair in
 * a dropdown item. Selecting an item copies its URL into Url, and ButtonCommand passes Url to
 * OpenWebPage with false as the second argument.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using System.Collections.Generic;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.QASettings.ViewModels
{
    public class QAUrlValidatorViewModel : AlbevanViewModel
    {
        private IWebOpener _webOpener;
        private BaseDropDownItem<KeyValuePair<string, string>> _selectedItem;
        private List<BaseDropDownItem<KeyValuePair<string, string>>> _urlItems;
        private string _url;

        public string HintText { get; } = "Enter URL:";

        public string ButtonText { get; } = "Open webview";

        /// <summary>
        /// Keys are the dropdown labels. A duplicate key would make this initializer throw
        /// ArgumentException when the view model is constructed.
        /// </summary>
        private Dictionary<string, string> _listUrl = new Dictionary<string, string>()
        {
           { "UTF-8", @"http%3A%2F%2Ftest.url%2F%D1%83%D1%80%D0%BB+%D0%B4%D0%BB%D1%8F+%D1%82%D0%B5%D1%81%D1%82%D0%B0" },
           { "WIN-1251", "http%3A%2F%2Ftest.url%2F%F3%F0%EB+%E4%EB%FF+%F2%E5%F1%F2%E0" },
           { "IE", @"http%3A//test.url/%u0443%u0440%u043B%20%u0434%u043B%u044F%20%u0442%u0435%u0441%u0442%u0430" },
           { "https", "https://en.wikipedia.org/wiki/Bank_of_America" },
           { "Anchor", "https://en.wikipedia.org/wiki/Bank_of_America#Bank_of_Italy" },
           { "Query", "https://en.wikipedia.org/w/index.php?title=Bank_of_America&action=edit&section=7" },
           { "URL only", "https://www.totalwellness.example/" },
           { "Anchor in URL", "https://www.totalwellness.example/#/workshops" },
           { "Image", "https://assets.fitnessclub.example/content/dam/tw/Coach-Bio-Pic@3x.jpg" },
           { "Broken URL", "https://www.totalwellness" },
           { "Using www", "www.totalwellness.example" },
           { "Broken type", "https://my.fitnessclub.example/health/healthy-living/weight.app" },
           { "Video", "https://my.fitnessclub.example/health/healthy-living/weight.app.html" },
           { "Survey", "https://forms.fitnessclub.example/forms/week_0_pre_program_behavior_survey" },
            { "PDF", "https://www.fitnessclub.example/content/dam/web/mobile/health/Programs/PDFs/Wk1_Day1_SmartGoals_04.pdf" },
            { "Only Domain", "totalwellness.example" },
            { "Double //", "https://assets.fitnessclub.example//content//dam//tw//Coach-Bio-Pic@3x.jpg" },

        };

        public QAUrlValidatorViewModel(IWebOpener webOpener)
        {
            _webOpener = webOpener;
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            // UrlItems is null until Initialize runs. It has no setter, so the change is raised
            // explicitly after the list is filled.
            _urlItems = new List<BaseDropDownItem<KeyValuePair<string, string>>>();
            foreach (KeyValuePair<string, string> item in _listUrl)
            {
                _urlItems.Add(new BaseDropDownItem<KeyValuePair<string, string>>() { Item = item });
            }
            RaisePropertyChanged(() => UrlItems);
            return base.Initialize();
        }

        public string Url
        {
            get => _url;
            // Raises the change on every assignment, even when the value is the same, unlike
            // SetProperty.
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public ICommand ButtonCommand
        {
            get => new AlbevanCommand(() =>
            {
                // Opens whatever Url currently holds, whether it was typed or copied from a
                // selection.
                _webOpener.OpenWebPage(Url, false);
            });
        }

        public XStyle ButtonStyle
        {
            get => AppRes.StyleGuide.PrimaryButtonStyle;
        }

        public List<BaseDropDownItem<KeyValuePair<string, string>>> UrlItems
        {
            get => _urlItems;
        }

        public BaseDropDownItem<KeyValuePair<string, string>> SelectedUrl
        {
            get => _selectedItem;
            // Selecting overwrites any typed Url. A null selection throws at _selectedItem.Item,
            // and no change is raised for SelectedUrl itself.
            set
            {
                _selectedItem = value;
                Url = _selectedItem.Item.Value;
            }

        }
    }
}
