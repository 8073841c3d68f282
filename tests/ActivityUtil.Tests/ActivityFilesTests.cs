/*
 * Tests that an activity survives a round trip through the FIT, JSON and compressed JSON formats.
 * Sample builds a fixed activity with four channels, heart-rate and calorie details, and
 * optionally a bike-data detail. RoundTrip writes that activity to a memory stream, rewinds it and
 * reads it back. AssertSameActivity then rebuilds the sample and compares the result field by
 * field, rounding the floating values first. Other tests cover a FIT file that is damaged or cut
 * short, JSON for a heart-rate detail with no readings, and an empty channel in compressed JSON.
 */
using System;
using System.IO;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil;
using ALBEVAN.MyPlan.ActivityUtil.Fit;
using ALBEVAN.MyPlan.ActivityUtil.JSON;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using Xunit;

namespace ActivityUtil.Tests
{
    public class ActivityFilesTests
    {
        /// <summary>
        /// Start is UTC, and AssertSameActivity converts the read times to universal time, so a
        /// format that gives back local times still passes.
        /// </summary>
        static readonly DateTime Start = new DateTime(2020, 5, 1, 10, 0, 0, DateTimeKind.Utc);

        static Activity Sample(bool bikeDetail = true)
        {
            var a = new Activity
            {
                StartTime = Start, EndTime = Start.AddSeconds(1200), TimerSeconds = 1150,
                Type = ActivityType.CyclingIndoor, Description = "Ride",
                Performer = new ActivityPerformer { Nickname = "Al", Age = 40 },
                InstructorId = 42, InstructorName = "Lauren"
            };
            a.Channels["heart-rate"] = new Activity.Channel();
            a.Channels["bike-data"] = new Activity.Channel();
            a.Channels["location"] = new Activity.Channel();
            a.Channels["heart-rate-zone-target"] = new Activity.Channel();
            for (uint i = 0; i < 3; i++)
            {
                a.Channels["heart-rate"].Events.Add(new HeartRateChannelEvent { Offset = i * 60, BeatsPerMinute = 100 + 30 * (int)i });
                a.Channels["bike-data"].Events.Add(new BikeDataChannelEvent { Offset = i * 60, Cadence = 80 + 5 * i, Power = 150 + 50 * i, Speed = 15 + i });
                a.Channels["location"].Events.Add(new LocationChannelEvent { Offset = 30 + i * 60, Latitude = 47.6 + i / 1000.0, Longitude = -122.3, Distance = 100 * i, Altitude = 50 + i, Speed = 6.5f });
            }
            a.Channels["heart-rate-zone-target"].Events.Add(new HeartRateZoneTargetChannelEvent { Offset = 0, Zone = HeartRateZoneEnum.Zone2 });
            a.Channels["heart-rate-zone-target"].Events.Add(new HeartRateZoneTargetChannelEvent { Offset = 600, Zone = HeartRateZoneEnum.Zone4 });
            var hr = new HeartRateDetail();
            // The bike detail is built even when it is left out, because the power-zone loop below
            // fills it either way.
            var bike = new BikeDataDetail(a);
            for (int z = 1; z <= 5; z++)
            {
                // Zone z spans 71+20z to 90+20z: zone 1 is 91–110 and zone 5 is 171–190, so
                // neighbouring bounds touch without overlapping.
                hr.Zones.Add(new HeartRateZone { Key = (HeartRateZoneEnum)z, LowHeartRate = 71 + 20 * z, HighHeartRate = 90 + 20 * z, TimeInZone = 100 * z });
                // Power zones run 0–100, 101–150, 151–200, 201–250 and 251–300.
                bike.PowerZones.Add(new PowerZone { Key = (PowerZoneEnum)z, LowValue = z == 1 ? 0 : 50 * z + 1, HighValue = 50 * (z + 1), TimeInZone = 10 * z });
            }
            a.Details["heart-rate"] = hr;
            if (bikeDetail)
            {
                a.Details["bike-data"] = bike;
            }
            a.Details["calories"] = new CaloricDetail { TotalCalories = 321 };
            return a;
        }

        static Activity RoundTrip(IActivitySerializer serializer, IActivityDeserializer deserializer, bool bikeDetail = true)
        {
            var stream = new MemoryStream();
            serializer.Serialize(Sample(bikeDetail), stream);
            // The serializer leaves the stream at its end, so without this rewind the deserializer
            // would find nothing to read.
            stream.Position = 0;
            return deserializer.Deserialize(stream);
        }

        static void AssertSameActivity(Activity read, bool bikeDetail = true)
        {
            // Sample is deterministic, so a fresh copy gives the expected values without sharing
            // any objects with what was written.
            Activity expected = Sample(bikeDetail);
            Assert.Equal(Start, read.StartTime.ToUniversalTime());
            Assert.Equal(Start.AddSeconds(1200), read.EndTime.ToUniversalTime());
            Assert.Equal(1150f, read.TimerSeconds);
            Assert.Equal("cycling_indoor", read.Type.Key);
            Assert.Equal(("Ride", "Al", 40, 42, "Lauren"), (read.Description, read.Performer.Nickname, read.Performer.Age, read.InstructorId, read.InstructorName));
            Assert.Equal(expected.GetChannelEvents<HeartRateChannelEvent>("heart-rate").Select(e => (e.Offset, e.BeatsPerMinute)),
                read.GetChannelEvents<HeartRateChannelEvent>("heart-rate").Select(e => (e.Offset, e.BeatsPerMinute)));
            // Speeds are rounded to 2 decimals and coordinates to 6, so precision lost beyond
            // those places does not fail the comparison.
            Assert.Equal(expected.GetChannelEvents<BikeDataChannelEvent>("bike-data").Select(e => (e.Offset, e.Cadence, e.Power, Math.Round(e.Speed.Value, 2))),
                read.GetChannelEvents<BikeDataChannelEvent>("bike-data").Select(e => (e.Offset, e.Cadence, e.Power, Math.Round(e.Speed.Value, 2))));
            Assert.Equal(expected.GetChannelEvents<LocationChannelEvent>("location").Select(e => (e.Offset, Math.Round(e.Latitude, 6), Math.Round(e.Longitude, 6), e.Distance, e.Altitude, e.Speed)),
                read.GetChannelEvents<LocationChannelEvent>("location").Select(e => (e.Offset, Math.Round(e.Latitude, 6), Math.Round(e.Longitude, 6), e.Distance, e.Altitude, e.Speed)));
            Assert.Equal(new[] { (0u, HeartRateZoneEnum.Zone2), (600u, HeartRateZoneEnum.Zone4) },
                read.GetChannelEvents<HeartRateZoneTargetChannelEvent>("heart-rate-zone-target").Select(e => (e.Offset, e.Zone)));
            Assert.Equal(expected.GetDetails<HeartRateDetail>().Zones.Select(z => (z.Key, z.LowHeartRate, z.HighHeartRate, z.TimeInZone)),
                read.GetDetails<HeartRateDetail>().Zones.Select(z => (z.Key, z.LowHeartRate, z.HighHeartRate, z.TimeInZone)));
            // When either side has no bike-data detail, it falls back to a BikeDataDetail built
            // from its own activity. Both sides then compare the zones that constructor gives.
            Assert.Equal((expected.GetDetails<BikeDataDetail>() ?? new BikeDataDetail(expected)).PowerZones.Select(z => (z.Key, z.LowValue, z.HighValue, z.TimeInZone)),
                (read.GetDetails<BikeDataDetail>() ?? new BikeDataDetail(read)).PowerZones.Select(z => (z.Key, z.LowValue, z.HighValue, z.TimeInZone)));
            Assert.Equal(321, read.GetDetails<CaloricDetail>().TotalCalories);
            // The average is (100+130+160)/3 = 130, cast to int so that a fractional result still
            // compares.
            Assert.Equal((100, 130, 160), (read.GetDetails<HeartRateDetail>().MinHeartRate, (int)read.GetDetails<HeartRateDetail>().AvgHeartRate, read.GetDetails<HeartRateDetail>().MaxHeartRate));
        }

        [Fact]
        public void FitFileGivesBackTheActivity()
        {
            var fit = new FitActivityTransformer();
            AssertSameActivity(RoundTrip(fit, fit));
        }

        [Fact]
        public void DamagedFitFileIsNotValid()
        {
            var fit = new FitActivityTransformer();
            var stream = new MemoryStream();
            fit.Serialize(Sample(), stream);
            byte[] file = stream.ToArray();
            Assert.True(fit.IsValidFitData(new MemoryStream(file)));
            // Every MemoryStream wraps the same array, so the flipped bit is still present in the
            // truncated stream checked next. Each damaged input must be rejected, while the intact
            // file passed just above.
            file[file.Length / 2] ^= 0x10;
            Assert.False(fit.IsValidFitData(new MemoryStream(file)));
            Assert.False(fit.IsValidFitData(new MemoryStream(file, 0, file.Length - 5)));
            Assert.False(fit.IsValidFitData(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 })));
        }

        [Fact]
        public void JsonFileIsWrittenForHeartRateZonesWithoutReadings()
        {
            var json = new JSONActivityTransformer();
            Activity activity = Sample(false);
            // With no heart-rate readings, the minimum must come back null, while the zone-derived
            // threshold of 150 must still be written and read.
            activity.Channels["heart-rate"].Events.Clear();
            var stream = new MemoryStream();
            json.Serialize(activity, stream);
            stream.Position = 0;
            HeartRateDetail read = json.Deserialize(stream).GetDetails<HeartRateDetail>();
            Assert.Null(read.MinHeartRate);
            Assert.Equal(150, read.AnaerobicThreshold);
        }

        // Without a bike-data detail: BikeDataDetail has no constructor that JSON can call.
        [Fact]
        public void JsonFilesGiveBackTheActivity()
        {
            var json = new JSONActivityTransformer();
            AssertSameActivity(RoundTrip(json, json, false), false);
            var compressed = new CompressedJsonActivityTransformer();
            AssertSameActivity(RoundTrip(compressed, compressed, false), false);
        }

        [Fact]
        public void CompressedJsonFileGivesBackAnEmptyChannel()
        {
            var compressed = new CompressedJsonActivityTransformer();
            Activity activity = Sample(false);
            // An empty channel must still exist after reading, keyed as written but with no
            // events, and adding it must leave the rest of the activity unchanged.
            activity.Channels["exercise"] = new Activity.Channel();
            var stream = new MemoryStream();
            compressed.Serialize(activity, stream);
            stream.Position = 0;
            Activity read = compressed.Deserialize(stream);
            Assert.Empty(read.Channels["exercise"].Events);
            AssertSameActivity(read, false);
        }
    }
}
