/*
 * Builds a single scrolling recap list for one user program, with no tabs. Initialize looks up the
 * program's status data manager from the navigation parameter's two ids and wraps it in a
 * RecapOverviewModel. UpdateModel then fills Items with the recap header row followed by the
 * materials rows. A tapped row is passed to the overview model's OpenTaskAsync, and the reload
 * command rebuilds the list. Initialize has to run before either command is used, because both
 * read RecapOverviewModel, and OnFinished disposes that model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.WeekDetails.Abstractions;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Recap
{
    public class ProgramRecapNoTabsViewModel : BaseProgramRecapViewModel
    {
        private readonly IProgramsManager _manager;

        public RecapInfoHeaderItemViewModel RecapInfoModel { get; private set; }
        public IRecapOverviewModel RecapOverviewModel { get; private set;}
        
        public ProgramRecapNoTabsViewModel(IProgramsManager manager)
        {
            _manager = manager;
            
            //For resource managers need to ensure later to show overview props, we do not use DisplayTitle there
            DisplayTitle = "Guide Recap";
            // Copies DisplayTitle, so it has to come after the title assignment.
            AnalyticsTitle = DisplayTitle;
        }
        
        public override Task Initialize()
        {
            var program = _manager.CurrentUserProgramsManager.GetProgramStatusDataManager(Parameter.UserProgramStatusId, Parameter.ProgramId);
            // Passes this view model as the overview model's parent, which is how the overview
            // model reaches this screen.
            RecapOverviewModel = new RecapOverviewModel(program, this);
            
            // The list is built before base.Initialize runs, so Items is already filled when the
            // base initialization starts.
            UpdateModel();
            return base.Initialize();
        }

        private void UpdateModel()
        {
            var items = new System.Collections.Generic.List<BaseListItemElementViewModel>();
            // The token is taken before any work starts, so a cancellation raised while the list
            // is being built stops the result from being published.
            var token = TokensController.GetCToken(nameof(UpdateModel));
            
            // Init runs again on every reload, so RecapInfoModel and the materials are read fresh
            // each time.
            RecapOverviewModel.Init();
            RecapInfoModel = RecapOverviewModel.RecapInfoModel;
            
            items.Add(RecapInfoModel);
            items.AddRange(RecapOverviewModel.GetMaterials());
         
            // When cancelled, Items keeps its previous list unchanged.
            if (token.IsCancellationRequested)             
                return;
            
            // A new list instance is assigned, so SetProperty sees a different reference from the
            // current one.
            Items = new System.Collections.Generic.List<BaseListItemElementViewModel>(items);
        }

        private System.Collections.Generic.List<BaseListItemElementViewModel> _items;
        public System.Collections.Generic.List<BaseListItemElementViewModel> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }
        
        private ICommand _clickOnTaskCommand;
        /// <summary>
        /// Created once and cached. It cannot execute while IsRefreshing is true.
        /// </summary>
        public ICommand ClickOnTaskCommand =>
            _clickOnTaskCommand ?? (_clickOnTaskCommand = new AlbevanAsyncCommand<BaseListItemElementViewModel>(
                async item => { 
                    var token = TokensController.GetCToken(nameof(RecapOverviewModel.OpenTaskAsync));
                
                    await RecapOverviewModel.OpenTaskAsync(item, token);
                }, item => !IsRefreshing));
        
        /// <summary>
        /// Each read of this property builds a new command instance.
        /// </summary>
        public ICommand ReloadCommand =>
            new AlbevanAsyncCommand(
                async () =>
                    {
                        IsRefreshing = true;
                        UpdateModel();
                        // UpdateModel finishes synchronously, so this delay keeps IsRefreshing
                        // true for about one extra second before it is cleared.
                        await Task.Delay(1000);
                        IsRefreshing = false;
                    }
                );
        
        private bool _isRefreshing;
        
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty<bool>(ref _isRefreshing, value); }
        }
        
        public override Task<bool> OnBackPressed()
        {
            // Only hides the blocking loader; the base class still decides what the back press
            // does.
            if (ShowBlockingLoader)
            {
                ShowBlockingLoader = false;
            }
            return base.OnBackPressed();
        }

        public override void OnFinished()
        {
            base.OnFinished();
            // The null-conditional covers a screen that finishes before Initialize has created the
            // overview model.
            RecapOverviewModel?.Dispose();
        }
    }
}
