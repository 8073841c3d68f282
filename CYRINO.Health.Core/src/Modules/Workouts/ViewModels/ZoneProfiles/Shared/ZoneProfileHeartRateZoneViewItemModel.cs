/*
 * One row of a heart-rate zone list. Built from a zone model, it takes the zone number from the
 * zone's type, its bottom and top bounds, and a color looked up by that number. The parameterless
 * constructor gives an empty row, which the zone detail screen uses as a blank entry.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared
{
    public class ZoneProfileHeartRateZoneViewItemModel
    {
        public XStyle SubheadStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        public XColor Color { get; private set; }

        public int Number { get; private set; }

        public int BottomEnd { get; private set; }

        public int HighEnd { get; private set; }

        /// <summary>
        /// Formats the bounds as "bottom - top", so 120 and 140 give "120 - 140", and an empty row
        /// gives "0 - 0".
        /// </summary>
        public string Range
        {
            get
            {
                return $"{BottomEnd} - {HighEnd}";
            }
        }

        public ZoneProfileHeartRateZoneViewItemModel()
        {
        }

        /// <summary>
        /// The color is looked up from the same integer stored in Number.
        /// </summary>
        public ZoneProfileHeartRateZoneViewItemModel(ZoneModel model)
        {
            Number = (int)model.Type;
            BottomEnd = model.Bottom;
            HighEnd = model.Top;
            Color = ZoneTypeExtensions.GetZoneColor(Number);
        }
    }
}
