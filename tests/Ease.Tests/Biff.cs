using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ease.Excel.Writer;

namespace Ease.Tests
{
    /// <summary>
    /// Saves a workbook and reads back the records of its Workbook stream, taken out of the
    /// compound file by libgsf's own reader (gsf cat), not by the code under test.
    /// </summary>
    public class Biff
    {
        public readonly List<KeyValuePair<ushort, byte[]>> Records = new List<KeyValuePair<ushort, byte[]>>();

        public Biff(WorkBook book)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            book.Save(path);
            ProcessStartInfo psi = new ProcessStartInfo("gsf", "cat \"" + path + "\" Workbook")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            MemoryStream ms = new MemoryStream();
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
            }
            File.Delete(path);
            byte[] data = ms.ToArray();
            for (int i = 0; i + 4 <= data.Length;)
            {
                ushort id = BitConverter.ToUInt16(data, i);
                int len = BitConverter.ToUInt16(data, i + 2);
                Records.Add(new KeyValuePair<ushort, byte[]>(id, data.Skip(i + 4).Take(len).ToArray()));
                i += 4 + len;
            }
        }

        /// <summary>The data of every record with this id, in stream order.</summary>
        public List<byte[]> All(ushort id)
        {
            return Records.Where(r => r.Key == id).Select(r => r.Value).ToList();
        }

        public byte[] First(ushort id)
        {
            return All(id).First();
        }

        /// <summary>The records of the n-th sheet (0-based), from its BOF to its EOF.</summary>
        public Biff Sheet(int n)
        {
            int start = Records.FindAll(r => r.Key == 0x0809).Skip(n + 1).Select(r => Records.IndexOf(r)).First();
            int end = Records.FindIndex(start, r => r.Key == 0x000A);
            return new Biff(Records.GetRange(start, end - start + 1));
        }

        private Biff(List<KeyValuePair<ushort, byte[]>> records)
        {
            Records = records;
        }

        /// <summary>The cell record (of any kind) at column and row, or null.</summary>
        public KeyValuePair<ushort, byte[]> Cell(int col, int row)
        {
            ushort[] cellIds = { 0x0201, 0x0203, 0x027E, 0x00FD, 0x0006 };
            return Records.FirstOrDefault(r => cellIds.Contains(r.Key)
                && BitConverter.ToUInt16(r.Value, 0) == row && BitConverter.ToUInt16(r.Value, 2) == col);
        }

        /// <summary>
        /// The value of a cell of the n-th sheet: its text, its number (a formula's cached result),
        /// or null for a blank or missing cell.
        /// </summary>
        public object Value(int sheet, int col, int row)
        {
            KeyValuePair<ushort, byte[]> cell = Sheet(sheet).Cell(col, row);
            switch (cell.Key)
            {
                case 0x00FD: return SharedStrings()[BitConverter.ToInt32(cell.Value, 6)];
                case 0x0203:
                case 0x0006: return BitConverter.ToDouble(cell.Value, 6);
                case 0x027E:
                    uint rk = BitConverter.ToUInt32(cell.Value, 6);
                    double v = (rk & 2) != 0 ? (double)((int)rk >> 2) : BitConverter.Int64BitsToDouble((long)(rk & 0xFFFFFFFC) << 32);
                    return (rk & 1) != 0 ? v / 100 : v;
                default: return null;
            }
        }

        /// <summary>The shared strings, read from the SST and its CONTINUE records.</summary>
        public List<string> SharedStrings()
        {
            int at = Records.FindIndex(r => r.Key == 0x00FC);
            List<byte[]> parts = new List<byte[]> { Records[at].Value.Skip(8).ToArray() };
            for (int i = at + 1; Records[i].Key == 0x003C; i++)
                parts.Add(Records[i].Value);
            List<string> result = new List<string>();
            int count = BitConverter.ToInt32(Records[at].Value, 4);
            int part = 0, pos = 0;
            for (int s = 0; s < count; s++)
            {
                if (pos >= parts[part].Length) { part++; pos = 0; }
                int cch = BitConverter.ToUInt16(parts[part], pos);
                bool wide = (parts[part][pos + 2] & 1) != 0;
                pos += 3;
                char[] chars = new char[cch];
                for (int c = 0; c < cch; c++)
                {
                    if (pos >= parts[part].Length)
                    {
                        part++;
                        wide = (parts[part][0] & 1) != 0;
                        pos = 1;
                    }
                    chars[c] = wide ? BitConverter.ToChar(parts[part], pos) : (char)parts[part][pos];
                    pos += wide ? 2 : 1;
                }
                result.Add(new string(chars));
            }
            return result;
        }

        /// <summary>A string as BIFF8 writes it: count, option byte, then Latin-1 or UTF-16LE.</summary>
        public static string ReadString(byte[] data, int pos)
        {
            int cch = BitConverter.ToUInt16(data, pos);
            bool wide = (data[pos + 2] & 1) != 0;
            return wide ? System.Text.Encoding.Unicode.GetString(data, pos + 3, cch * 2)
                : new string(data.Skip(pos + 3).Take(cch).Select(b => (char)b).ToArray());
        }
    }
}
