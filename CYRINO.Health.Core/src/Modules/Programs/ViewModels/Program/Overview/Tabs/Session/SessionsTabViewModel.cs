/*
 * Drives the Sessions tab of a program overview and defines a tag view model with a fixed style.
 * Initialize fills the items from the overview model's session groups. When the overview status
 * has expired, it then awaits the owner's reload function, with IsRefreshing set for the duration.
 * If the group list is empty, an alert that services are unavailable is shown and the tab's view
 * model is closed. ReloadCommand repeats the same reload and toggles IsRefreshing around it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Helpers;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Dialogs;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session
{
    public class SessionsTabViewModel : BaseOverviewTabViewModel<SessionItemViewModel>
    {
        protected IOverviewModel OverviewModel { get; }
        protected Func<Task> ReloadFunc { get; }

        public SessionsTabViewModel(IOverviewModel overviewModel, Func<Task> reloadFunc)
        {
            OverviewModel = overviewModel;
            ReloadFunc = reloadFunc;
            DisplayTitle = "Sessions";
        }

        public override async Task Initialize()
        {
            await FillData();

            // Runs after FillData, so the current groups show first and the reload follows when
            // the status has expired.
            if (OverviewModel.IsStatusExpired)
            {
                IsRefreshing = true;
                await ReloadFunc();
                IsRefreshing = false;
            }
        }

        protected async Task FillData()
        {
            Items = OverviewModel.GetSessionGroupItems();

            if (Items.IsEmpty())
            {
                // The alert is awaited before closing, so the user sees it first.
                await AlertDialogService.ShowAlert(AlertDialogType.ServicesUnavailable);
                await NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Unlike the Progress tab's reload, this command has no can-execute check, and a new
        /// instance is built on each read.
        /// </summary>
        public ICommand ReloadCommand => new AlbevanAsyncCommand(async () =>
        {
            IsRefreshing = true;
            await ReloadFunc();
            IsRefreshing = false;
        });

        public ICommand OpenWeekDetailsCommand { get; set; }

        public XColor ScreenBackgroundColor => AppRes.ColorGuide.Gray12;
    }

    /// <summary>
    /// Tag whose text is set by the caller and whose style is fixed: Gray5 text on the focus tag
    /// background, with rounded corners.
    /// </summary>
    public class SessionTagViewModel : ITagViewModel
    {
        public XStyle Style { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.FocusTagBg,
            Background_Pressed = AppRes.ColorGuide.FocusTagBg,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Size = 12,
            LineHeight = 12,
            LetterSpacing = 0.2f,
            Font = FontType.System_Regular,
            BorderRadius = 2,
        };

        public SessionTagViewModel(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
