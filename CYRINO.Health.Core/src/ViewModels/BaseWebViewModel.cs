/*
 * Two view-model bases that expose a page address and a title, with change notification, to a web
 * view. The non-generic base leaves both for subclasses to set. The generic base copies them, plus
 * the display and analytics titles, from its navigation parameter when Initialize runs, so that
 * parameter must be in place before then.
 */
namespace CYRINO.Health.Core.ViewModels
{
    using CYRINO.Health.Core.ViewModels.Web;

    public abstract class BaseWebViewModel : AlbevanViewModel, IWebViewModel
    {
        private string _url;
        private string _title;

        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Get-only and empty unless a subclass overrides it.
        /// </summary>
        public virtual string InjectedInWebViewScript { get; } = string.Empty;
    }

    public abstract class BaseWebViewModel<TParameter> : AlbevanViewModel<TParameter>, IWebViewModel
        where TParameter : BaseWebViewModelParameters
    {
        private string _url;
        private string _title;

        public override System.Threading.Tasks.Task Initialize()
        {
            Url = Parameter.Url;
            Title = Parameter.Title;
            // All four values come from the same parameter, so a null Parameter throws here before
            // base.Initialize is reached.
            DisplayTitle = Parameter.Title;
            AnalyticsTitle = Parameter.Title;

            return base.Initialize();
        }

        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Unlike the non-generic base, the protected setter lets subclasses assign the script
        /// after construction.
        /// </summary>
        public virtual string InjectedInWebViewScript { get; protected set; } = string.Empty;
    }
}
