// Stands in for the FIT SDK's Mesg, Field, DeveloperField and MesgDefinition: a message is its global
// number, its fields (number, base type, values) and its developer fields.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dynastream.Fit
{
    internal class Field
    {
        public readonly byte Num;
        public readonly byte Type;
        public List<object> Values = new List<object>();

        public Field(byte num, byte type)
        {
            Num = num;
            Type = type;
        }
    }

    public class Mesg
    {
        internal readonly List<Field> Fields = new List<Field>();
        readonly List<DeveloperField> developerFields = new List<DeveloperField>();

        internal Mesg(ushort num) { Num = num; }

        /// <summary>
        /// The new message shares its Field and DeveloperField objects with the one it copies, so
        /// setting a value on one changes the other. The FIT SDK gives the copy fields of its own.
        /// </summary>
        public Mesg(Mesg mesg)
        {
            Num = mesg.Num;
            Fields.AddRange(mesg.Fields);
            developerFields.AddRange(mesg.developerFields);
        }

        public ushort Num { get; }

        public IEnumerable<DeveloperField> DeveloperFields => developerFields;

        public void SetDeveloperField(DeveloperField field)
        {
            developerFields.RemoveAll(f => f.DeveloperDataIndex == field.DeveloperDataIndex && f.Field.Num == field.Field.Num);
            developerFields.Add(field);
        }

        public DateTime TimestampToDateTime(uint timestamp) => new DateTime(timestamp);

        internal object GetFieldValue(byte num, int index = 0)
        {
            Field field = Fields.Find(f => f.Num == num);
            return field != null && index < field.Values.Count ? field.Values[index] : null;
        }

        internal int GetNumFieldValues(byte num) => Fields.Find(f => f.Num == num)?.Values.Count ?? 0;

        /// <summary>A null value keeps the field in the message, written as its invalid value.</summary>
        internal void SetFieldValue(byte num, byte type, object value, int index = 0)
        {
            Field field = Fields.Find(f => f.Num == num);
            if (field == null)
            {
                field = new Field(num, type);
                Fields.Add(field);
            }
            while (field.Values.Count <= index)
            {
                field.Values.Add(null);
            }
            field.Values[index] = value;
        }

        /// <summary>The profile value of a scaled field: raw / scale - offset.</summary>
        internal double? GetScaled(byte num, double scale, double offset = 0, int index = 0)
        {
            object raw = GetFieldValue(num, index);
            return raw == null ? (double?)null : Convert.ToDouble(raw) / scale - offset;
        }

        internal void SetScaled(byte num, byte type, double? value, double scale, double offset = 0, int index = 0)
        {
            SetFieldValue(num, type, value.HasValue ? (object)(long)Math.Round((value.Value + offset) * scale) : null, index);
        }

        internal DateTime GetDateTime(byte num)
        {
            object raw = GetFieldValue(num);
            return raw == null ? null : new DateTime((uint)(long)raw);
        }

        internal void SetDateTime(byte num, DateTime value) => SetFieldValue(num, BaseType.UInt32, (long?)value?.GetTimeStamp());

        internal string GetString(byte num, int index = 0)
        {
            byte[] bytes = GetFieldValue(num, index) as byte[];
            return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
        }

        internal void SetString(byte num, string value, int index = 0)
        {
            SetFieldValue(num, BaseType.String, value == null ? null : System.Text.Encoding.UTF8.GetBytes(value), index);
        }
    }

    /// <summary>
    /// A developer field of a message, described by a field_description message; its value is
    /// kept as the base type gives it (strings as their bytes).
    /// </summary>
    public class DeveloperField
    {
        internal readonly Field Field;
        internal readonly byte DeveloperDataIndex;

        /// <summary>
        /// This stub ignores developerDataId and builds the field from the description alone. The
        /// FIT SDK's DeveloperField also keeps the developer data id message it is given.
        /// </summary>
        public DeveloperField(FieldDescriptionMesg description, DeveloperDataIdMesg developerDataId)
        {
            Field = new Field(description.GetFieldDefinitionNumber().Value, description.GetFitBaseTypeId().Value);
            DeveloperDataIndex = description.GetDeveloperDataIndex().Value;
            Name = description.GetFieldNameAsString(0);
        }

        public string Name { get; }

        public object GetValue() => Field.Values.FirstOrDefault();

        public void SetValue(object value) => Field.Values = new List<object> { value };
    }

    /// <summary>The layout a definition message gives: global number, then each field's number, size and base type.</summary>
    public class MesgDefinition
    {
        internal readonly ushort GlobalMesgNum;
        internal readonly List<(byte Num, byte Size, byte Type)> Fields = new List<(byte, byte, byte)>();
        internal readonly List<(byte Num, byte Size, byte Index)> DeveloperFields = new List<(byte, byte, byte)>();
        internal bool BigEndian;

        internal MesgDefinition(ushort globalMesgNum) { GlobalMesgNum = globalMesgNum; }

        public MesgDefinition(Mesg mesg)
        {
            GlobalMesgNum = mesg.Num;
            foreach (Field f in mesg.Fields)
            {
                Fields.Add((f.Num, SizeOf(f), f.Type));
            }
            foreach (DeveloperField d in mesg.DeveloperFields)
            {
                DeveloperFields.Add((d.Field.Num, SizeOf(d.Field), d.DeveloperDataIndex));
            }
        }

        static byte SizeOf(Field f)
        {
            int size = BaseType.FieldSize(f.Type, f.Values);
            return size <= 255 ? (byte)size : throw new FitException("field " + f.Num + " is longer than 255 bytes");
        }

        internal bool SameLayout(MesgDefinition other) =>
            other != null && other.GlobalMesgNum == GlobalMesgNum && other.Fields.SequenceEqual(Fields) && other.DeveloperFields.SequenceEqual(DeveloperFields);
    }
}
