/*
 * Navigation parameter that holds the page address and title which
 * BaseWebViewModel<TParameter>.Initialize copies into the view model, both set through notifying
 * setters.
 */
using CYRINO.Health.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.ViewModels
{
    public class BaseWebViewModelParameters : AlbevanViewModelParameter
    {
        private string _url;
        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Neither argument is checked, so a null reaches the view model as it is.
        /// </summary>
        public BaseWebViewModelParameters(string url, string title)
        {
            Url = url;
            Title = title;
        }
    }
}
