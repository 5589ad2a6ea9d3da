using System;
using System.Collections.Generic;
using System.IO;

namespace Ease.Excel.Common
{
	/// <summary>
	/// Shared string table record (0x00FC). Strings that do not fit into the first 8224 data
	/// bytes go on in CONTINUE records (0x003C); a string cut at a record boundary repeats its
	/// option byte at the start of the next record.
	/// </summary>
	internal class XlsBiffSST
	{
		private const int MAXDATA = 8224;
		private uint _count;
		private string[] _sharedStrings = new string[0];

		internal uint Count
		{
			set { _count = value; }
		}

		internal string[] SharedStrings
		{
			set { _sharedStrings = value ?? new string[0]; }
		}

		internal string GetString(uint index)
		{
			return _sharedStrings[index];
		}

		/// <summary>
		/// 0x01 (UTF-16LE) when any character is past Latin-1, else 0 (one byte a character).
		/// </summary>
		internal static byte GetOptions(string s)
		{
			foreach (char c in s)
			{
				if (c > 0xFF)
					return (byte)FormattedUnicodeStringFlags.MultiByte;
			}
			return 0;
		}

		/// <summary>
		/// A BIFF8 unicode string as a record holds it: character count, option byte, then the
		/// characters. For example "ab" gives 02 00 00 61 62.
		/// </summary>
		internal static byte[] GetStringBytes(string s)
		{
			List<byte> bData = new List<byte>(BitConverter.GetBytes((ushort)s.Length));
			bData.Add(GetOptions(s));
			foreach (char c in s)
				AddChar(bData, c, bData[2]);
			return bData.ToArray();
		}

		private static void AddChar(List<byte> bData, char c, byte options)
		{
			if (options == 0)
				bData.Add((byte)c);
			else
				bData.AddRange(BitConverter.GetBytes(c));
		}

		internal byte[] GetBytes()
		{
			MemoryStream stream = new MemoryStream();
			List<byte> bData = new List<byte>();
			ushort recordId = 0x00FC;
			bData.AddRange(BitConverter.GetBytes(_count));
			bData.AddRange(BitConverter.GetBytes((uint)_sharedStrings.Length));
			foreach (string s in _sharedStrings)
			{
				byte options = GetOptions(s);
				int charSize = options + 1;
				// The count, the option byte and the first character stay in one record.
				if (bData.Count + 3 + charSize > MAXDATA)
				{
					WriteRecord(stream, recordId, bData);
					recordId = 0x003C;
				}
				bData.AddRange(BitConverter.GetBytes((ushort)s.Length));
				bData.Add(options);
				for (int i = 0; i < s.Length; i++)
				{
					if (bData.Count + charSize > MAXDATA)
					{
						WriteRecord(stream, recordId, bData);
						recordId = 0x003C;
						bData.Add(options);
					}
					AddChar(bData, s[i], options);
				}
			}
			WriteRecord(stream, recordId, bData);
			return stream.ToArray();
		}

		private static void WriteRecord(MemoryStream stream, ushort recordId, List<byte> bData)
		{
			stream.Write(BitConverter.GetBytes(recordId), 0, 2);
			stream.Write(BitConverter.GetBytes((ushort)bData.Count), 0, 2);
			stream.Write(bData.ToArray(), 0, bData.Count);
			bData.Clear();
		}
	}
}
