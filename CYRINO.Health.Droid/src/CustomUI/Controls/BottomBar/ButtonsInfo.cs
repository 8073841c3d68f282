/*
 * Keeps one selected bottom-bar button described three ways at once: by id, by tab type and by
 * view-model type. Each setter stores its value, finds the first button in Buttons that matches
 * it, and copies the other two keys from that button. When nothing matches, Unselect resets all
 * three keys, so the value just assigned is not kept. The indexers convert between a tab type and
 * an id without changing the selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CYRINO.Health.Core.Enums;

namespace CYRINO.Health.Droid.CustomUI.Controls.BottomBar
{
    public abstract class ButtonsInfo
    {
        private int _selectedItemId;
        private TabBarType _selectedType;
        private Type _selectedViewModelType;

        public abstract Collection<BottomButtonInfo> Buttons { get; }

        public int SelectedItemId
        {
            get => _selectedItemId;
            // Assigning an id that no button has, such as 99, leaves SelectedItemId at -1 and not
            // at 99.
            set
            {
                _selectedItemId = value;
                var selectedButton = Buttons.FirstOrDefault(b => b.Id == _selectedItemId);
                if (selectedButton == null)
                {
                    Unselect();
                    return;
                }

                _selectedType = selectedButton.Type;
                _selectedViewModelType = selectedButton.ViewModelType;
            }
        }

        public TabBarType SelectedType
        {
            get => _selectedType;
            set
            {
                _selectedType = value;
                var selectedButton = Buttons.FirstOrDefault(x => x.Type == _selectedType);
                if (selectedButton == null)
                {
                    Unselect();
                    return;
                }

                _selectedItemId = selectedButton.Id;
                _selectedViewModelType = selectedButton.ViewModelType;
            }
        }

        public Type SelectedViewModelType
        {
            get => _selectedViewModelType;
            set
            {
                _selectedViewModelType = value;
                var selectedButton = Buttons.FirstOrDefault(x => x.ViewModelType == _selectedViewModelType);
                if (selectedButton == null)
                {
                    Unselect();
                    return;
                }

                _selectedItemId = selectedButton.Id;
                _selectedType = selectedButton.Type;
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no button has this type or id. The selection
        /// setters fall back to Unselect in that case instead.
        /// </summary>
        public int this[TabBarType type] => Buttons.First(x => x.Type == type).Id;

        public TabBarType this[int itemId] => Buttons.First(x => x.Id == itemId).Type;

        /// <summary>
        /// This is the single "nothing selected" state: id -1, TabBarType.None and a null
        /// view-model type.
        /// </summary>
        private void Unselect()
        {
            _selectedItemId = -1;
            _selectedType = TabBarType.None;
            _selectedViewModelType = null;
        }
    }
}
