/*
 * Materials tab of the program recap. It loads its rows from the recap overview model on
 * Initialize and again on reload. A tapped row is opened through the same model under the
 * "OpenTaskAsync" cancellation token, and Cancel uses that token name to stop an open still in
 * progress.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;
using System;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Tabs.Materials
{
    public class ProgramMaterialsTabViewModel : AlbevanViewModel, IProgramRecapTab
    {
        /// <summary>
        /// Holds a mix of header rows and task rows, in the order the overview model returns them.
        /// </summary>
        private List<ViewModels.WeekDetails.Abstractions.BaseListItemElementViewModel> _items;
        private ICommand _clickOnTaskCommand;
        private bool _isRefreshing;

        protected IRecapOverviewModel RecapOverviewModel { get; }

        public ProgramMaterialsTabViewModel(IRecapOverviewModel overviewModel)
        {
            DisplayTitle = "Materials";
            AnalyticsTitle = "Wellness Program Materials";

            RecapOverviewModel = overviewModel;
        }

        public List<ViewModels.WeekDetails.Abstractions.BaseListItemElementViewModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public override Task Initialize()
        {
            // The rows are loaded synchronously before the base initialization runs.
            PrepareScreen();
            return base.Initialize();
        }

        public virtual void PrepareScreen()
        {
            var items = RecapOverviewModel.GetMaterials();
            // Copying into a new list gives SetProperty a new reference, so bound views are
            // notified even when the source returns the same list.
            Items = new List<ViewModels.WeekDetails.Abstractions.BaseListItemElementViewModel>(items);
        }

        /// <summary>
        /// Taps are accepted only while IsRefreshing is false, so a row cannot be opened during a
        /// reload.
        /// </summary>
        public ICommand ClickOnTaskCommand => _clickOnTaskCommand ?? (_clickOnTaskCommand =
                                                  new AlbevanAsyncCommand<ViewModels.WeekDetails.Abstractions.
                                                      BaseListItemElementViewModel>(
                                                      async item =>
                                                      {
                                                          // The token is looked up by the same name that
                                                          // Cancel uses.
                                                          var token = TokensController.GetCToken("OpenTaskAsync");
                                                          await 
                                                              RecapOverviewModel.OpenTaskAsync(item, 
                                                                  token);
                                                      },
                                                      item => !IsRefreshing));

        /// <summary>
        /// A new command instance is built each time this property is read.
        /// </summary>
        public ICommand ReloadCommand => new AlbevanAsyncCommand(async () =>
        {

            IsRefreshing = true;

            // The reload is synchronous, so the refreshing flag is already on when it starts.
            PrepareScreen();
            // The one-second pause keeps the refresh indicator visible, because loading the rows
            // returns at once.
            await Task.Delay(1000);

            IsRefreshing = false;
        });

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public void Cancel()
        {
            try
            {
                // Only the open-task operation is cancelled. If the cancel throws, for example
                // because the open has already finished, the exception is logged at debug level
                // and dropped.
                TokensController.CancelCToken("OpenTaskAsync");
            }
            catch (Exception)
            {
                Logger.Debug($"{GetType().Name}: operation has been already completed. No need for cancel");
            }
        }
    }
}
