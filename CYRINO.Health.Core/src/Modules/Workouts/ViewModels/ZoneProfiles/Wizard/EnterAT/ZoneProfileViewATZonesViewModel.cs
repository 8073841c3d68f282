/*
 * Shows the heart-rate zones computed from the AT chosen on the previous screen and forwards them
 * to the save step. Initialize reads the AT from Parameter, builds zone models with
 * HeartRateZoneCalculation.FromAT and wraps them in display items. Next serializes those same zone
 * models, not the display items, for ZoneProfileSaveViewModel.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Shared;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterAT
{
    public class ZoneProfileViewATZonesViewModel : AlbevanViewModel<ZoneProfileViewATZonesViewModel.ZoneProfileATParametr>
    {
        #region parameters

        /// <summary>
        /// Computed zones; set in Initialize, so Next depends on Initialize having run first.
        /// </summary>
        public List<ZoneModel> Zones { get; private set; }
        public List<ZoneProfileHeartRateZoneViewItemModel> Items { get; private set; }
        public ICommand NextCommand { get; private set; }
        public ICommand BackToOverviewCommand { get; private set; }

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

        public ZoneProfileViewATZonesViewModel()
        {
            AnalyticsTitle = AppRes.Strings.CreateProfile + " AT view";
            DisplayTitle = AppRes.Strings.CreateProfile;

            NextCommand = new AlbevanCommand(Next);
            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });
        }
        #endregion

        #region methods

        public override Task Initialize()
        {
            Zones = HeartRateZoneCalculation.FromAT(Parameter.AT);
            Items = Zones.Select(z => new ZoneProfileHeartRateZoneViewItemModel(z)).ToList();
            // Adds items made with the parameterless constructor, first at the top and then at
            // index 3, which after the first insert sits between the second and third zone:
            // [blank, z1, z2, blank, z3, ...]. Insert(3) throws unless FromAT returned at least
            // two zones.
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
        /// Carries the integer AT from ZoneProfileEnterATViewModel into Initialize.
        /// </summary>
        public class ZoneProfileATParametr : AlbevanViewModelParameter
        {
            public int AT { get; set; }
        }
    }
}
