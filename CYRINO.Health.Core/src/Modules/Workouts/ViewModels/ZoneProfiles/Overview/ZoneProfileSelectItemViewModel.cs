/*
 * Row view models for the zone profile picker. Each row keeps its profile's key, name and short
 * local date. Select passes the key to an action supplied by the caller, and View opens the zone
 * detail screen for that key. The create subclass reuses the row layout with a blank profile and a
 * fixed name, so the list can end with a create entry.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Edit;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using System;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Overview
{
    public class CreateZoneProfileSelectItemModel : ZoneProfileSelectItemModel
    {
        /// <summary>
        /// Passes a fresh profile with a default DateTime so the base constructor can still format
        /// a date. The base-assigned name is then replaced with fixed text.
        /// </summary>
        public CreateZoneProfileSelectItemModel(Action<string> selectAction) : base(new MetabolicProfileModel() { AssessmentDateTime = new DateTime() }, selectAction)
        {
            Name = "Create a Custom Profile";
        }
    }

    public class ZoneProfileSelectItemModel : AlbevanViewModel
    {
        public XStyle NameStyle { get; } = new XStyle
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

        /// <summary>
        /// Static, so one SubheadStyle object is shared by every row, unlike the instance styles
        /// around it.
        /// </summary>
        public static XStyle SubheadStyle { get; } = new XStyle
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

        public XStyle DateStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 12
        };

        /// <summary>
        /// Captured once at construction and used by both commands.
        /// </summary>
        private readonly string key;

        public string Name { get; protected set; }

        public string DateFormatted { get; private set; }

        public ICommand SelectCommand { get; private set; }

        public ICommand ViewCommand { get; private set; }

        public ZoneProfileSelectItemModel(MetabolicProfileModel profile, Action<string> selectAction)
        {
            key = profile.DBKey;
            Name = profile.AssessmentType;
            // The "M/d/yy" format gives month and day without leading zeros and a two-digit year.
            // The "/" becomes the current culture's date separator.
            DateFormatted = profile.AssessmentDateTime.ToLocalTime().ToString("M/d/yy");

            SelectCommand = new AlbevanCommand(() =>
            {
                // The caller's action receives this row's key. A null action fails only when the
                // command runs.
                selectAction.Invoke(key);
            });
            ViewCommand = new AlbevanCommand(View);
        }

        /// <summary>
        /// Opens ZoneProfileViewZonesViewModel with this row's key as its parameter.
        /// </summary>
        private void View()
        {
            var parameter = new ZoneProfileViewZonesViewModel.ZoneProfileParametr() { Key = key };
            NavigationService.Navigate<ZoneProfileViewZonesViewModel, ZoneProfileViewZonesViewModel.ZoneProfileParametr>(parameter);
        }
    }
}
