/*
 * Converts five heart-rate zones to and from one text string so they can travel between wizard
 * steps as a navigation parameter. Both Serialize overloads sort by zone number, map each zone to
 * a SimpleZone and share a check that exactly five are present. Each zone is written as bottom,
 * comma, top, then "|", so the zones come out as "100,119|120,139|140,159|160,179|180,200|".
 * Deserialize reads such a string back, types the first segment as zone 1, and returns the zones
 * highest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Modules.Workouts.Models.LTConnect;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.EnterZones;

namespace CYRINO.Health.Core.Modules.Workouts.ViewModels.ZoneProfiles.Wizard.Utilities
{
    public static class HeartRateZonesSerializer
    {
        static readonly char SimpleZonesDelimeter = '|';
        static readonly int ExpectedZonesCount = 5;

        struct SimpleZone
        {
            public static readonly char ValuesDelimeter = ',';

            public int High;
            public int Bottom;

            /// <summary>
            /// Takes the top first, although ToString and the string constructor put the bottom
            /// first.
            /// </summary>
            public SimpleZone(int high, int bottom)
            {
                High = high;
                Bottom = bottom;
            }

            public SimpleZone(string fromStrValue)
            {
                var split = fromStrValue.Split(new char[] { ValuesDelimeter }, StringSplitOptions.RemoveEmptyEntries);

                // Each segment must split into exactly two parts, and int.Parse throws if either
                // part is not a number.
                if (split.Length != 2)
                {
                    throw new InvalidOperationException($"Could not convert '{typeof(SimpleZone).Name}' to {fromStrValue}");
                }

                Bottom = int.Parse(split[0]);
                High = int.Parse(split[1]);
            }

            public override string ToString()
            {
                return $"{Bottom}{ValuesDelimeter}{High}";
            }
        }

        public static string Serialize(List<ZoneProfileHeartRateZoneEditItemModel> zones)
        {
            return Serialize(
                zones
                .OrderBy(z => z.Number)
                .Select(z => new SimpleZone(z.HighEnd, z.BottomEnd))
                .ToList()
            );
        }

        public static string Serialize(List<ZoneModel> zones)
        {
            return Serialize(
                zones
                .OrderBy(z => (int)z.Type)
                .Select(z => new SimpleZone(z.Top, z.Bottom))
                .ToList()
            );
        }

        static string Serialize(List<SimpleZone> zones)
        {
            if (zones == null)
            {
                throw new NullReferenceException($"{nameof(zones)} is empty");
            }

            // this app supports only these many zones
            if (zones.Count != ExpectedZonesCount)
            {
                throw new NotSupportedException($"zones count of {zones.Count} is not supported");
            }

            // Every zone, the last one included, is followed by the delimiter, so the string ends
            // in "|".
            return zones.Aggregate("", (aggr, next) =>
            {
                return aggr + next.ToString() + SimpleZonesDelimeter;
            });
        }

        public static List<ZoneModel> Deserialize(string serialized)
        {
            if (string.IsNullOrEmpty(serialized))
            {
                throw new NullReferenceException($"{nameof(serialized)} zones string is empty");
            }

            // RemoveEmptyEntries drops the empty piece after the trailing "|", so only the five
            // zone segments remain.
            var strZones = serialized.Split(new char[] { SimpleZonesDelimeter }, StringSplitOptions.RemoveEmptyEntries);

            // this app supports only here many zones
            if (strZones.Length != ExpectedZonesCount)
            {
                throw new NotSupportedException($"{nameof(serialized)} zones count of {strZones.Length} is not supported");
            }

            return strZones
                .Select(z => new SimpleZone(z))
                .Select((sz, i) => new ZoneModel
                {
                    Bottom = sz.Bottom,
                    Top = sz.High,
                    Type = (ZoneType)(i + 1),
                    Name = ((ZoneType)(i + 1)).GetName()
                })
                .Reverse()
                .ToList();
        }
    }
}
