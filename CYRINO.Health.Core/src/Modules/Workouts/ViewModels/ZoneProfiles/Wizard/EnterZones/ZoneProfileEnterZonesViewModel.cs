/*
 * Lets the user type five heart-rate zones by hand and passes them on to the save step as one
 * serialized string. Each zone item in HeartZones is given three callbacks from here: Validate
 * recomputes CanProceed, FixNearbyZonesValuesIfNeeded moves the neighbouring zones so ranges stay
 * ordered and touching, and TryNext moves on only while CanProceed is true. Next serializes
 * HeartZones and navigates to ZoneProfileSaveViewModel, and both back commands only close this
 * view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones
{
    public class ZoneProfileEnterZonesViewModel : AlbevanViewModel
    {
        private bool _canProceed;

        /// <summary>
        /// Display list in the order -1, 5, 4, -2, 3, 2, 1, where the entries numbered -1 and -2
        /// have no color and no callbacks.
        /// </summary>
        public List<ZoneProfileHeartRateZoneEditItemModel> Items { get; private set; }
        /// <summary>
        /// The five editable zones, highest number first; validation, neighbour fixes and
        /// serialization all work on this list, never on Items.
        /// </summary>
        public List<ZoneProfileHeartRateZoneEditItemModel> HeartZones { get; private set; }

        public bool CanProceed
        {
            get
            {
                return _canProceed;
            }

            set
            {
                _canProceed = value;
                RaisePropertyChanged(() => CanProceed);
            }
        }

        public ICommand NextCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand BackToOverviewCommand { get; private set; }

        public XStyle TitleStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
        };

        public ZoneProfileEnterZonesViewModel()
        {
            AnalyticsTitle = AppRes.Strings.CreateProfile + " Zones";
            DisplayTitle = AppRes.Strings.CreateProfile;

            HeartZones = new List<ZoneProfileHeartRateZoneEditItemModel>
            {
                new ZoneProfileHeartRateZoneEditItemModel(ZoneTypeExtensions.GetZoneColor(5), 5, Validate, FixNearbyZonesValuesIfNeeded, TryNext),
                new ZoneProfileHeartRateZoneEditItemModel(ZoneTypeExtensions.GetZoneColor(4), 4, Validate, FixNearbyZonesValuesIfNeeded, TryNext),
                new ZoneProfileHeartRateZoneEditItemModel(ZoneTypeExtensions.GetZoneColor(3), 3, Validate, FixNearbyZonesValuesIfNeeded, TryNext),
                new ZoneProfileHeartRateZoneEditItemModel(ZoneTypeExtensions.GetZoneColor(2), 2, Validate, FixNearbyZonesValuesIfNeeded, TryNext),
                new ZoneProfileHeartRateZoneEditItemModel(ZoneTypeExtensions.GetZoneColor(1), 1, Validate, FixNearbyZonesValuesIfNeeded, TryNext),
            };

            // Copies the list so the inserts below leave HeartZones holding only the five real
            // zones.
            Items = new List<ZoneProfileHeartRateZoneEditItemModel>(HeartZones);
            Items.Insert(0, new ZoneProfileHeartRateZoneEditItemModel(null, -1, null, null, null));
            // Index 3 is counted after the first insert, so this entry lands between zone 4 and
            // zone 3.
            Items.Insert(3, new ZoneProfileHeartRateZoneEditItemModel(null, -2, null, null, null));

            NextCommand = new AlbevanCommand(Next);
            BackCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });

            BackToOverviewCommand = new AlbevanCommand(() =>
            {
                NavigationService.Close(this);
            });
        }

        private void Validate()
        {
            CanProceed = AreAllZonesValid();
        }

        /// <summary>
        /// Bottoms may equal MINIMUM_HEART_RATE and tops may equal MAXIMUM_HEART_RATE, but a bottom
        /// may not reach the maximum and a top may not sink to the minimum.
        /// </summary>
        private bool AreAllZonesValid()
        {
            // Checks each zone against the limits and that its bottom lies under its top. Order and
            // gaps between zones depend on the neighbour fixes below.
            return HeartZones.TrueForAll(z =>
                z.BottomEnd < z.HighEnd &&
                z.BottomEnd >= Constants.MINIMUM_HEART_RATE &&
                z.BottomEnd < Constants.MAXIMUM_HEART_RATE &&
                z.HighEnd > Constants.MINIMUM_HEART_RATE &&
                z.HighEnd <= Constants.MAXIMUM_HEART_RATE
            );
        }

        private void TryNext()
        {
            if (CanProceed)
            {
                Next();
            }
        }

        private void Next()
        {
            // HeartZones holds five zones, the count the serializer requires, and the serializer
            // writes them lowest number first.
            var args = new ZoneProfileSaveViewModel.ZoneProfileParametr
            {
                Zones = HeartRateZonesSerializer.Serialize(HeartZones)
            };

            NavigationService.Navigate<ZoneProfileSaveViewModel, ZoneProfileSaveViewModel.ZoneProfileParametr>(args);
        }

        private void FixNearbyZonesValuesIfNeeded(ZoneProfileHeartRateZoneEditItemModel updatedItem)
        {
            // The upward pass runs before the downward one, and both start from the edited item,
            // so that item keeps its own values and only its neighbours change.
            FixAboveValueIfNeeded(updatedItem);
            FixBelowValueIfNeeded(updatedItem);
        }

        private void FixAboveValueIfNeeded(ZoneProfileHeartRateZoneEditItemModel prevItem)
        {
            // A top of 0 is treated as not yet entered, so no zone above is moved.
            if (prevItem.HighEnd == 0)
            {
                return;
            }

            // Zone numbers run from 1 to 5, so zone 5 finds no neighbour and the walk ends.
            var nextItem = HeartZones.FirstOrDefault(z => z.Number == prevItem.Number + 1);

            if (nextItem == null)
            {
                return;
            }

            // The zone above gets a bottom one beat over this top even when there was no conflict,
            // so the two ranges touch. For example, a zone 2 top of 140 gives zone 3 a bottom of
            // 141, a zone 3 top of 135 is then raised to 142, and the walk repeats from zone 3.
            nextItem.FixBottomValue(prevItem.HighEnd + 1);

            if (nextItem.HighEnd != 0 && nextItem.HighEnd <= nextItem.BottomEnd)
            {
                nextItem.FixHighValue(nextItem.BottomEnd + 1);
            }

            FixAboveValueIfNeeded(nextItem);
        }

        /// <summary>
        /// Mirror image of the upward pass: the zone below gets a top one beat under this bottom.
        /// For example, a zone 3 bottom of 141 gives zone 2 a top of 140, and a zone 2 bottom of
        /// 145 is then lowered to 139.
        /// </summary>
        private void FixBelowValueIfNeeded(ZoneProfileHeartRateZoneEditItemModel prevItem)
        {
            // A bottom of 0 counts as not entered, so lower zones are left alone.
            if (prevItem.BottomEnd == 0)
            {
                return;
            }

            var nextItem = HeartZones.FirstOrDefault(z => z.Number == prevItem.Number - 1);

            if (nextItem == null)
            {
                return;
            }

            nextItem.FixHighValue(prevItem.BottomEnd - 1);

            if (nextItem.BottomEnd != 0 && nextItem.BottomEnd >= nextItem.HighEnd)
            {
                nextItem.FixBottomValue(nextItem.HighEnd - 1);
            }

            // Continues down to zone 1 or to the first zone whose bottom is 0.
            FixBelowValueIfNeeded(nextItem);
        }
    }
}
