/*
 * Turns a binary DXF file into text DXF held in memory. LoadRecords skips a 22-byte header, reads
 * a 16-bit value, and dispatches to Read2000Binary when it is zero or Read12Binary otherwise. Each
 * reader loops over the stream: it classifies the current group code with Checkcode2000 or
 * Checkcode12 into a value kind, reads the value with the matching Read helper as a string, and
 * appends a Recordbin. LoadRecords then writes every record as a code line followed by a value
 * line into a MemoryStream, which is the layout Recordbin.ReadDXFRecord reads back pair by pair.
 */
using System;
using System.IO;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.ComponentModel;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;
using Microsoft.VisualBasic;
using talveRia;
using VectorDraw.Professional.vdFigures.HatchLoops;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    /// <summary>
    /// Holds one group code and its value, always as text whatever its binary type, so any record
    /// can be written out as two text lines.
    /// </summary>
    class Recordbin
    {
        private int mCodeStr;
        private string mValueStr = "";

        public Recordbin()
        {
        }

        public Recordbin(short code, string value)
        {
            mCodeStr = code;
            mValueStr = value;
        }

        #region Atributes

        public int CodeStr
        {
            get
            {
                return mCodeStr;
            }
            set
            {
                mCodeStr = value;
            }
        }

        public string ValueStr
        {
            get
            {
                return mValueStr;
            }
            set
            {
                mValueStr = value;
            }
        }
        #endregion

        /// <summary>
        /// The first line must parse as an integer or int.Parse throws; at end of stream ReadLine
        /// returns null and int.Parse(null) throws ArgumentNullException. The second line is taken
        /// verbatim.
        /// </summary>
        internal static Recordbin ReadDXFRecord(StreamReader file)
        {
            Recordbin rec = new Recordbin();
            rec.CodeStr = int.Parse(file.ReadLine());
            rec.ValueStr = file.ReadLine();
            return rec;
        }
    }

    class Records : vdArray<Recordbin>
    {
        #region constructors
        public Records()
        {
        }

        public Records(int capacity) : base(capacity)
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Maps a 16-bit group code to the value kind used by Read2000Binary: 1 skip a string, 2
        /// string, 3 double, 4 Int16, 5 Int32, 7 length-prefixed binary, 8 one byte, and 0 reads
        /// nothing. It works on code/10; for example, code 10 gives 1 and returns 3 (double), code
        /// 70 gives 7 and returns 4, and code 1070 gives 107, which matches no range, so only the
        /// explicit code test returns 4.
        /// </summary>
        internal static int Checkcode2000(int code)
        {
            int length = code / 10;
            if (length != 0 && length != 10 &&
                (length < 30 || length >= 37) &&
                length != 39 && length != 41 &&
                length != 43 && length != 100)
            {
                if (length >= 1 && length < 6 ||
                    length >= 11 && length < 15 ||
                    length >= 21 && length < 24 ||
                    length >= 46 && length <= 47 ||
                    length >= 101 && length < 106)
                    return 3;
                if (length == 6 || length == 7 ||
                    length == 17 || length == 27 || length == 28 ||
                    length == 37 || length == 38 || length == 40 ||
                    length == 45 ||  // real value
                    length == 106 || code == 1070) // 16 bitint
                    return 4;
                if (length == 9 || length == 42 || length == 44 || code == 1071)//32int
                    return 5;
                else if (length == 29) //bool 8 bit
                    return 8;
                if (code == 100)
                    return 1;
                return 0;
            }
            else
            {
                // In the excluded groups, 1004 and codes 310-319 (code/10 == 31) carry binary
                // chunks; every other code here is a string.
                if (code == 1004 || length == 31)
                    return 7;
                return 2;
            }
        }

        /// <summary>
        /// The single-byte counterpart of Checkcode2000. Code 255 yields kind 6, which hands the
        /// record to Read12Xprops; codes 0-9 give code/10 == 0 and return 2 (string).
        /// </summary>
        internal static int Checkcode12(byte code)
        {
            int length = code / 10;
            if (length != 0 && length != 10 &&
               length != 100)
            {
                if (length >= 1 && length < 6 ||
                   length >= 11 && length < 15 ||
                   length >= 21 && length < 24)
                    return 3;
                if (length == 6 || length == 7 ||
                    length == 17)
                    return 4;
                if (length == 9)
                    return 5;
                if (code == 255)
                    return 6;
                if (code == 100)
                    return 1;
                return 0;
            }
            return 2;
        }

        /// <summary>
        /// Scans forward counting bytes up to and including the zero terminator, seeks back,
        /// decodes the i-1 bytes before it as UTF-8, then consumes the terminator. For example,
        /// "AB\0" gives i = 3, so 2 bytes are decoded. Without a terminator, ReadByte throws
        /// EndOfStreamException.
        /// </summary>
        internal static string ReadString(BinaryReader reader)
        {
            int i = 0;
            byte tChar;
            long pos = reader.BaseStream.Position;
            do
            {
                tChar = reader.ReadByte();
                i += 1;
            } while (tChar != 0);

            reader.BaseStream.Seek(pos, SeekOrigin.Begin);
            string ret = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(i - 1));
            reader.ReadByte();
            return ret;
        }

        /// <summary>
        /// The text form uses the number format returned by Activator.GetNumberFormat, so it
        /// matches what the text reader expects.
        /// </summary>
        internal static string ReadDouble(BinaryReader reader)
        {
            double dbl = reader.ReadDouble();
            return dbl.ToString(Activator.GetNumberFormat());
        }

        internal static string ReadInt16(BinaryReader reader)
        {
            int tmpint = reader.ReadInt16();
            return tmpint.ToString();
        }

        internal static string ReadInt32(BinaryReader reader)
        {
            int tmpint = reader.ReadInt32();
            return tmpint.ToString();
        }

        /// <summary>
        /// Consumes bytes up to and including the zero terminator and discards them; used for value
        /// kind 1.
        /// </summary>
        internal static void JumpValue(BinaryReader reader)
        {
            byte tChar = 1;
            while (tChar != 0)
            {
                tChar = reader.ReadByte();
            }
        }


        /// <summary>
        /// One length byte gives the count, and each following byte becomes two uppercase hex
        /// digits, with single-digit results padded by a leading 0. Bytes 0x0A and 0xFF give
        /// "0AFF". Inserting at i*2 appends, because dbl already holds 2*i characters.
        /// </summary>
        internal static string ReadBinData(BinaryReader reader)
        {
            byte count = reader.ReadByte();
            string dbl = new string(' ', 0);
            string tmp = " ";
            for (int i = 0; i <= count - 1; i++)
            {
                tmp = Conversion.Hex(reader.ReadByte());
                if (tmp.Length == 2)
                {
                    dbl = dbl.Insert((i) * 2, tmp);
                }
                else
                {
                    dbl = dbl.Insert((i) * 2, "0" + tmp);
                }
            }
            return dbl;
        }

        /// <summary>
        /// Reads the 16-bit extended code that follows a 255 marker. Codes 1000-1009 are strings
        /// (1004 binary), 1010-1059 are doubles, 1060-1069 and 1070 are Int16, and 1071 is Int32.
        /// Any other code gets an empty value.
        /// </summary>
        internal static Recordbin Read12Xprops(BinaryReader reader)
        {
            int tmpint = reader.ReadInt16();
            int tmpintCode = tmpint / 10;
            Recordbin record = new Recordbin();
            if (tmpintCode == 100)
            {
                if (tmpint == 1004)
                    record.ValueStr = ReadBinData(reader);
                else
                    record.ValueStr = ReadString(reader);
            }
            else if (tmpintCode >= 101 && tmpintCode < 106)
            {
                if (tmpint == 1013 || tmpint == 1012 || tmpint == 1011)
                {
                    // Only X of a 1011-1013 point is kept. Y and Z are each preceded by a byte and
                    // a 16-bit code that are read and discarded along with the doubles.
                    record.ValueStr = ReadDouble(reader);
                    reader.ReadByte();
                    reader.ReadInt16();
                    ReadDouble(reader);
                    reader.ReadByte();
                    reader.ReadInt16();
                    ReadDouble(reader);
                }
                else
                {
                    record.ValueStr = ReadDouble(reader);
                }
            }
            else if (tmpintCode == 106 || tmpint == 1070)
            {
                record.ValueStr = ReadInt16(reader);
            }
            else if (tmpint == 1071)
            {
                record.ValueStr = ReadInt32(reader);
            }
            // The stored code is the extended code read here, not the 255 marker.
            record.CodeStr = tmpint;
            return record;
        }

        /// <summary>
        /// Writes the records in the same two-line layout as LoadRecords, but to a fixed file path.
        /// </summary>
        internal static void DebugPrintBinaryFile(Records rec)
        {
            Recordbin tRec = new Recordbin();
            FileStream fileStream = System.IO.File.Create("c:\\testrecords.dxf");
            TextWriter fw = new StreamWriter(fileStream);
            fw.Flush();
            foreach (Recordbin record in rec)
            {
                fw.WriteLine(record.CodeStr.ToString());
                fw.WriteLine(record.ValueStr);
            }
            fw.Flush();
            fileStream.Close();
        }

        /// <summary>
        /// startcode classifies the first value while Code is still 0, so with startcode 0 the
        /// first record is a string under code 0. Every later iteration reads the value for the
        /// current code and then the next 16-bit code.
        /// </summary>
        internal static void Read2000Binary(BinaryReader reader, Records ret, int startcode)
        {
            short Code = 0;
            int value;
            int tmpint;
            value = Checkcode2000(startcode);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                switch (value)
                {
                    case 1:
                        JumpValue(reader);
                        break;
                    case 2:
                        ret.AddItem(new Recordbin(Code, ReadString(reader)));
                        break;
                    case 3:
                        ret.AddItem(new Recordbin(Code, ReadDouble(reader)));
                        break;
                    case 4:
                        ret.AddItem(new Recordbin(Code, ReadInt16(reader)));
                        break;
                    case 5:
                        ret.AddItem(new Recordbin(Code, ReadInt32(reader)));
                        break;
                    case 7:
                        ret.AddItem(new Recordbin(Code, ReadBinData(reader)));
                        break;
                    case 8:
                        tmpint = reader.ReadByte();
                        ret.AddItem(new Recordbin(Code, tmpint.ToString()));
                        break;
                }
                // Failing to read a code at the end of the stream is swallowed and the loop
                // condition then ends the loop. Exceptions from value reads are not caught and
                // propagate to LoadRecords, whose finally closes the file.
                try
                {
                    Code = reader.ReadInt16();
                    value = Checkcode2000(Code);
                }
                catch { }
            }
        }



        /// <summary>
        /// Code 0 is classified as a string before the loop starts.
        /// </summary>
        internal static void Read12Binary(BinaryReader reader, Records ret)
        {
            byte Code = 0;
            int value;
            value = Checkcode12(Code);
            // LoadRecords has already consumed two bytes as Version. Stepping back one byte treats
            // the first byte as group code 0 and rereads the second as the start of its string
            // value.
            reader.BaseStream.Seek(reader.BaseStream.Position - 1, SeekOrigin.Begin);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                switch (value)
                {
                    case 1:
                        JumpValue(reader);
                        break;
                    case 2:
                        ret.AddItem(new Recordbin(Code, ReadString(reader)));
                        break;
                    case 3:
                        ret.AddItem(new Recordbin(Code, ReadDouble(reader)));
                        break;
                    case 4:
                        ret.AddItem(new Recordbin(Code, ReadInt16(reader)));
                        break;
                    case 5:
                        ret.AddItem(new Recordbin(Code, ReadInt32(reader)));
                        break;
                    case 6:
                        ret.AddItem(Read12Xprops(reader));
                        break;
                }
                try
                {
                    Code = reader.ReadByte();
                    value = Checkcode12(Code);
                }
                catch { }
            }
        }

        /// <summary>
        /// Only the file contents matter; the instance's own items are not used, and the records
        /// are collected into a new local list with an initial capacity of 2048.
        /// </summary>
        public StreamReader LoadRecords(string cFilename)
        {
            FileStream dxffile;
            Records ret = new Records(2048);
            dxffile = System.IO.File.OpenRead(cFilename);
            try
            {
                BinaryReader reader = new BinaryReader(dxffile);
                //fillup with the header firt 22chars
                reader.ReadBytes(22);

                // A zero here, meaning both bytes are zero, selects the layout with 16-bit group
                // codes. Any nonzero value selects the one-byte layout.
                int Version = reader.ReadInt16();
                if (Version == 00)
                {
                    Read2000Binary(reader, ret, Version);
                }
                else
                {
                    Read12Binary(reader, ret);
                }
            }
            finally
            {
                dxffile.Close();
            }
            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            // AutoFlush pushes each WriteLine into the MemoryStream immediately, so nothing is
            // left buffered in the writer when the stream is rewound.
            sw.AutoFlush = true;
            foreach (Recordbin record in ret)
            {
                sw.WriteLine(record.CodeStr.ToString());
                sw.WriteLine(record.ValueStr);
            }
            ms.Flush();
            sw.BaseStream.Flush();
            // Rewinding is needed so the returned reader starts at the first code line instead of
            // at the end of the data.
            sw.BaseStream.Seek(0, SeekOrigin.Begin);

            return new StreamReader(ms);

        }
        #endregion
    }
}
