/*
 * Backs the equipment tab of a video's details. UpdateModel turns a DBVideo's Equipment text into
 * at most one EquipmentItemViewModel. IsNoEquipment lets the view fall back to NoEquipmentMessage,
 * styled by NoEquipmentStyle, when that list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Details
{
    public class VideoTabEquipmentViewModel : AlbevanViewModel
    {
        public string NoEquipmentMessage { get; } = "No equipment is needed to\ncomplete this workout.";

        public XStyle NoEquipmentStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Bold,
            Size = 14,
            LineHeight = 21,
            LetterSpacing = 0.2f
        };

        public VideoTabEquipmentViewModel()
        {
            DisplayTitle = "Equipment";
            Items = new List<EquipmentItemViewModel>();
        }

        public void UpdateModel(DBVideo video)
        {
            // A new list is assigned rather than cleared. When the video is null or its Equipment
            // is empty, the list stays empty and IsNoEquipment becomes true.
            Items = new List<EquipmentItemViewModel>();			
            if (!string.IsNullOrEmpty(video?.Equipment))
            {
                // The whole Equipment string becomes a single item; it is not split. No image name
                // is given.
                Items.Add(new EquipmentItemViewModel(video?.Equipment, null));
            }
            // Items has a plain setter that raises nothing, so this call is what refreshes Items
            // and the computed IsNoEquipment in bound views.
            RaiseAllPropertiesChanged();
        }

        public List<EquipmentItemViewModel> Items { get; set; }

        /// <summary>
        /// Reads Items on every access, so it throws if a caller sets Items to null.
        /// </summary>
        public bool IsNoEquipment => !Items.Any();
    }

    public class EquipmentItemViewModel
    {
        public EquipmentItemViewModel(string title, string imageName)
        {
            Title = title;
            ImageName = imageName;
        }

        public string Title { get; set; }

        public string ImageName { get; set; }

        private XStyle _style;
        /// <summary>
        /// Built on the first read and then reused for the item's lifetime.
        /// </summary>
        public XStyle Style => _style ?? (_style = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.White,
            Background_Disabled = AppRes.ColorGuide.White,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17
        });
    }
}
