/*
 * Holds one zone's bottom and high heart-rate values in the manual zone entry step, with limits
 * derived from the zone's number. The owner supplies three callbacks. SetValues stores the clamped
 * values, asks the owner to adjust neighbouring zones, then revalidates every zone, while
 * DoneCommand runs the done callback. FixHighValue and FixBottomValue assign a single value
 * without calling back to the owner. Range and RangeOrEmpty are derived from the two values and
 * re-raised whenever either changes.
 */
using System;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones
{
    public class ZoneProfileHeartRateZoneEditItemModel : MvxNotifyPropertyChanged
    {
        public XColor Color { get; private set; }
        public int Number { get; private set; }
        private int _highEnd;
        public int HighEnd
        {
            get
            {
                return _highEnd;
            }

            // Every change re-raises NoValuesEntered, Range and RangeOrEmpty, which are computed
            // from both ends.
            private set
            {
                _highEnd = value;

                RaisePropertyChanged(() => HighEnd);
                RaisePropertyChanged(() => NoValuesEntered);
                RaisePropertyChanged(() => Range);
                RaisePropertyChanged(() => RangeOrEmpty);
            }
        }
        private int _bottomEnd;
        public int BottomEnd
        {
            get
            {
                return _bottomEnd;
            }

            private set
            {
                _bottomEnd = value;

                RaisePropertyChanged(() => BottomEnd);
                RaisePropertyChanged(() => NoValuesEntered);
                RaisePropertyChanged(() => Range);
                RaisePropertyChanged(() => RangeOrEmpty);
            }
        }

        private readonly Action validateAllValues;
        private readonly Action<ZoneProfileHeartRateZoneEditItemModel> fixNearbyZonesValuesIfNeeded;
        private readonly Action done;

        public int MinValue
        {
            get
            {
                // Reserves 2 per lower zone above MINIMUM_HEART_RATE: zone 1 starts at
                // MINIMUM_HEART_RATE and zone 3 at MINIMUM_HEART_RATE + 4.
                var minimumHighEnd = Constants.MINIMUM_HEART_RATE + (Number - 1) * 2;
                return minimumHighEnd;
            }
        }

        public int MaxValue
        {
            get
            {
                // Mirrors MinValue from the top: the zone whose Number equals ZONES_COUNT reaches
                // MAXIMUM_HEART_RATE, and each step below it ends 2 lower.
                var maximumHighEnd = Constants.MAXIMUM_HEART_RATE - (Constants.ZONES_COUNT - Number) * 2;
                return maximumHighEnd;
            }
        }

        public int MinBottomValue
        {
            get { return MinValue; }
        }

        /// <summary>
        /// Bottom may go up to one below the maximum and high must be at least one above the
        /// minimum, which leaves room for a bottom below the high end.
        /// </summary>
        public int MaxBottomValue
        {
            get { return MaxValue - 1; }
        }

        public int MinHighValue
        {
            get { return MinValue + 1; }
        }

        public int MaxHighValue
        {
            get { return MaxValue; }
        }

        public bool NoValuesEntered
        {
            get
            {
                // Zero in both ends is the not-entered marker, which the protected constructor
                // also sets.
                return HighEnd == 0 && BottomEnd == 0;
            }
        }

        public string Range
        {
            get
            {
                return string.Format("{0} - {1}", BottomEnd, HighEnd);
            }
        }

        public string RangeOrEmpty
        {
            get
            {
                if (NoValuesEntered)
                {
                    return AppRes.Strings.Enter;
                }

                return Range;
            }
        }

        public ICommand DoneCommand { get; private set; }

        #region Styles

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

        public XStyle SubheadMidStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Font = FontType.System_Regular,
            Size = 17
        };

        #endregion

        #region ctors

        /// <summary>
        /// Leaves Color, the callbacks and DoneCommand unset; the property setters still run and
        /// raise notifications.
        /// </summary>
        protected ZoneProfileHeartRateZoneEditItemModel()
        {
            HighEnd = BottomEnd = 0;
        }

        public ZoneProfileHeartRateZoneEditItemModel(
            XColor color,
            int zoneNumber,
            Action validateAllValues,
            Action<ZoneProfileHeartRateZoneEditItemModel> fixNearbyZonesValuesIfNeeded,
            Action done)
        {
            Color = color;
            Number = zoneNumber;
            this.validateAllValues = validateAllValues;
            this.fixNearbyZonesValuesIfNeeded = fixNearbyZonesValuesIfNeeded;
            this.done = done;

            DoneCommand = new AlbevanCommand(this.done);
        }
        #endregion

        public void SetValues(int bottomEnd, int highEnd)
        {
            // Only upper limits are enforced here; with MaxHighValue 190, SetValues(150, 200)
            // stores 150 - 190, while a bottom below MinBottomValue passes unchanged.
            bottomEnd = Math.Min(bottomEnd, MaxBottomValue);
            highEnd = Math.Min(highEnd, MaxHighValue);

            BottomEnd = bottomEnd;
            HighEnd = highEnd;

            // Neighbours are adjusted before validation, so validateAllValues sees the final
            // values of all zones.
            fixNearbyZonesValuesIfNeeded(this);
            validateAllValues();
        }

        // triggered from outside, so no fix upward or call fixNearbyZonesValuesIfNeeded
        public void FixHighValue(int newValue)
        {
            // Returning early on an equal value avoids raising change notifications for nothing.
            if (HighEnd == newValue)
            {
                return;
            }

            HighEnd = newValue;
        }

        // triggered from outside, so no fix upward or call fixNearbyZonesValuesIfNeeded
        public void FixBottomValue(int newValue)
        {
            if (BottomEnd == newValue)
            {
                return;
            }

            BottomEnd = newValue;
        }

        public int GetBottomValueToUseAsPreSelectedOnUI()
        {
            // Prefers the stored bottom, then one below the stored high, then a default from the
            // zone number: zone 2 with nothing entered gives 111 + 20 = 131.
            if (BottomEnd != 0)
            {
                return BottomEnd;
            }
            if (HighEnd != 0)
            {
                return HighEnd - 1;
            }

            return 111 + Number * 10;
        }

        public int GetHighValueToUseAsPreSelectedOnUI()
        {
            // Same order for the high end: the stored high, then one above the stored bottom, else
            // 120 + Number * 10, giving 140 for zone 2, nine above that zone's default bottom.
            if (HighEnd != 0)
            {
                return HighEnd;
            }
            if (BottomEnd != 0)
            {
                return BottomEnd + 1;
            }

            return 120 + Number * 10;
        }
    }
}
