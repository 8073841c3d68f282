/*
 * Abstract base for filter screens that adds apply and cancel commands, a result count with a
 * header built from it, and an apply-enabled flag tied to the blocking loader. Subclasses supply
 * ApplyFilter and Cancel. Whenever the count, the selected filters or the loader state change, it
 * raises notifications for every property derived from them so bound views refresh.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;

namespace CYRINO.Health.Core.ViewModels.Filters
{
    public abstract class FilterViewViewModel : CustomFilterViewModel
    {
        private int _resultCount;

        /// <summary>
        /// A new command object is built on each read, so a view gets a fresh instance every time
        /// it rebinds; the same goes for CancelCommand.
        /// </summary>
        public ICommand ApplyFilterCommand => new AlbevanCommand(ApplyFilter);

        public ICommand CancelCommand => new AlbevanCommand(Cancel);

        public abstract void ApplyFilter();

        public abstract void Cancel();

        protected int ResultCount
        {
            get => _resultCount;
            // Header and ApplyButtonEnabled are computed properties with no setters, so they are
            // raised here by hand; the header reads like "Results (12)" for a count of 12.
            set
            {
                _resultCount = value;
                RaisePropertyChanged(() => ResultCount);
                RaisePropertyChanged(() => Header);
                RaisePropertyChanged(() => ApplyButtonEnabled);
            }
        }

        public virtual string Header => $"Results ({ResultCount})";

        public virtual bool ApplyButtonEnabled => !ShowBlockingLoader;

        /// <summary>
        /// Selection changes can affect whether applying is allowed in subclasses that override
        /// ApplyButtonEnabled, so it is re-raised after the base events.
        /// </summary>
        protected override void RaiseSelectedFiltersChangedEvents()
        {
            base.RaiseSelectedFiltersChangedEvents();
            RaisePropertyChanged(() => ApplyButtonEnabled);
        }

        public override bool ShowBlockingLoader
        {
            get => base.ShowBlockingLoader;
            set
            {
                base.ShowBlockingLoader = value;
                RaisePropertyChanged(() => ApplyButtonEnabled);
            }
        }
    }
}
