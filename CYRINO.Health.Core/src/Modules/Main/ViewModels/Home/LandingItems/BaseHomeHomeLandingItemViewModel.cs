/*
 * Abstract base for home landing-page items that share a primary button style and a click command.
 * The click passes the item itself to the provider's item-click command through a weak reference,
 * so the item does not keep the provider alive.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems {
    public abstract class BaseHomeHomeLandingItemViewModel : MvxNotifyPropertyChanged, IHomeLandingPageItem {
        protected readonly WeakReference<ILandingPageCommandsProvider> LandingPageReference;
        public virtual XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle);

        protected BaseHomeHomeLandingItemViewModel(WeakReference<ILandingPageCommandsProvider> landingPageReference) {
            LandingPageReference = landingPageReference;
        }

        public string Title { get; set; }

        public virtual XStyle TitleStyle { get; }

        public string ButtonName { get; set; }

        /// <summary>
        /// A new command is built on each read of ButtonClick. If the provider has already been
        /// collected, TryGetTarget fails and the click does nothing.
        /// </summary>
        public ICommand ButtonClick => new AlbevanCommand(() => {
            if (LandingPageReference.TryGetTarget(out var commandsProvider)) {
                commandsProvider.ItemClickCommand.Execute(this);
            }
        });
    }
}
