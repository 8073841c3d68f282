// Stands in for the FIT SDK's Decode: checks a FIT file's CRC and reads its definition and data
// messages (normal headers, either byte order, developer fields), raising MesgEvent for each data message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dynastream.Fit
{
    public class MesgEventArgs : EventArgs
    {
        public Mesg mesg;

        public MesgEventArgs(Mesg mesg) { this.mesg = mesg; }
    }

    public class Decode
    {
        public event EventHandler<MesgEventArgs> MesgEvent;

        /// <summary>True when the whole file is there and its CRC holds.</summary>
        public bool CheckIntegrity(Stream stream)
        {
            byte[] file = ReadFile(stream, out int headerSize, out int dataSize);
            return file.Length == headerSize + dataSize + 2 && BaseType.Crc(file, 0, file.Length) == 0;
        }

        public bool Read(Stream stream)
        {
            byte[] file = ReadFile(stream, out int headerSize, out int dataSize);
            int end = headerSize + dataSize;
            if (file.Length < end)
            {
                throw new FitException("the file ends before its data");
            }
            var definitions = new MesgDefinition[16];
            var descriptions = new Dictionary<(byte, byte), FieldDescriptionMesg>();
            int pos = headerSize;
            while (pos < end)
            {
                byte header = file[pos++];
                if ((header & 0x80) != 0)
                {
                    // The FIT SDK's decoder reads compressed timestamp headers and builds the
                    // timestamp from the last full one. This stub stops the whole read with a
                    // FitException at the first such header.
                    throw new FitException("compressed timestamp headers are not read");
                }
                if ((header & 0x40) != 0)
                {
                    definitions[header & 0x0F] = ReadDefinition(file, ref pos, end, (header & 0x20) != 0);
                    continue;
                }
                MesgDefinition definition = definitions[header & 0x0F] ?? throw new FitException("data message without definition");
                Mesg mesg = new Mesg(definition.GlobalMesgNum);
                foreach (var f in definition.Fields)
                {
                    Need(pos + f.Size, end);
                    mesg.Fields.Add(new Field(f.Num, f.Type) { Values = BaseType.Read(file, pos, f.Size, f.Type, definition.BigEndian) });
                    pos += f.Size;
                }
                foreach (var d in definition.DeveloperFields)
                {
                    Need(pos + d.Size, end);
                    if (descriptions.TryGetValue((d.Index, d.Num), out FieldDescriptionMesg description))
                    {
                        DeveloperField field = new DeveloperField(description, null);
                        field.Field.Values = BaseType.Read(file, pos, d.Size, field.Field.Type, definition.BigEndian);
                        mesg.SetDeveloperField(field);
                    }
                    pos += d.Size;
                }
                if (mesg.Num == FieldDescriptionMesg.Num)
                {
                    FieldDescriptionMesg description = new FieldDescriptionMesg(mesg);
                    descriptions[(description.GetDeveloperDataIndex() ?? 0, description.GetFieldDefinitionNumber() ?? 0)] = description;
                }
                MesgEvent?.Invoke(this, new MesgEventArgs(mesg));
            }
            return true;
        }

        static MesgDefinition ReadDefinition(byte[] file, ref int pos, int end, bool developer)
        {
            Need(pos + 5, end);
            bool bigEndian = file[pos + 1] == 1;
            var definition = new MesgDefinition((ushort)(bigEndian ? file[pos + 2] << 8 | file[pos + 3] : file[pos + 3] << 8 | file[pos + 2])) { BigEndian = bigEndian };
            int count = file[pos + 4];
            pos += 5;
            Need(pos + 3 * count + (developer ? 1 : 0), end);
            for (int i = 0; i < count; i++, pos += 3)
            {
                BaseType.Size(file[pos + 2]);
                definition.Fields.Add((file[pos], file[pos + 1], file[pos + 2]));
            }
            if (developer)
            {
                count = file[pos++];
                Need(pos + 3 * count, end);
                for (int i = 0; i < count; i++, pos += 3)
                {
                    definition.DeveloperFields.Add((file[pos], file[pos + 1], file[pos + 2]));
                }
            }
            return definition;
        }

        static void Need(int pos, int end)
        {
            if (pos > end)
            {
                throw new FitException("a message runs past the end of the data");
            }
        }

        /// <summary>Reads the header, then as much of the data and CRC as the stream holds.</summary>
        static byte[] ReadFile(Stream stream, out int headerSize, out int dataSize)
        {
            byte[] header = new byte[12];
            if (stream.ReadAtLeast(header, 12, false) < 12 || (header[0] != 12 && header[0] != 14) || Encoding.ASCII.GetString(header, 8, 4) != ".FIT")
            {
                throw new FitException("not a FIT file");
            }
            headerSize = header[0];
            dataSize = (int)Math.Min(BitConverter.ToUInt32(header, 4), int.MaxValue - 16);
            MemoryStream file = new MemoryStream();
            file.Write(header, 0, 12);
            byte[] buffer = new byte[8192];
            int wanted = headerSize - 12 + dataSize + 2;
            int read;
            while (wanted > 0 && (read = stream.Read(buffer, 0, Math.Min(buffer.Length, wanted))) > 0)
            {
                file.Write(buffer, 0, read);
                wanted -= read;
            }
            return file.ToArray();
        }
    }
}
