/*
 * Standalone add-goal button row. Its text uses the secondary button style, and its command logs
 * an analytics action and then opens goal category selection. It derives from the root row rather
 * than the action base, so it declares its own change-notifying command.
 */
using System.Windows.Input;
using MvvmCross.Platform;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Goals.ViewModels;
using CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections.Base;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Profile.Sections
{
    public class SingleButtonItemViewModel : BaseListItemViewModel
    {
        private ICommand _clickCommand;

        /// <summary>
        /// Resolved from the container on each read, so the lookup happens when the command runs.
        /// </summary>
        protected IAlbevanNavigationService NavigationService => Mvx.Resolve<IAlbevanNavigationService>();

        public SingleButtonItemViewModel(string text)
        {
            Text = text;
            ClickCommand = new AlbevanAsyncCommand(async () =>
            {
                AnalyticsEx.TrackAction("Add Goal", "Profile");
                await NavigationService.Navigate<GoalCategoryViewModel>();
            });
        }

        public override XStyle TextStyle
        {
            get
            {
                // The button style is used as the text style because this row's only visible
                // element is the button label.
                return AppRes.StyleGuide.SecondaryButtonStyle;
            }
        }

        public ICommand ClickCommand
        {
            get
            {
                return this._clickCommand;
            }

            set
            {
                SetProperty(ref this._clickCommand, value);
            }
        }
    }
}
