// 010 as a library: a run written to a FIT file, read back, and its calories counted from the heart-rate zones
// that came back. From the root: dotnet run ALBEVAN.MyPlan.ActivityUtil/example/FitRoundTrip.cs
#:project ../ALBEVAN.MyPlan.ActivityUtil.csproj
using System;
using System.IO;
using System.Linq;
using ALBEVAN.MyPlan.ActivityUtil.Calories;
using ALBEVAN.MyPlan.ActivityUtil.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;

// A fixed UTC start, so the printed start time can be checked after the round trip.
var start = new DateTime(2024, 5, 1, 7, 0, 0, DateTimeKind.Utc);
// TimerSeconds 1800 matches the 30 minutes between StartTime and EndTime.
var run = new Activity { StartTime = start, EndTime = start.AddMinutes(30), TimerSeconds = 1800, Type = ActivityType.Running, Description = "Morning run" };
run.Channels["heart-rate"] = new Activity.Channel();
// Six samples, one every five minutes at offsets 0 to 1500 seconds, rising from 120 to 170 bpm
// (minute 25 gives 120 + 50).
for (uint minute = 0; minute < 30; minute += 5)
    run.Channels["heart-rate"].Events.Add(new HeartRateChannelEvent { Offset = minute * 60, BeatsPerMinute = 120 + 2 * (int)minute });
var heartRate = new HeartRateDetail();
// Zone n spans 81+20n to 100+20n, so zone 1 is 101–120 and zone 5 is 181–200; 1200 s in zone 2
// plus 600 s in zone 3 add up to the 1800 timer seconds.
for (int zone = 1; zone <= 5; zone++)
    heartRate.Zones.Add(new HeartRateZone { Key = (HeartRateZoneEnum)zone, LowHeartRate = 81 + 20 * zone, HighHeartRate = 100 + 20 * zone, TimeInZone = zone == 2 ? 1200 : zone == 3 ? 600 : 0 });
run.Details["heart-rate"] = heartRate;

var file = Path.Combine(Path.GetTempPath(), "run.fit");
// The using block closes the file before it is reopened for reading.
using (var output = File.Create(file))
    new FitActivityTransformer().Serialize(run, output);
Activity read;
using (var input = File.OpenRead(file))
    read = new FitActivityTransformer().Deserialize(input);
// The size is read before the file is deleted.
Console.WriteLine($"FIT file: {new FileInfo(file).Length} bytes");
File.Delete(file);
Console.WriteLine($"{read.Type.Name} \"{read.Description}\", {read.StartTime.ToUniversalTime():u}, {read.TimerSeconds / 60} min, heart rate "
    + string.Join(" ", read.GetChannelEvents<HeartRateChannelEvent>("heart-rate").Select(e => e.BeatsPerMinute)));
var calories = CalorieCalculatorFactory.GetCalorieCalculator(read).CalculateCalories();
Console.WriteLine($"calories {calories.TotalCalories} (fat {calories.FatCalories}, carbohydrate {calories.CarbCalories})");
