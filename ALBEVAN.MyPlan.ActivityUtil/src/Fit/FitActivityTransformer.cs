/*
 * Converts between the in-memory Activity model and the FIT binary format using the Dynastream
 * SDK. Reading sends every decoded message to a handler chosen by message number, and each handler
 * fills the same Activity. It then fills in missing start, end and timer values from channel
 * events and rebases absolute event timestamps to offsets from the start. Writing builds the
 * session message first, writes the remaining messages in a fixed order, and writes the session
 * last, once the summaries and instructor developer fields are stored on it. Record messages merge
 * heart-rate, bike-data and location events that share a timestamp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dynastream.Fit;
using ALBEVAN.MyPlan.ActivityUtil.Calculators;
using ALBEVAN.MyPlan.ActivityUtil.Model;
using ALBEVAN.MyPlan.ActivityUtil.Model.ChannelEvents;
using ALBEVAN.MyPlan.ActivityUtil.Model.Detail;
using Activity = ALBEVAN.MyPlan.ActivityUtil.Model.Activity;
using DateTime = Dynastream.Fit.DateTime;

namespace ALBEVAN.MyPlan.ActivityUtil.Fit {
  public class FitActivityTransformer : IActivitySerializer, IActivityDeserializer {
    /// <summary>
    /// Copied byte by byte into the developer data id message by GetDeveloperDataIdMesg; both
    /// instructor field descriptions refer back to that message through developer data index 0.
    /// </summary>
    private static readonly byte[] ApplicationId = {
      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
    };

    /// <summary>
    /// Used as the field name in the developer field description for the instructor id, whose value
    /// Serialize attaches to the session message.
    /// </summary>
    public const string InstructorIdCustomFieldName = "instructor_id";

    /// <summary>
    /// Used as the field name in the developer field description for the instructor name.
    /// </summary>
    public const string InstructorNameCustomFieldName = "instructor_name";

    /// <summary>
    /// Maps a FIT global message number to the handler that copies that message into the Activity;
    /// message numbers not in the map are ignored while decoding.
    /// </summary>
    private readonly Dictionary<ushort, IFitMessageHandler> _handlers;

    /// <summary>
    /// One handler per supported message type is created here and reused for every Deserialize call
    /// on this instance, so any state a handler keeps lives as long as the transformer.
    /// </summary>
    public FitActivityTransformer() {
      _handlers = new Dictionary<ushort, IFitMessageHandler> {
        {RecordMesg.Num, new FitRecordMessageHandler()},
        {HrZoneMesg.Num, new FitHeartRateZoneMessageHandler()},
        {PowerZoneMesg.Num, new FitPowerZoneMessageHandler()},
        {SessionMesg.Num, new FitSessionMessageHandler()},
        {SportMesg.Num, new FitSportMessageHandler()},
        {UserProfileMesg.Num, new FitUserProfileMessageHandler()},
        {WorkoutStepMesg.Num, new FitWorkoutStepMessageHandler()},
        {TotalsMesg.Num, new FitTotalsMessageHandler()},
        {FileIdMesg.Num, new FitFileIdMessageHandler()}
      };
    }

    /// <summary>
    /// Handlers run synchronously inside decode.Read, so when it returns every known message has
    /// been applied; the steps after it only repair values that no message set.
    /// </summary>
    public Activity Deserialize(Stream fitData) {
      Activity activity = new Activity();
      Decode decode = new Decode();
      decode.MesgEvent += (o, e) => {
        IFitMessageHandler handler;
        if (_handlers.TryGetValue(e.mesg.Num, out handler)) {
          handler.OnMessage(e.mesg, activity);
        }
      };
      decode.Read(fitData);

      // A Year of 1 means StartTime still holds the default DateTime. The first event of the first
      // channel is then read as a FIT timestamp, which works because offsets are still absolute
      // here; rebasing happens further down.
      if (activity.StartTime.Year == 1 && activity.Channels.Count > 0) {
        if (activity.Channels.First().Value.Events.Count > 0) {
          activity.StartTime = new DateTime(activity.Channels.First().Value.Events.First().Offset).GetDateTime();
        }
      }

      // Same fallback for the end, using the last event of that channel, so it relies on that
      // channel's events being in time order.
      if (activity.EndTime.Year == 1 && activity.Channels.Count > 0) {
        if (activity.Channels.First().Value.Events.Count > 0) {
          activity.EndTime = new DateTime(activity.Channels.First().Value.Events.Last().Offset).GetDateTime();
        }
      }

      // The int cast truncates, so any timer value under one second counts as missing and is
      // replaced by end minus start. For example, 10:00:00 to 10:45:30 gives 2730 seconds.
      if ((int) (activity.TimerSeconds) == 0) {
        activity.TimerSeconds = (float) (activity.EndTime.Subtract(activity.StartTime).TotalSeconds);
      }

      //should always be positive in case we have message timestamps that go farther back than 1990
      uint activityStartTimestamp = new DateTime(activity.StartTime.ToUniversalTime()).GetTimeStamp();
      foreach (Activity.Channel chan in activity.Channels.Values) {
        // Only offsets above 2592000 are treated as absolute FIT timestamps and rebased; smaller
        // values are left alone as already relative. For example, an event at 1000003600 with a
        // start timestamp of 1000000000 becomes offset 3600.
        foreach (Activity.Channel.Event e in chan.Events.Where(e => e.Offset > 2592000)) {
          e.Offset -= activityStartTimestamp;
        }
      }

      // Called last, once start, end, timer and offsets are final.
      activity.PopulateCalculatedFields();
      return activity;
    }

    /// <summary>
    /// Order matters here. Each definition comes before its data, and the developer data id and
    /// field descriptions come before the session that carries developer fields. The session is
    /// written last, after the summary helpers have filled it.
    /// </summary>
    public void Serialize(Activity activity, Stream stream) {
      // A missing timer is derived from end minus start and written back into the passed activity,
      // so the caller sees the change.
      if (activity.TimerSeconds <= 0) {
        activity.TimerSeconds = (float) (activity.EndTime.Subtract(activity.StartTime).TotalSeconds);
      }

      Encode encode = new Encode(ProtocolVersion.V20);
      // Built up front because the record messages need its start timestamp. It is filled further
      // by the instructor and summary helpers before being written at the end.
      SessionMesg sessionMesg = CreateSessionMessage(activity);

      encode.Open(stream);
      WriteRecord(encode, GetFileHeader(activity.ManufacturerId, activity.ProductName));
      DeveloperDataIdMesg developerIdMesg = GetDeveloperDataIdMesg();
      encode.Write(developerIdMesg);

      // These stay null when the matching instructor value is absent, and the Save helpers below
      // then add nothing to the session.
      FieldDescriptionMesg instructorIdDescriptionMesg = null;
      FieldDescriptionMesg instructorNameDescriptionMesg = null;
      if (activity.InstructorId.HasValue) {
        instructorIdDescriptionMesg = GetInstructorIdFieldDescriptionMesg();
        encode.Write(instructorIdDescriptionMesg);
      }

      if (!String.IsNullOrEmpty(activity.InstructorName)) {
        instructorNameDescriptionMesg = GetInstructorNameFieldDescriptionMesg();
        encode.Write(instructorNameDescriptionMesg);
      }

      SaveInstructorIdMesg(sessionMesg, developerIdMesg, instructorIdDescriptionMesg, activity.InstructorId);
      SaveInstructorNameMesg(sessionMesg, developerIdMesg, instructorNameDescriptionMesg, activity.InstructorName);

      if (activity.Performer != null) {
        WriteRecord(encode, GetUserProfile(activity.Performer));
      }

      HeartRateDetail hrDetail = activity.GetDetails<HeartRateDetail>();
      WriteRecords(encode, GetHeartRateZoneMessages(hrDetail));
      WriteRecord(encode, CreateSportMessage(activity));

      BikeDataDetail bikeDetail = activity.GetDetails<BikeDataDetail>();
      WriteRecords(encode, GetBikePowerZones(bikeDetail));

      // Each zone-target event becomes one workout step whose duration runs to the next event.
      List<HeartRateZoneTargetChannelEvent> hrChannelEvents =
        activity.GetChannelEvents<HeartRateZoneTargetChannelEvent>("heart-rate-zone-target").ToList();
      WriteRecords(encode, GetWorkoutSteps(activity, hrChannelEvents));

      // Records are stamped as this start timestamp plus each event's offset, which reverses the
      // rebasing done in Deserialize.
      uint sessionStartTimestamp = sessionMesg.GetStartTime().GetTimeStamp();
      WriteRecords(encode, GetRecordMessages(activity, sessionStartTimestamp));

      CaloricDetail calDetail = activity.GetDetails<CaloricDetail>();
      WriteRecord(encode, GetCalorieTotals(calDetail));

      // Runs after CreateSessionMessage, so a bike-data distance replaces the distance-detail
      // total set there.
      SaveHeartRateZoneSummary(hrDetail, sessionMesg);
      SaveBikeDataSummary(bikeDetail, sessionMesg);
      WriteRecord(encode, sessionMesg);

      encode.Close();
    }

    /// <summary>
    /// Only FitException counts as invalid; any other exception from reading the stream propagates
    /// to the caller.
    /// </summary>
    public bool IsValidFitData(Stream fitData) {
      Decode decode = new Decode();
      try {
        return decode.CheckIntegrity(fitData);
      } catch (FitException) {
        return false;
      }
    }

    /// <summary>
    /// The ushort cast keeps only the low 16 bits of manufacturerId. Product is fixed at 1 and
    /// number at 0.
    /// </summary>
    private static FileIdMesg GetFileHeader(int manufacturerId, string productName) {
      FileIdMesg fileIdMesg = new FileIdMesg();
      fileIdMesg.SetType(Dynastream.Fit.File.Activity);
      fileIdMesg.SetManufacturer((ushort) manufacturerId);
      if (productName != null) {
        fileIdMesg.SetProductName(productName);
      }

      fileIdMesg.SetProduct(1);
      fileIdMesg.SetNumber(0);

      return fileIdMesg;
    }

    private static DeveloperDataIdMesg GetDeveloperDataIdMesg() {
      DeveloperDataIdMesg developerIdMesg = new DeveloperDataIdMesg();
      for (int i = 0; i < ApplicationId.Length; i++) {
        developerIdMesg.SetApplicationId(i, ApplicationId[i]);
      }

      developerIdMesg.SetDeveloperDataIndex(0);
      return developerIdMesg;
    }

    /// <summary>
    /// Declares developer field 0 under developer data index 0. The session value written by
    /// SaveInstructorIdMesg is matched to this description through those two numbers.
    /// </summary>
    private static FieldDescriptionMesg GetInstructorIdFieldDescriptionMesg() {
      FieldDescriptionMesg instructorIdFieldDescription = new FieldDescriptionMesg();
      instructorIdFieldDescription.SetDeveloperDataIndex(0);
      instructorIdFieldDescription.SetFieldDefinitionNumber(0);

      instructorIdFieldDescription.SetFitBaseTypeId(7);
      instructorIdFieldDescription.SetFieldName(0, InstructorIdCustomFieldName);
      instructorIdFieldDescription.SetUnits(0, "id");

      return instructorIdFieldDescription;
    }

    /// <summary>
    /// Same as the id description but as field 1, so the two instructor fields stay distinct under
    /// the same developer index.
    /// </summary>
    private static FieldDescriptionMesg GetInstructorNameFieldDescriptionMesg() {
      FieldDescriptionMesg instructorNameFieldDescription = new FieldDescriptionMesg();
      instructorNameFieldDescription.SetDeveloperDataIndex(0);
      instructorNameFieldDescription.SetFieldDefinitionNumber(1);

      instructorNameFieldDescription.SetFitBaseTypeId(7);
      instructorNameFieldDescription.SetFieldName(0, InstructorNameCustomFieldName);
      instructorNameFieldDescription.SetUnits(0, "name");
      return instructorNameFieldDescription;
    }

    /// <summary>
    /// The id is stored as the UTF-8 text of its decimal form, not as a number: 42 becomes the two
    /// bytes of "42". The early return keeps the session from carrying a field whose description
    /// was never written.
    /// </summary>
    private static void SaveInstructorIdMesg(SessionMesg sessionMesg, DeveloperDataIdMesg developerIdMesg, FieldDescriptionMesg instructorIdDescriptionMesg,
                                             int? instructorId) {
      if (instructorIdDescriptionMesg == null) {
        return;
      }

      DeveloperField instructorIdField = new DeveloperField(instructorIdDescriptionMesg, developerIdMesg);
      sessionMesg.SetDeveloperField(instructorIdField);
      instructorIdField.SetValue(Encoding.UTF8.GetBytes(instructorId.ToString()));
    }

    /// <summary>
    /// Stores the name as UTF-8 bytes, with the same early return as the id.
    /// </summary>
    private static void SaveInstructorNameMesg(SessionMesg sessionMesg, DeveloperDataIdMesg developerIdMesg, FieldDescriptionMesg instuctorNameDescriptionMesg,
                                               string instructorName) {
      if (instuctorNameDescriptionMesg == null) {
        return;
      }

      DeveloperField instructorNameField = new DeveloperField(instuctorNameDescriptionMesg, developerIdMesg);
      sessionMesg.SetDeveloperField(instructorNameField);
      instructorNameField.SetValue(Encoding.UTF8.GetBytes(instructorName));
    }

    /// <summary>
    /// Nickname and age are set only when present. An age of zero or less is omitted, and the byte
    /// cast keeps only the low 8 bits of larger ages.
    /// </summary>
    private static UserProfileMesg GetUserProfile(ActivityPerformer user) {
      UserProfileMesg userProfile = new UserProfileMesg();
      if (!String.IsNullOrEmpty(user.Nickname)) {
        userProfile.SetFriendlyName(Encoding.UTF8.GetBytes(user.Nickname));
      }

      if (user.Age.HasValue && user.Age > 0) {
        userProfile.SetAge((byte) user.Age);
      }

      return userProfile;
    }

    /// <summary>
    /// Elapsed time is end minus start, while timer time is the possibly derived TimerSeconds. The
    /// session timestamp is also set to the start time.
    /// </summary>
    private static SessionMesg CreateSessionMessage(Activity activity) {
      SessionMesg sessionMesg = new SessionMesg();
      sessionMesg.SetStartTime(new DateTime(activity.StartTime.ToUniversalTime()));
      sessionMesg.SetTotalElapsedTime((float) ((activity.EndTime - activity.StartTime).TotalSeconds));
      sessionMesg.SetTotalTimerTime(activity.TimerSeconds);

      sessionMesg.SetTimestamp(new DateTime(activity.StartTime.ToUniversalTime()));

      if (activity.Type != null) {
        if (activity.Type.FitSportId != null) {
          sessionMesg.SetSport((Sport) activity.Type.FitSportId);
          sessionMesg.SetSubSport((SubSport) activity.Type.FitSubSportId);
        }
      }

      DistanceDetail distanceDetail = activity.GetDetails<DistanceDetail>();
      // Distance details are in miles; converting to kilometres and multiplying by 1000 gives
      // metres, so 10 miles is about 16093 m.
      if (distanceDetail != null && distanceDetail.DistanceInMiles > 0) {
        sessionMesg.SetTotalDistance((float) (UnitConverter.MilesToKilometers(distanceDetail.DistanceInMiles) * 1000)); //[m]
      }

      return sessionMesg;
    }

    private static void SaveHeartRateZoneSummary(HeartRateDetail hrDetail, SessionMesg sessionMesg) {
      if (hrDetail == null) {
        return;
      }

      // Each zone's enum value is used directly as the time-in-zone index.
      foreach (HeartRateZone zone in hrDetail.Zones) {
        sessionMesg.SetTimeInHrZone((int) zone.Key, zone.TimeInZone);
      }

      // These heart rates are cast to byte without the 255 cap applied in the record and zone
      // messages.
      if (hrDetail.AvgHeartRate.HasValue) {
        sessionMesg.SetAvgHeartRate((byte) hrDetail.AvgHeartRate);
      }

      if (hrDetail.MaxHeartRate.HasValue) {
        sessionMesg.SetMaxHeartRate((byte) hrDetail.MaxHeartRate);
      }

      if (hrDetail.MinHeartRate.HasValue) {
        sessionMesg.SetMinHeartRate((byte) hrDetail.MinHeartRate);
      }
    }

    /// <summary>
    /// Emits zone boundaries as a chain. Zone1 first yields its low boundary as BZ1, then every
    /// zone yields its high boundary under the label from GetZoneBoundaryLabel. Five zones give six
    /// messages, e.g. BZ1 100, Z12 120, Z23 140, Z34 160, Z45 175, TZ5 190.
    /// </summary>
    private static IEnumerable<HrZoneMesg> GetHeartRateZoneMessages(HeartRateDetail hrDetail) {
      if (hrDetail == null) {
        yield break;
      }

      foreach (HeartRateZone zone in hrDetail.Zones) {
        if (zone.Key == HeartRateZoneEnum.Zone1) {
          yield return CreateHeartRateZoneMessage("BZ1", zone.LowHeartRate);
        }

        yield return CreateHeartRateZoneMessage(GetZoneBoundaryLabel(zone.Key), zone.HighHeartRate);
      }
    }

    /// <summary>
    /// Returns null when there is no description, and WriteRecord then skips the sport message
    /// entirely, even if a sport type is set.
    /// </summary>
    private static SportMesg CreateSportMessage(Activity activity) {
      if (!String.IsNullOrEmpty(activity.Description)) {
        SportMesg sportMesg = new SportMesg();
        sportMesg.SetName(Encoding.UTF8.GetBytes(activity.Description));
        if (activity.Type != null) {
          if (activity.Type.FitSportId != null) {
            sportMesg.SetSport((Sport) activity.Type.FitSportId);
            sportMesg.SetSubSport((SubSport) activity.Type.FitSubSportId);
          }
        }

        return sportMesg;
      }

      return null;
    }

    /// <summary>
    /// Each step lasts until the next later event, and the last one runs until TimerSeconds. Events
    /// at 0, 300 and 900 with a 1200 s timer give steps of 300, 600 and 300 seconds. Message
    /// indexes count up from 0 in list order.
    /// </summary>
    private static IEnumerable<WorkoutStepMesg> GetWorkoutSteps(Activity activity, IList<HeartRateZoneTargetChannelEvent> events) {
      ushort messageIndex = 0;
      foreach (HeartRateZoneTargetChannelEvent evt in events) {
        WorkoutStepMesg stepMesg = new WorkoutStepMesg();
        stepMesg.SetMessageIndex(messageIndex++);
        stepMesg.SetWktStepName(Encoding.UTF8.GetBytes(evt.Zone.ToString()));
        stepMesg.SetTargetType(WktStepTarget.HeartRate);
        stepMesg.SetTargetHrZone((uint) evt.Zone);

        // The strict comparison skips events that share this offset, so the step lasts until the
        // next distinct offset.
        uint? nextChangeOffset =
          events.Where(e => e.Offset > evt.Offset).OrderBy(e => e.Offset).FirstOrDefault()?.Offset;
        // Null when there is no later event, because subtracting from a null int? yields null;
        // that selects the timer-based duration below.
        int? stepDuration = (int?)nextChangeOffset - (int) evt.Offset;

        //the last zone's duration is until the end of the workout
        float durationInSeconds = (stepDuration != null) ? stepDuration.Value : (activity.TimerSeconds - evt.Offset);
        stepMesg.SetDurationType(WktStepDuration.Time);
        stepMesg.SetDurationTime(durationInSeconds);

        yield return stepMesg;
      }
    }

    /// <summary>
    /// Cadence and power go through Convert, which throws OverflowException for values outside the
    /// byte or ushort range. Speeds are converted from mph to m/s and distance from miles to
    /// metres.
    /// </summary>
    private static void SaveBikeDataSummary(BikeDataDetail bikeDataDetail, SessionMesg sessionMesg) {
      if (bikeDataDetail == null) {
        return;
      }

      if (bikeDataDetail.AvgCadence != null) {
        sessionMesg.SetAvgCadence(Convert.ToByte(bikeDataDetail.AvgCadence));
      }

      if (bikeDataDetail.MaxCadence != null) {
        sessionMesg.SetMaxCadence(Convert.ToByte(bikeDataDetail.MaxCadence));
      }

      if (bikeDataDetail.AvgPower != null) {
        sessionMesg.SetAvgPower(Convert.ToUInt16(bikeDataDetail.AvgPower));
      }

      if (bikeDataDetail.MaxPower != null) {
        sessionMesg.SetMaxPower(Convert.ToUInt16(bikeDataDetail.MaxPower));
      }

      if (bikeDataDetail.ThresholdPower != null) {
        sessionMesg.SetThresholdPower(Convert.ToUInt16(bikeDataDetail.ThresholdPower));
      }

      if (bikeDataDetail.AvgSpeed != null) {
        sessionMesg.SetAvgSpeed((float) (UnitConverter.MilesPerHourToMetersPerSecond(bikeDataDetail.AvgSpeed ?? 0)));
      }

      if (bikeDataDetail.MaxSpeed != null) {
        sessionMesg.SetMaxSpeed((float) (UnitConverter.MilesPerHourToMetersPerSecond(bikeDataDetail.MaxSpeed ?? 0)));
      }

      if (bikeDataDetail.Distance != null) {
        sessionMesg.SetTotalDistance((float) (UnitConverter.MilesToKilometers(bikeDataDetail.Distance ?? 0) * 1000)); //[m]
      }

      foreach (PowerZone zone in bikeDataDetail.PowerZones) {
        // PowerZone starts at 1, Enum starts at 0
        sessionMesg.SetTimeInPowerZone((int) zone.Key - 1, zone.TimeInZone);
      }
    }

    /// <summary>
    /// Yields one power zone message per zone, in the order the detail lists them, and none when
    /// the detail is missing.
    /// </summary>
    private static IEnumerable<PowerZoneMesg> GetBikePowerZones(BikeDataDetail bikeDataDetail) {
      if (bikeDataDetail == null) {
        yield break;
      }

      foreach (PowerZone zone in bikeDataDetail.PowerZones) {
        yield return CreatePowerZoneMessage(zone);
      }
    }

    /// <summary>
    /// Returns null without a caloric detail, which WriteRecord then skips.
    /// </summary>
    private static TotalsMesg GetCalorieTotals(CaloricDetail calDetail) {
      if (calDetail == null) {
        return null;
      }

      TotalsMesg totalsMesg = new TotalsMesg();
      totalsMesg.SetCalories((uint) calDetail.TotalCalories);
      return totalsMesg;
    }

    private static void SaveHeartRateMessage(RecordMesg recordMesg, HeartRateChannelEvent evt) {
      // Caps the value at 255 before the byte cast, so high readings stay at the field maximum.
      recordMesg.SetHeartRate((byte) Math.Min(evt.BeatsPerMinute, 255));
    }

    /// <summary>
    /// Called for each bike-data event after the heart-rate events have already been merged into
    /// the same timestamp records.
    /// </summary>
    private static void SaveBikeDataMessage(RecordMesg recordMesg, BikeDataChannelEvent evt, RecordMessageContext context) {
      recordMesg.SetCadence(Convert.ToByte(evt.Cadence));
      recordMesg.SetPower(Convert.ToUInt16(evt.Power));

      //only add speed and distance if we don't have location-based data yet
      if (!(recordMesg.GetSpeed() > 0)) {
        if (evt.Speed != null) {
          double speedInMetersPerSecond = UnitConverter.MilesPerHourToMetersPerSecond(evt.Speed.Value);
          // Each event adds its speed in metres per second, so the running distance counts every
          // event as one second of travel. Two events at 10 mph add about 4.47 m each, giving 8.94
          // m.
          context.AccumulatedDistanceInMeters += speedInMetersPerSecond;

          recordMesg.SetSpeed((float) speedInMetersPerSecond);
          recordMesg.SetDistance((float) (context.AccumulatedDistanceInMeters));
        }
      }
    }

    private static void SaveLocationMessage(RecordMesg recordMesg, LocationChannelEvent evt) {
      // Converts degrees to FIT semicircles by scaling 180 degrees to 2^31, so 45 degrees gives
      // 536870912.
      recordMesg.SetPositionLat((int) (evt.Latitude * Math.Pow(2, 31) / 180.0));
      recordMesg.SetPositionLong((int) (evt.Longitude * Math.Pow(2, 31) / 180.0));
      recordMesg.SetDistance(evt.Distance);
      recordMesg.SetAltitude(evt.Altitude);
      recordMesg.SetSpeed(evt.Speed);
    }

    /// <summary>
    /// Merges all channel events into one record per absolute timestamp, and the SortedDictionary
    /// yields them in ascending time. Channel order matters because later channels write over
    /// fields set by earlier ones, as location does with speed and distance.
    /// </summary>
    private static IEnumerable<RecordMesg> GetRecordMessages(Activity activity, uint startTimestamp) {
      SortedDictionary<uint, RecordMesg> recordMessageDictionary = new SortedDictionary<uint, RecordMesg>();
      RecordMessageContext context = new RecordMessageContext {
        StartTimestamp = startTimestamp,
        Channels = activity.Channels,
        RecordMessageDictionary = recordMessageDictionary,
        AccumulatedDistanceInMeters = 0
      };

      IEnumerable<HeartRateChannelEvent> heartRateEvents = activity.GetChannelEvents<HeartRateChannelEvent>("heart-rate");
      SaveRecordMesg(context, heartRateEvents, SaveHeartRateMessage);

      IEnumerable<BikeDataChannelEvent> bikeDataEvents = activity.GetChannelEvents<BikeDataChannelEvent>("bike-data");
      SaveRecordMesg(context, bikeDataEvents, SaveBikeDataMessage);

      IEnumerable<LocationChannelEvent> locationEvents = activity.GetChannelEvents<LocationChannelEvent>("location");
      SaveRecordMesg(context, locationEvents, SaveLocationMessage);

      foreach (RecordMesg msg in recordMessageDictionary.Values) {
        yield return msg;
      }
    }
    
    /// <summary>
    /// Returns the existing record for a timestamp, so events from different channels at the same
    /// second share one message.
    /// </summary>
    private static RecordMesg GetOrCreateRecordMesgForTimestamp(uint timestamp, 
      IDictionary<uint, RecordMesg> recordDict, IDictionary<string, Activity.Channel> channels) {
      RecordMesg newMesg;
      if (recordDict.TryGetValue(timestamp, out newMesg)) {
        return newMesg;
      }

      newMesg = new RecordMesg();
      newMesg.SetTimestamp(newMesg.TimestampToDateTime(timestamp));

      // For each channel the activity has, its fields are set with null on every new record before
      // any event writes to it. WriteRecords builds a single definition from the first record and
      // uses it for all records.
      if (channels.ContainsKey("heart-rate")) {
        newMesg.SetHeartRate(null);
      }

      if (channels.ContainsKey("bike-data")) {
        newMesg.SetCadence(null);
        newMesg.SetPower(null);
        newMesg.SetSpeed(null);
      }

      if (channels.ContainsKey("location")) {
        newMesg.SetPositionLat(null);
        newMesg.SetPositionLong(null);
        newMesg.SetDistance(null);
        newMesg.SetAltitude(null);
        newMesg.SetSpeed(null);
      }

      recordDict[timestamp] = newMesg;
      return newMesg;
    }

    /// <summary>
    /// Despite the parameter name, this also receives Zone1's low boundary for the BZ1 message; the
    /// value is capped at 255 before the byte cast.
    /// </summary>
    private static HrZoneMesg CreateHeartRateZoneMessage(string zoneLabel, int highBpm) {
      HrZoneMesg heartRateZoneMesg = new HrZoneMesg();
      heartRateZoneMesg.SetName(Encoding.UTF8.GetBytes(zoneLabel));
      heartRateZoneMesg.SetHighBpm((byte) Math.Min(highBpm, 255));
      return heartRateZoneMesg;
    }

    /// <summary>
    /// The zone's enum name becomes the message name, and the high value is capped at 65535 before
    /// the ushort cast.
    /// </summary>
    private static PowerZoneMesg CreatePowerZoneMessage(PowerZone zone) {
      var powerZoneMesg = new PowerZoneMesg();
      powerZoneMesg.SetName(Encoding.UTF8.GetBytes(zone.Key.ToString()));
      powerZoneMesg.SetHighValue((ushort) Math.Min(zone.HighValue, 65535));
      return powerZoneMesg;
    }

    //zone label for zone N is the high boundary of the preceding zone, so the variable names here aren't intuitive
    private static string GetZoneBoundaryLabel(HeartRateZoneEnum zone) {
      // Any value other than Zone1 to Zone4 falls through to the default, so Zone5 and anything
      // beyond share the TZ5 label.
      switch (zone) {
        case HeartRateZoneEnum.Zone1:
          return "Z12";
        case HeartRateZoneEnum.Zone2:
          return "Z23";
        case HeartRateZoneEnum.Zone3:
          return "Z34";
        case HeartRateZoneEnum.Zone4:
          return "Z45";
        default:
          return "TZ5";
      }
    }

    /// <summary>
    /// Writes a definition built from the message before the message itself. Null is skipped, so
    /// the builders that return null simply add nothing.
    /// </summary>
    private static void WriteRecord(Encode encode, Mesg message) {
      if (message == null) {
        return;
      }

      encode.Write(new MesgDefinition(message));
      encode.Write(message);
    }

    /// <summary>
    /// One definition, taken from the first message, is written for the whole batch, so every
    /// message is expected to carry that message's fields. A null or empty sequence writes nothing.
    /// </summary>
    private static void WriteRecords<TMessage>(Encode encode, IEnumerable<TMessage> messages) where TMessage : Mesg {
      if (messages == null || !messages.Any()) {
        return;
      }

      encode.Write(new MesgDefinition(messages.First()));
      encode.Write(messages);
    }

    /// <summary>
    /// Maps each event to the record at start timestamp plus its offset, then lets saveAction copy
    /// the event's values into that record.
    /// </summary>
    private static void SaveRecordMesg<TEvent>(RecordMessageContext context, IEnumerable<TEvent> events, Action<RecordMesg, TEvent> saveAction)
      where TEvent : Activity.Channel.Event {
      foreach (TEvent evt in events) {
        RecordMesg currentMesg = GetOrCreateRecordMesgForTimestamp(context.StartTimestamp + evt.Offset, context.RecordMessageDictionary, context.Channels);
        saveAction.Invoke(currentMesg, evt);
      }
    }

    /// <summary>
    /// Overload for save actions that also need the shared context, as bike data does for its
    /// running distance.
    /// </summary>
    private static void SaveRecordMesg<TEvent>(RecordMessageContext context, IEnumerable<TEvent> events, Action<RecordMesg, TEvent, RecordMessageContext> saveAction)
      where TEvent : Activity.Channel.Event {
      foreach (TEvent evt in events) {
        RecordMesg currentMesg = GetOrCreateRecordMesgForTimestamp(context.StartTimestamp + evt.Offset, context.RecordMessageDictionary, context.Channels);
        saveAction.Invoke(currentMesg, evt, context);
      }
    }

    /// <summary>
    /// Shared by every save call in one GetRecordMessages run. It holds the record map and channel
    /// set for lookups, the start timestamp for absolute times, and the running bike distance.
    /// </summary>
    private class RecordMessageContext {
      public double AccumulatedDistanceInMeters;
      public IDictionary<string, Activity.Channel> Channels;
      public IDictionary<uint, RecordMesg> RecordMessageDictionary;
      public uint StartTimestamp;
    }
  }
}
