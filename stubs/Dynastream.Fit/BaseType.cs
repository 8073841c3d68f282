// Stands in for the FIT SDK's base-type handling: how one field's values are laid out in FIT binary
// (little-endian on write, either order on read), their invalid values, and the FIT CRC-16.
using System;
using System.Collections.Generic;
using System.IO;

namespace Dynastream.Fit
{
    internal static class BaseType
    {
        public const byte Enum = 0x00, UInt8 = 0x02, String = 0x07, Byte = 0x0D, UInt16 = 0x84, SInt32 = 0x85, UInt32 = 0x86;

        // Bytes per value, indexed by the base type number (the low five bits).
        static readonly byte[] Sizes = { 1, 1, 1, 2, 2, 4, 4, 1, 4, 8, 1, 2, 4, 1, 8, 8, 8 };

        public static int Size(byte type)
        {
            int n = type & 0x1F;
            if (n >= Sizes.Length)
            {
                throw new FitException("unknown base type " + type);
            }
            return Sizes[n];
        }

        static bool Signed(byte type) => (type & 0x1F) is 1 or 3 or 5 or 14;

        static bool ZeroInvalid(byte type) => (type & 0x1F) is 10 or 11 or 12 or 16;

        /// <summary>Bytes the values take: strings end each with a 0, numbers take their size each.</summary>
        public static int FieldSize(byte type, List<object> values)
        {
            if (type != String)
            {
                return Size(type) * values.Count;
            }
            int size = 0;
            foreach (object v in values)
            {
                size += ((v as byte[])?.Length ?? 0) + 1;
            }
            return size;
        }

        /// <summary>Writes the values; a null number is written as its type's invalid value.</summary>
        public static void Write(Stream s, byte type, List<object> values)
        {
            foreach (object v in values)
            {
                if (type == String)
                {
                    byte[] bytes = v as byte[] ?? new byte[0];
                    s.Write(bytes, 0, bytes.Length);
                    s.WriteByte(0);
                    continue;
                }
                int size = Size(type);
                ulong raw = v == null ? Invalid(type, size)
                    : (type & 0x1F) == 8 ? (uint)BitConverter.SingleToInt32Bits(Convert.ToSingle(v))
                    : (type & 0x1F) == 9 ? (ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))
                    : (ulong)Convert.ToInt64(v);
                for (int i = 0; i < size; i++)
                {
                    s.WriteByte((byte)(raw >> (8 * i)));
                }
            }
        }

        /// <summary>
        /// Reads a field: numbers as long (double for floats), strings as their bytes without the
        /// terminator; an invalid value reads as null, except in an array, which the file holds whole.
        /// </summary>
        public static List<object> Read(byte[] buf, int pos, int fieldSize, byte type, bool bigEndian)
        {
            var values = new List<object>();
            if (type == String)
            {
                int start = pos;
                for (int i = pos; i <= pos + fieldSize; i++)
                {
                    if (i == pos + fieldSize || buf[i] == 0)
                    {
                        if (i > start)
                        {
                            values.Add(buf.AsSpan(start, i - start).ToArray());
                        }
                        start = i + 1;
                    }
                }
                return values;
            }
            int size = Size(type);
            for (int p = pos; p + size <= pos + fieldSize; p += size)
            {
                ulong raw = 0;
                for (int i = 0; i < size; i++)
                {
                    raw |= (ulong)buf[p + (bigEndian ? size - 1 - i : i)] << (8 * i);
                }
                int shift = 64 - 8 * size;
                values.Add(raw == Invalid(type, size) && fieldSize == size ? null
                    : (type & 0x1F) == 8 ? BitConverter.Int32BitsToSingle((int)raw)
                    : (type & 0x1F) == 9 ? BitConverter.Int64BitsToDouble((long)raw)
                    : Signed(type) ? ((long)(raw << shift) >> shift)
                    : (object)(long)raw);
            }
            return values;
        }

        static ulong Invalid(byte type, int size)
        {
            ulong ones = ulong.MaxValue >> (64 - 8 * size);
            return ZeroInvalid(type) ? 0 : Signed(type) ? ones >> 1 : ones;
        }

        /// <summary>The FIT CRC-16 (polynomial 0x8005, reflected); over data and its own CRC it gives 0.</summary>
        public static ushort Crc(byte[] bytes, int offset, int count)
        {
            ushort crc = 0;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= bytes[i];
                for (int b = 0; b < 8; b++)
                {
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                }
            }
            return crc;
        }
    }
}
