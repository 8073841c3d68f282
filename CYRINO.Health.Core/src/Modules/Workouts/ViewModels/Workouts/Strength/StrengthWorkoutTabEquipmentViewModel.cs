/*
 * Adds a count header and a way to replace the equipment list with prebuilt items, plus the row
 * model. SetEquipmentItemsData sets HeaderText from the item count, then swaps in the caller's
 * list, which bypasses the tag grouping done by SetLoadedData.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Services.Entities.Db;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interfaces;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.Workouts.Strength
{
    /// <summary>
    /// Equipment tab: one row per distinct equipment name used by the workout's exercises.
    /// </summary>
    public partial class StrengthWorkoutTabEquipmentViewModel : AlbevanViewModel, IDataSourceViewModel
    {
        /// <summary>
        /// Stays empty until SetEquipmentItemsData gets a non-empty list.
        /// </summary>
        public string HeaderText { get; private set; } = "";

        public void SetEquipmentItemsData(List<StrengthWorkoutEquipmentItemModel> items)
        {
            // A null or empty list leaves the current header and items unchanged. Unlike
            // SetLoadedData, this raises no property change.
            if (items == null || items.Count() == 0) { return; }
            // The count goes in place of the placeholder in the localized text, so 3 items put "3"
            // there.
            HeaderText = AppRes.Strings.NumberItemsNeeded.Replace(Constants.numReplacementString, items.Count.ToString());

            // The EquipmentItems setter raises its own change notification, which HeaderText does
            // not.
            EquipmentItems = items;
        }
    }

    public class StrengthWorkoutEquipmentItemModel
    {
        public string Name { get; private set; }

        /// <summary>
        /// Every state uses the same colors, so pressing or disabling the row does not change how
        /// the subhead looks.
        /// </summary>
        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17,
        };

        public StrengthWorkoutEquipmentItemModel(string name)
        {
            Name = name;
        }
    }
}
