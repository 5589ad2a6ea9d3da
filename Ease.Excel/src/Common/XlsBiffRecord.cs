using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// Base of the records that can be read back from a buffer. A record built with the
	/// parameterless constructor holds no bytes, so its Read methods throw. The Read methods
	/// count from the first data byte, after the 4-byte id and length: ReadUInt16(0) is the
	/// first field of the record.
	/// </summary>
	internal class XlsBiffRecord
	{
		internal const ushort FOOTER = 0x0015;
		internal const ushort PASSWORD = 0x0013;
		internal const ushort PRINTGRIDLINES = 0x002B;
		internal const ushort PROTECT = 0x0012;
		internal const ushort WINDOW_PROTECT = 0x0019;
		internal const ushort DBCELL = 0x00D7;

		protected byte[] _bytes;
		protected int _readoffset;

		internal XlsBiffRecord()
		{
		}

		internal XlsBiffRecord(byte[] bytes, uint offset)
		{
			_bytes = bytes;
			_readoffset = (int)offset + 4;
		}

		/// <summary>
		/// Reads the id at offset and returns the record class that handles it, or a plain
		/// XlsBiffRecord for an id that has none.
		/// </summary>
		internal static XlsBiffRecord GetRecord(byte[] bytes, uint offset)
		{
			switch (BitConverter.ToUInt16(bytes, (int)offset))
			{
				case 0x0207: return new XlsBiffFormulaString(bytes, offset);
				case 0x0201: return new XlsBiffBlankCell(bytes, offset);
				case 0x00FD: return new XlsBiffLabelSSTCell(bytes, offset);
				case 0x0203: return new XlsBiffNumberCell(bytes, offset);
				case 0x027E: return new XlsBiffRKCell(bytes, offset);
				case 0x00BD: return new XlsBiffMulRKCell(bytes, offset);
				case 0x00BE: return new XlsBiffMulBlankCell(bytes, offset);
				case 0x0205: return new XlsBiffBoolErrCell(bytes, offset);
				case 0x0006: return new XlsBiffFormulaCell(bytes, offset);
				case RecordType.BoundSheet: return new XlsBiffBoundSheet(bytes, offset);
				case 0x0200: return new XlsBiffDimensions(bytes, offset);
				case DBCELL: return new XlsBiffDbCell(bytes, offset);
				case 0x003C: return new XlsBiffContinue(bytes, offset);
				case 0x000A: return new XlsBiffEOF(bytes, offset);
				case 0x00E1: return new XlsBiffInterfaceHdr(bytes, offset);
				case 0x0204: return new XlsBiffLabelCell(bytes, offset);
				default: return new XlsBiffRecord(bytes, offset);
			}
		}

		/// <summary>
		/// Position of the record's id in the buffer.
		/// </summary>
		internal int Offset
		{
			get { return _readoffset - 4; }
		}

		/// <summary>
		/// Data length, as the record's header gives it.
		/// </summary>
		internal ushort RecordSize
		{
			get { return BitConverter.ToUInt16(_bytes, _readoffset - 2); }
		}

		/// <summary>
		/// Whole length: the 4-byte header and the data, so Offset + Size is the next record.
		/// </summary>
		internal int Size
		{
			get { return 4 + RecordSize; }
		}

		internal byte ReadByte(int offset)
		{
			return _bytes[_readoffset + offset];
		}

		internal ushort ReadUInt16(int offset)
		{
			return BitConverter.ToUInt16(_bytes, _readoffset + offset);
		}

		internal uint ReadUInt32(int offset)
		{
			return BitConverter.ToUInt32(_bytes, _readoffset + offset);
		}

		internal int ReadInt32(int offset)
		{
			return BitConverter.ToInt32(_bytes, _readoffset + offset);
		}

		internal long ReadInt64(int offset)
		{
			return BitConverter.ToInt64(_bytes, _readoffset + offset);
		}

		internal double ReadDouble(int offset)
		{
			return BitConverter.ToDouble(_bytes, _readoffset + offset);
		}

		internal byte[] ReadArray(int offset, int count)
		{
			byte[] bytTemp = new byte[count];
			Buffer.BlockCopy(_bytes, _readoffset + offset, bytTemp, 0, count);
			return bytTemp;
		}
	}
}
