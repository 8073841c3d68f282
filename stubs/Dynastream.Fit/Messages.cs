// Stands in for the FIT SDK's profile message classes that 010 uses: message and field numbers, base
// types, scales and offsets as the public FIT profile gives them, with the getters and setters 010 calls.
namespace Dynastream.Fit
{
    public class FileIdMesg : Mesg
    {
        public new const ushort Num = 0;
        public FileIdMesg() : base(Num) { }
        public FileIdMesg(Mesg mesg) : base(mesg) { }

        public void SetType(File? type) => SetFieldValue(0, BaseType.Enum, (long?)type);
        public ushort? GetManufacturer() => (ushort?)(long?)GetFieldValue(1);
        public void SetManufacturer(ushort? manufacturer) => SetFieldValue(1, BaseType.UInt16, (long?)manufacturer);
        public void SetProduct(ushort? product) => SetFieldValue(2, BaseType.UInt16, (long?)product);
        public void SetNumber(ushort? number) => SetFieldValue(5, BaseType.UInt16, (long?)number);
        public string GetProductNameAsString() => GetString(8);
        public void SetProductName(string productName) => SetString(8, productName);
    }

    public class UserProfileMesg : Mesg
    {
        public new const ushort Num = 3;
        public UserProfileMesg() : base(Num) { }
        public UserProfileMesg(Mesg mesg) : base(mesg) { }

        public byte[] GetFriendlyName() => (byte[])GetFieldValue(0);
        public void SetFriendlyName(byte[] friendlyName) => SetFieldValue(0, BaseType.String, friendlyName);
        public byte? GetAge() => (byte?)(long?)GetFieldValue(2);
        public void SetAge(byte? age) => SetFieldValue(2, BaseType.UInt8, (long?)age);
    }

    public class HrZoneMesg : Mesg
    {
        public new const ushort Num = 8;
        public HrZoneMesg() : base(Num) { }
        public HrZoneMesg(Mesg mesg) : base(mesg) { }

        public byte? GetHighBpm() => (byte?)(long?)GetFieldValue(1);
        public void SetHighBpm(byte? highBpm) => SetFieldValue(1, BaseType.UInt8, (long?)highBpm);
        public byte[] GetName() => (byte[])GetFieldValue(2);
        public void SetName(byte[] name) => SetFieldValue(2, BaseType.String, name);
    }

    public class PowerZoneMesg : Mesg
    {
        public new const ushort Num = 9;
        public PowerZoneMesg() : base(Num) { }
        public PowerZoneMesg(Mesg mesg) : base(mesg) { }

        public ushort? GetHighValue() => (ushort?)(long?)GetFieldValue(1);
        public void SetHighValue(ushort? highValue) => SetFieldValue(1, BaseType.UInt16, (long?)highValue);
        public byte[] GetName() => (byte[])GetFieldValue(2);
        public void SetName(byte[] name) => SetFieldValue(2, BaseType.String, name);
    }

    public class SportMesg : Mesg
    {
        public new const ushort Num = 12;
        public SportMesg() : base(Num) { }
        public SportMesg(Mesg mesg) : base(mesg) { }

        public Sport? GetSport() => (Sport?)(long?)GetFieldValue(0);
        public void SetSport(Sport? sport) => SetFieldValue(0, BaseType.Enum, (long?)sport);
        public SubSport? GetSubSport() => (SubSport?)(long?)GetFieldValue(1);
        public void SetSubSport(SubSport? subSport) => SetFieldValue(1, BaseType.Enum, (long?)subSport);
        public byte[] GetName() => (byte[])GetFieldValue(3);
        public void SetName(byte[] name) => SetFieldValue(3, BaseType.String, name);
    }

    public class SessionMesg : Mesg
    {
        public new const ushort Num = 18;
        public SessionMesg() : base(Num) { }
        public SessionMesg(Mesg mesg) : base(mesg) { }

        public void SetTimestamp(DateTime timestamp) => SetDateTime(253, timestamp);
        public DateTime GetStartTime() => GetDateTime(2);
        public void SetStartTime(DateTime startTime) => SetDateTime(2, startTime);
        public Sport? GetSport() => (Sport?)(long?)GetFieldValue(5);
        public void SetSport(Sport? sport) => SetFieldValue(5, BaseType.Enum, (long?)sport);
        public SubSport? GetSubSport() => (SubSport?)(long?)GetFieldValue(6);
        public void SetSubSport(SubSport? subSport) => SetFieldValue(6, BaseType.Enum, (long?)subSport);
        public float? GetTotalElapsedTime() => (float?)GetScaled(7, 1000);
        public void SetTotalElapsedTime(float? seconds) => SetScaled(7, BaseType.UInt32, seconds, 1000);
        public float? GetTotalTimerTime() => (float?)GetScaled(8, 1000);
        public void SetTotalTimerTime(float? seconds) => SetScaled(8, BaseType.UInt32, seconds, 1000);
        public float? GetTotalDistance() => (float?)GetScaled(9, 100);
        public void SetTotalDistance(float? meters) => SetScaled(9, BaseType.UInt32, meters, 100);
        public float? GetAvgSpeed() => (float?)GetScaled(14, 1000);
        public void SetAvgSpeed(float? metersPerSecond) => SetScaled(14, BaseType.UInt16, metersPerSecond, 1000);
        public float? GetMaxSpeed() => (float?)GetScaled(15, 1000);
        public void SetMaxSpeed(float? metersPerSecond) => SetScaled(15, BaseType.UInt16, metersPerSecond, 1000);
        public void SetAvgHeartRate(byte? bpm) => SetFieldValue(16, BaseType.UInt8, (long?)bpm);
        public void SetMaxHeartRate(byte? bpm) => SetFieldValue(17, BaseType.UInt8, (long?)bpm);
        public byte? GetAvgCadence() => (byte?)(long?)GetFieldValue(18);
        public void SetAvgCadence(byte? rpm) => SetFieldValue(18, BaseType.UInt8, (long?)rpm);
        public byte? GetMaxCadence() => (byte?)(long?)GetFieldValue(19);
        public void SetMaxCadence(byte? rpm) => SetFieldValue(19, BaseType.UInt8, (long?)rpm);
        public ushort? GetAvgPower() => (ushort?)(long?)GetFieldValue(20);
        public void SetAvgPower(ushort? watts) => SetFieldValue(20, BaseType.UInt16, (long?)watts);
        public ushort? GetMaxPower() => (ushort?)(long?)GetFieldValue(21);
        public void SetMaxPower(ushort? watts) => SetFieldValue(21, BaseType.UInt16, (long?)watts);
        public ushort? GetThresholdPower() => (ushort?)(long?)GetFieldValue(45);
        public void SetThresholdPower(ushort? watts) => SetFieldValue(45, BaseType.UInt16, (long?)watts);
        public void SetMinHeartRate(byte? bpm) => SetFieldValue(64, BaseType.UInt8, (long?)bpm);
        public float? GetTimeInHrZone(int index) => (float?)GetScaled(65, 1000, 0, index);
        public void SetTimeInHrZone(int index, float? seconds) => SetScaled(65, BaseType.UInt32, seconds, 1000, 0, index);
        public int GetNumTimeInPowerZone() => GetNumFieldValues(68);
        public float? GetTimeInPowerZone(int index) => (float?)GetScaled(68, 1000, 0, index);
        public void SetTimeInPowerZone(int index, float? seconds) => SetScaled(68, BaseType.UInt32, seconds, 1000, 0, index);
    }

    public class RecordMesg : Mesg
    {
        public new const ushort Num = 20;
        public RecordMesg() : base(Num) { }
        public RecordMesg(Mesg mesg) : base(mesg) { }

        public DateTime GetTimestamp() => GetDateTime(253);
        public void SetTimestamp(DateTime timestamp) => SetDateTime(253, timestamp);
        public int? GetPositionLat() => (int?)(long?)GetFieldValue(0);
        public void SetPositionLat(int? semicircles) => SetFieldValue(0, BaseType.SInt32, (long?)semicircles);
        public int? GetPositionLong() => (int?)(long?)GetFieldValue(1);
        public void SetPositionLong(int? semicircles) => SetFieldValue(1, BaseType.SInt32, (long?)semicircles);
        public float? GetAltitude() => (float?)GetScaled(2, 5, 500);
        public void SetAltitude(float? meters) => SetScaled(2, BaseType.UInt16, meters, 5, 500);
        public byte? GetHeartRate() => (byte?)(long?)GetFieldValue(3);
        public void SetHeartRate(byte? bpm) => SetFieldValue(3, BaseType.UInt8, (long?)bpm);
        public byte? GetCadence() => (byte?)(long?)GetFieldValue(4);
        public void SetCadence(byte? rpm) => SetFieldValue(4, BaseType.UInt8, (long?)rpm);
        public float? GetDistance() => (float?)GetScaled(5, 100);
        public void SetDistance(float? meters) => SetScaled(5, BaseType.UInt32, meters, 100);
        public float? GetSpeed() => (float?)GetScaled(6, 1000);
        public void SetSpeed(float? metersPerSecond) => SetScaled(6, BaseType.UInt16, metersPerSecond, 1000);
        public ushort? GetPower() => (ushort?)(long?)GetFieldValue(7);
        public void SetPower(ushort? watts) => SetFieldValue(7, BaseType.UInt16, (long?)watts);
    }

    public class WorkoutStepMesg : Mesg
    {
        public new const ushort Num = 27;
        public WorkoutStepMesg() : base(Num) { }
        public WorkoutStepMesg(Mesg mesg) : base(mesg) { }

        public void SetMessageIndex(ushort? messageIndex) => SetFieldValue(254, BaseType.UInt16, (long?)messageIndex);
        public void SetWktStepName(byte[] wktStepName) => SetFieldValue(0, BaseType.String, wktStepName);
        public WktStepDuration? GetDurationType() => (WktStepDuration?)(long?)GetFieldValue(1);
        public void SetDurationType(WktStepDuration? durationType) => SetFieldValue(1, BaseType.Enum, (long?)durationType);
        public uint? GetDurationValue() => (uint?)(long?)GetFieldValue(2);
        /// <summary>The duration_time reading of duration_value: seconds, kept in milliseconds.</summary>
        public void SetDurationTime(float? seconds) => SetScaled(2, BaseType.UInt32, seconds, 1000);
        public WktStepTarget? GetTargetType() => (WktStepTarget?)(long?)GetFieldValue(3);
        public void SetTargetType(WktStepTarget? targetType) => SetFieldValue(3, BaseType.Enum, (long?)targetType);
        public uint? GetTargetValue() => (uint?)(long?)GetFieldValue(4);
        /// <summary>The target_hr_zone reading of target_value.</summary>
        public void SetTargetHrZone(uint? zone) => SetFieldValue(4, BaseType.UInt32, (long?)zone);
    }

    public class TotalsMesg : Mesg
    {
        public new const ushort Num = 33;
        public TotalsMesg() : base(Num) { }
        public TotalsMesg(Mesg mesg) : base(mesg) { }

        public uint? GetCalories() => (uint?)(long?)GetFieldValue(2);
        public void SetCalories(uint? kcal) => SetFieldValue(2, BaseType.UInt32, (long?)kcal);
    }

    public class FieldDescriptionMesg : Mesg
    {
        public new const ushort Num = 206;
        public FieldDescriptionMesg() : base(Num) { }
        public FieldDescriptionMesg(Mesg mesg) : base(mesg) { }

        /// <summary>
        /// The getters of this message are internal in this stub, so code outside the stub cannot
        /// call them. In the FIT SDK they are public.
        /// </summary>
        internal byte? GetDeveloperDataIndex() => (byte?)(long?)GetFieldValue(0);
        public void SetDeveloperDataIndex(byte? index) => SetFieldValue(0, BaseType.UInt8, (long?)index);
        internal byte? GetFieldDefinitionNumber() => (byte?)(long?)GetFieldValue(1);
        public void SetFieldDefinitionNumber(byte? number) => SetFieldValue(1, BaseType.UInt8, (long?)number);
        internal byte? GetFitBaseTypeId() => (byte?)(long?)GetFieldValue(2);
        public void SetFitBaseTypeId(byte? baseType) => SetFieldValue(2, BaseType.UInt8, (long?)baseType);
        internal string GetFieldNameAsString(int index) => GetString(3, index);
        public void SetFieldName(int index, string fieldName) => SetString(3, fieldName, index);
        public void SetUnits(int index, string units) => SetString(8, units, index);
    }

    public class DeveloperDataIdMesg : Mesg
    {
        public new const ushort Num = 207;
        public DeveloperDataIdMesg() : base(Num) { }

        public void SetApplicationId(int index, byte? value) => SetFieldValue(1, BaseType.Byte, (long?)value, index);
        public void SetDeveloperDataIndex(byte? index) => SetFieldValue(3, BaseType.UInt8, (long?)index);
    }
}
