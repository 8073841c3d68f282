// Stands in for the FIT SDK's Encode: writes a FIT file (14-byte header, definition and data
// messages on local message 0, CRC) to the stream given to Open, when Close is called.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dynastream.Fit
{
    public class Encode
    {
        /// <summary>
        /// A fixed profile version goes into the header here. The FIT SDK writes its own profile
        /// version.
        /// </summary>
        const ushort ProfileVersion = 2100;

        readonly ProtocolVersion version;
        readonly MemoryStream data = new MemoryStream();
        MesgDefinition current;
        Stream stream;

        public Encode(ProtocolVersion version) { this.version = version; }

        public void Open(Stream stream) { this.stream = stream; }

        public void Write(MesgDefinition definition)
        {
            bool developer = definition.DeveloperFields.Count > 0;
            // This stub puts every definition and data message on local message 0, so each change
            // of layout writes a new definition. The FIT SDK uses each message's own local number.
            data.WriteByte((byte)(developer ? 0x60 : 0x40));
            data.WriteByte(0);
            data.WriteByte(0);
            data.WriteByte((byte)definition.GlobalMesgNum);
            data.WriteByte((byte)(definition.GlobalMesgNum >> 8));
            data.WriteByte((byte)definition.Fields.Count);
            foreach (var f in definition.Fields)
            {
                data.Write(new[] { f.Num, f.Size, f.Type }, 0, 3);
            }
            if (developer)
            {
                data.WriteByte((byte)definition.DeveloperFields.Count);
                foreach (var d in definition.DeveloperFields)
                {
                    data.Write(new[] { d.Num, d.Size, d.Index }, 0, 3);
                }
            }
            current = definition;
        }

        /// <summary>Writes a new definition first when the last one does not fit the message's layout.</summary>
        public void Write(Mesg mesg)
        {
            MesgDefinition definition = new MesgDefinition(mesg);
            if (!definition.SameLayout(current))
            {
                Write(definition);
            }
            data.WriteByte(0);
            foreach (Field f in mesg.Fields)
            {
                BaseType.Write(data, f.Type, f.Values);
            }
            foreach (DeveloperField d in mesg.DeveloperFields)
            {
                BaseType.Write(data, d.Field.Type, d.Field.Values);
            }
        }

        public void Write(IEnumerable<Mesg> mesgs)
        {
            foreach (Mesg mesg in mesgs)
            {
                Write(mesg);
            }
        }

        public void Close()
        {
            byte[] file = new byte[14 + data.Length + 2];
            file[0] = 14;
            file[1] = (byte)version;
            file[2] = ProfileVersion & 0xFF;
            file[3] = ProfileVersion >> 8;
            for (int i = 0; i < 4; i++)
            {
                file[4 + i] = (byte)(data.Length >> (8 * i));
            }
            Encoding.ASCII.GetBytes(".FIT", 0, 4, file, 8);
            WriteCrc(file, 12);
            data.ToArray().CopyTo(file, 14);
            WriteCrc(file, file.Length - 2);
            stream.Write(file, 0, file.Length);
            stream.Flush();
        }

        static void WriteCrc(byte[] file, int at)
        {
            ushort crc = BaseType.Crc(file, 0, at);
            file[at] = (byte)crc;
            file[at + 1] = (byte)(crc >> 8);
        }
    }
}
