/*
 * Navigation item that also shows a numeric badge. Assigning BadgeValue notifies bound views of
 * the value and of whether the badge should be visible.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;
using XColor = CYRINO.Health.Core.Resources.XColor;

namespace CYRINO.Health.Core.ViewModels.Navigation
{
    public abstract class BaseNavigationItemWithBadgeViewModel : BaseNavigationItemViewModel
    {
        private int _badgeValue;

        protected BaseNavigationItemWithBadgeViewModel(string displayName, ICommand command)
            : base(displayName, command)
        {
        }
        public int BadgeValue
        {
            get => _badgeValue;
            set
            {
                // IsBadgeVisible is re-raised on every assignment, even when SetProperty found the
                // value unchanged.
                this.SetProperty(ref _badgeValue, value);
                RaisePropertyChanged(() => IsBadgeVisible);
            }
        }
        
        /// <summary>
        /// A badge shows only for positive values; zero and negative counts hide it. Virtual so
        /// subclasses can change the rule.
        /// </summary>
        public virtual bool IsBadgeVisible => BadgeValue > 0;
    }
}
