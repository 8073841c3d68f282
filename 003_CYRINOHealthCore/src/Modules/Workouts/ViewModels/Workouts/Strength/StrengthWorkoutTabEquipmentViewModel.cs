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
    class StrengthWorkoutTabEquipmentViewModel : AlbevanViewModel, IDataSourceViewModel
    {
        public List<StrengthWorkoutEquipmentItemModel> EquipmentItems { get; private set; } = new List<StrengthWorkoutEquipmentItemModel>();
        public string HeaderText { get; private set; } = "";

        /// <summary>
        /// Call this method to create models with data loaded
        /// </summary>
        /// <param name="exercises">The exercises of the workout.</param>
        public void SetLoadedData(List<DBExercise> exercises)
        {
            var _equipmentItems = new List<StrengthWorkoutEquipmentItemModel>();
            foreach (var exercise in exercises)
            {
                // Every exercise must have Equipment, or a null reference is thrown here.
                var strengthWorkoutEquipmentItem = new StrengthWorkoutEquipmentItemModel(exercise.Equipment.Name_Web);
                _equipmentItems.Add(strengthWorkoutEquipmentItem);
            }
                //equipment need to get distinct by name and be sorted by name.
            EquipmentItems = _equipmentItems.OrderBy(x=>x.Name).DistinctBy(x=>x.Name).ToList();

            // With no items, or the "Equipment not needed!" entry, the number is left blank rather
            // than shown.
            var equipmentCountString = EquipmentItems.Count == 0 || EquipmentItems.Any(e=> e.Name.Contains("Equipment not needed!"))
                ? string.Empty
                : EquipmentItems.Count.ToString();
            HeaderText = AppRes.Strings.NumberItemsNeeded.Replace(Constants.Constants.numReplacementString, equipmentCountString);
            // A blank number leaves the word "needed" without a space before it. The header is
            // then rebuilt with "0".
            if (HeaderText.Contains("needed") && !HeaderText.Contains(" needed"))
            {
                HeaderText = AppRes.Strings.NumberItemsNeeded.Replace(Constants.Constants.numReplacementString, "0");
            }
            RaisePropertyChanged(() => HeaderText);
            RaisePropertyChanged(() => EquipmentItems);
        }
        
        public void SetEquipmentItemsData(List<StrengthWorkoutEquipmentItemModel> items)
        {
            // A null or empty list leaves the current header and items unchanged. Unlike
            // SetLoadedData, this raises no property change.
            if (items == null || items.Count() == 0) { return; }
            HeaderText = AppRes.Strings.NumberItemsNeeded.Replace(Constants.Constants.numReplacementString, items.Count.ToString());

            EquipmentItems = items;
        }
    }

    public class StrengthWorkoutEquipmentItemModel
    {
        public string Name { get; private set; }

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
