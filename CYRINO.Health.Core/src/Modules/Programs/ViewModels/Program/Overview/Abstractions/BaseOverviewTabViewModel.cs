/*
 * Base view models for the tabs of a program overview. The non-generic class exposes a bindable
 * refresh flag and cancels outstanding operations when the user goes back. The generic subclass
 * adds a bindable list of tab items of type T.
 */
using System.Collections.Generic;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Progress.Items;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions
{
    public class BaseOverviewTabViewModel : AlbevanViewModel
    {
        private bool _isRefreshing;

        /// <summary>
        /// Cancels every token held by TokensController. Any exception is swallowed and only logged
        /// at debug level, so pressing back never throws.
        /// </summary>
        public void BackButtonClick()
        {
            try
            {
                TokensController.CancelAllCTokens();
            }
            catch (System.Exception)
            {
                Logger.Debug($"{GetType().Name}: operation has been already completed. No need for cancel");
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
    }

    public class BaseOverviewTabViewModel<T> : BaseOverviewTabViewModel
    {
        /// <summary>
        /// Starts as an empty list, so bindings see no items rather than null until a list is
        /// assigned.
        /// </summary>
        private List<T> _items = new List<T>();

        public List<T> Items { get => _items; set => SetProperty(ref _items, value); }
    }
}
