/*
 * Builds the preview step of the age path. Initialize copies age and frequency from the navigation
 * parameter, computes the zones with HeartRateZoneCalculation.FromExperience and wraps them into
 * display Items. Next serializes the unpadded Zones and navigates to ZoneProfileSaveViewModel.
 * Initialize must run before Next, because Zones is only set there.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Enums;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAge
{
    /// <summary>
    /// Read-only preview of the zones computed from age and workout frequency. It passes them on
    /// serialized for saving.
    /// </summary>
    public class ZoneProfileViewAgeZonesViewModel : AlbevanViewModel<ZoneProfileViewAgeZonesViewModel.ZoneProfileAgeParametr>
    {
        #region data

        /// <summary>
        /// These hold the parameter values copied in Initialize and are read only there, as the
        /// inputs to the zone calculation.
        /// </summary>
        private int _age;
        private WorkoutFrequencyType _frequency;

        #endregion

        #region parameters

        /// <summary>
        /// This stays null until Initialize assigns it, and Next serializes it as it stands.
        /// </summary>
        public List<ZoneModel> Zones { get; private set; }
        /// <summary>
        /// This has two more entries than Zones because of the blank rows. For example, four
        /// computed zones give six display rows.
        /// </summary>
        public List<ZoneProfileHeartRateZoneViewItemModel> Items { get; private set; }
        public ICommand NextCommand { get; private set; }


        #endregion

        #region styles

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21
        };
        #endregion

        #region ctors

        public ZoneProfileViewAgeZonesViewModel()
        {
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Age view";
            DisplayTitle = AppRes.Strings.CreateProfile;

            NextCommand = new AlbevanCommand(Next);
        }
        #endregion

        #region methods

        public override Task Initialize()
        {
            _age = Parameter.Age;
            // This reverses the int cast made in ZoneProfileEnterAgeViewModel.Next.
            _frequency = (WorkoutFrequencyType)Parameter.Frequency;

            // The zones are recomputed from age and frequency on every Initialize rather than
            // received from the previous screen.
            Zones = HeartRateZoneCalculation.FromExperience(_age, _frequency);
            Items = Zones.Select(z => new ZoneProfileHeartRateZoneViewItemModel(z)).ToList();
            // The blank display rows are placed as on the threshold path: before the first zone
            // and after the second. Zones itself stays unpadded for serialization.
            Items.Insert(0, new ZoneProfileHeartRateZoneViewItemModel());
            Items.Insert(3, new ZoneProfileHeartRateZoneViewItemModel());

            return base.Initialize();
        }
        void Next()
        {
            var param = new ZoneProfileSaveViewModel.ZoneProfileParametr
            {
                Zones = HeartRateZonesSerializer.Serialize(Zones)
            };
            NavigationService.Navigate<ZoneProfileSaveViewModel, ZoneProfileSaveViewModel.ZoneProfileParametr>(param);
        }
        #endregion

        /// <summary>
        /// The entry screen fills Age from its parsed number and Frequency from the enum cast to
        /// int.
        /// </summary>
        public class ZoneProfileAgeParametr : AlbevanViewModelParameter
        {
            public int Age { get; set; }

            public int Frequency { get; set; }
        }
    }
}
