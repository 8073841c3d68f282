/*
 * Picks a row layout for each settings item in two steps. SelectItemViewType maps the item's
 * runtime type to one of four view-type numbers. GetItemLayoutId maps that number to a layout
 * resource. The constants are the shared key between the two methods, so both switches must change
 * together.
 */
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using System;

namespace CYRINO.Health.Droid.Views.QASettings.ItemTemplateSelectors
{
    public class SettingsItemTemplateSelector : MvxTemplateSelector<BaseSettingItem>
    {
        /// <summary>
        /// View-type numbers. A new item kind needs a constant here, a case in each switch, and a
        /// row layout.
        /// </summary>
        public const int SwitchItem = 0;
        public const int EditTextItem = 1;
        public const int DropDownItem = 2;
        public const int ButtonItem = 3;

        /// <summary>
        /// Turns a view-type number back into a layout id. For example, 2 gives row_item_drop_down.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case SwitchItem:
                    return Resource.Layout.row_item_switch;
                case EditTextItem:
                    return Resource.Layout.row_item_edit_text;
                case DropDownItem:
                    return Resource.Layout.row_item_drop_down;
                case ButtonItem:
                    return Resource.Layout.row_item_button;
                default:
                    // Any number outside 0 to 3, including the -1 that SelectItemViewType returns
                    // for unknown items, ends here.
                    throw new ArgumentOutOfRangeException("Wrong ItemType");
            }
        }

        /// <summary>
        /// Cases are tested from top to bottom. An item matching more than one, such as a text item
        /// that also implements IDropdownItem, gets the first match.
        /// </summary>
        protected override int SelectItemViewType(BaseSettingItem forItemObject)
        {
            switch (forItemObject)
            {
                case BaseSwitchSettingItem _:
                    return SwitchItem;
                case BaseTextSettingItem _:
                    return EditTextItem;
                // This case tests an interface, so any item type implementing IDropdownItem is
                // drawn as a dropdown unless an earlier case already matched it.
                case IDropdownItem _:
                    return DropDownItem;
                case BaseButtonSettingItem _:
                    return ButtonItem;
                default:
                    // Unrecognised item types get -1, which GetItemLayoutId does not accept.
                    return -1;
            }
        }
    }
}
