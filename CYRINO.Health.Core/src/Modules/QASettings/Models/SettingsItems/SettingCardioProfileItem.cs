/*
 * Switch row that turns the mock metabolic profile on and off. Switching on first looks up a
 * profile whose AssessmentType is "MockProfile" through the workout data manager. It creates that
 * profile with five zones if none exists, or refreshes its usage date if one does, and only then
 * stores the QASettings flag. Switching off just clears the flag and leaves any profile in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems.BaseItems;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.Models;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using MvvmCross.Platform;

namespace CYRINO.Health.Core.Modules.QASettings.Models.SettingsItems
{
    public class SettingCardioProfileItem : BaseSwitchSettingItem
    {
        private bool _value;
        /// <summary>
        /// This assessment type is used both to find an existing mock profile and to tag a new one,
        /// so the lookup and the creation agree.
        /// </summary>
        private string _nameProfile = "MockProfile";

        public SettingCardioProfileItem()
        {
            Name = "Mock Cardio Profile";
            // When the stored flag is true, this setter call repeats the lookup, so each
            // construction either creates the profile or refreshes its usage date.
            Value = Core.QASettings.IsMockCardioProfileOn;
        }
        public override bool Value
        {
            get { return _value; }
            set
            {
                if(value)
                {
                    var wm = Mvx.Resolve<IWorkoutDataManager>();
                    // FirstOrDefault returns null when no profile has this type, which selects the
                    // creation branch; if several match, only the first is touched.
                    var profile = wm.GetMetabolicProfiles().FirstOrDefault(x => x.AssessmentType == _nameProfile);
                    if (profile == null)
                    {
                        var mockProfile = new MetabolicProfileModel
                        {
                            AssessmentDateTime = DateTime.UtcNow,
                            AssessmentType = _nameProfile,
                            IsCustom = true,
                            LastSelectedDate = DateTime.UtcNow,
                            Zones = new List<ZoneModel>
                            {
                                new ZoneModel
                                {
                                    // Zone bounds are contiguous with no gaps or overlap, running
                                    // from 85 up to 200: each Bottom is the previous Top plus one,
                                    // e.g. 109 then 110.
                                    Type = ZoneType.First,
                                    Bottom = 85,
                                    Top = 109,
                                    Name = "zone 1"
                                },
                                new ZoneModel
                                {
                                    Type = ZoneType.Second,
                                    Bottom = 110,
                                    Top = 124,
                                    Name = "zone 2"
                                },
                                new ZoneModel
                                {
                                    Type = ZoneType.Third,
                                    Bottom = 125,
                                    Top = 144,
                                    Name = "zone 3"
                                },
                                new ZoneModel
                                {
                                    Type = ZoneType.Fourth,
                                    Bottom = 145,
                                    Top = 179,
                                    Name = "zone 4",
                                },
                                new ZoneModel
                                {
                                    Type = ZoneType.Fifth,
                                    Bottom = 180,
                                    Top = 200,
                                    Name = "zone 5"
                                }
                            }
                        };
                        wm.AddMetabolicProfile(mockProfile);
                    }
                    else
                    {
                        // An existing mock profile is reused rather than added again, so repeated
                        // toggles do not multiply it.
                        wm.UpdateMetabolicProfileUsageDate(profile);
                    }
                }
                Core.QASettings.IsMockCardioProfileOn = value;
                SetProperty(ref _value, value);
            }
        }
    }
}
