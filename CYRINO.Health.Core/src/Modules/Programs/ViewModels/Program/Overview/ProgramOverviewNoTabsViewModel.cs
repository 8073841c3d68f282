/*
 * Shows a program overview as one flat list of session items instead of tabs. After the base
 * initialization, UpdateScreenAsync copies the header values from OverviewModel and fills Items
 * from the session groups. An empty list leads to a services-unavailable alert and closes the
 * screen. An expired program status triggers an immediate refresh under the "Refresh" token.
 * RefreshCommand runs that same refresh on demand, with IsRefreshing raised while it runs.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;
using MvvmCross.Plugins.Messenger;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Interfaces;
using CYRINO.ProgramService.Dto;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview
{
    public class ProgramOverviewNoTabsViewModel : BaseProgramOverviewViewModel
    {
        private System.Collections.Generic.List<SessionItemViewModel> _items = new System.Collections.Generic.List<SessionItemViewModel>();

        public XColor ScreenBackgroundColor { get; } = AppRes.ColorGuide.Gray12;

        public ProgramOverviewNoTabsViewModel(IMvxMessenger messenger, IProgramsManager programsManager)
            : base(messenger, programsManager)
        {
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            // The screen is filled only after the base initialization has completed.
            await UpdateScreenAsync();
        }

        public System.Collections.Generic.List<SessionItemViewModel> Items
        {
            get => _items;
            // SetProperty notifies bindings only when a different list is assigned, so changing
            // the current list in place would not redraw it.
            set => SetProperty(ref _items, value);
        }

        protected override async System.Threading.Tasks.Task UpdateScreenAsync()
        {
            IsCoachingEnabled = OverviewModel.IsCoachingEnabled;
            LogoImage = OverviewModel.LogoImage;
            ActionMenuTitle = OverviewModel.ActionMenuTitle;
            // True when the program has at least one complete-program content item.
            IsCanCompleted = OverviewModel.StatusDetails.Program.FindProgramSessionContent(ContentType.CompleteProgram).Any();

            Items = OverviewModel.GetSessionGroupItems();
            
            // An empty session list is treated as a load failure, not as an empty program.
            if (Items.Any())
            {
                // The expired-status refresh runs only when there are items to show.
                if(OverviewModel.IsStatusExpired)
                {
                    IsRefreshing = true;
                    await Refresh(TokensController.GetCToken("Refresh"));
                    IsRefreshing = false;
                }
            }
            else
            {
                await AlertDialogService.ShowAlert(AlertDialogType.ServicesUnavailable);
                // The close is awaited after the alert, so the alert is shown before the screen
                // leaves.
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// A new command instance is built each time this property is read.
        /// </summary>
        public ICommand RefreshCommand => new AlbevanAsyncCommand(async()=>
        {
            IsRefreshing = true;
            await Refresh(TokensController.GetCToken("Refresh"));
            IsRefreshing = false;
        });
    }
}
