/*
 * Base for settings items whose dropdown list is filled from GetItems only while enabled.
 * Disabling clears Items and sets it to null, and subclasses react to changes through the
 * OnEnabledSet and OnSelectedItemSet hooks.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems
{
    public abstract class BaseSwitchableDropdownItem<T> : BaseSettingItem, IDropdownItem where T : MvxNotifyPropertyChanged
    {
        private List<T> _items = new List<T>();
        private bool _isEnabled;
        private T _selectedItem;

        public List<T> Items
        {
            get
            {
                return _items;
            }
            set {
                SetProperty(ref _items, value);
            }
        }

        public virtual T SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                SetProperty(ref _selectedItem, value);
                // The hook runs on every assignment, even when SetProperty saw no change.
                OnSelectedItemSet(_selectedItem);
            }
        }

        public string DropdownCaption { get; set; }

        public virtual bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetProperty(ref _isEnabled, value);
                if (_isEnabled)
                {
                    // Each enable takes a fresh copy of GetItems. While disabled, Items is null,
                    // so readers must allow for null.
                    Items = new List<T>(GetItems());
                }
                else
                {
                    Items?.Clear();
                    Items = null;
                }
                // The hook runs after Items has been rebuilt or cleared.
                OnEnabledSet(_isEnabled);
            }
        }

        protected virtual void OnEnabledSet(bool enabled)
        {

        }

        protected virtual void OnSelectedItemSet(T item)
        {

        }

        protected abstract List<T> GetItems();
    }
}
