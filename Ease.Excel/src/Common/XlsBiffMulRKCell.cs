using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// Represents a Multiple RK cells record in a worksheet. In real time we let this class to read the byte
	/// array. After having loaded the byte array it returns the XF record of the specified column. In the
	/// same manner we can find the value for a particular column.
	/// 
	///	Record MULRK, offset 189
	///	offs	size		contents
	///	0		2			Record identifier
	///	2		2			Size of record
	///	4		2			Index of row
	///	6		2			Index of first column with this MulRk
	///	8		4			1.st RK value
	///	12		2			1.st XF identifier
	///	14		4			2.nd RK value and so on
	///	18		2			2.nd XF identifier
	///	::::::::::::::::::::::::::::::::::::
	///			2*
	///	4			Last RK value
	///	2			Last XF identifier
	///	4+2*n		2			Index to last column with this MULRK
	/// </summary>
	internal class XlsBiffMulRKCell
		: XlsBiffBlankCell
	{
		/// <summary>
		/// Default constructor. Initialised the base class.
		/// 
		/// </summary>
		/// <param name="bytes">byte array containing a muk record</param>
		internal XlsBiffMulRKCell(byte[] bytes)
			: this(bytes, 0)
		{
		}

		/// <param name="bytes"></param>
		/// <param name="offset"></param>
		internal XlsBiffMulRKCell(byte[] bytes, uint offset)
			: base(bytes, offset)
		{
		}

		/// <summary>
		/// This method returns the XF index of the passed column. The returned value is the
		/// index to Excel's XF records
		/// </summary>
		/// <param name="ColumnIdx"></param>
		/// <returns></returns>
		internal ushort GetXF(ushort ColumnIdx)
		{
			// Each column takes a 6-byte slot. For example, the column two past ColumnIndex gives
			// position 16.
			int nPos = 4 + (ColumnIdx - this.ColumnIndex) * 6;
			// A column beyond the end of the record yields XF index 0 and nothing is read.
			if (nPos > this.RecordSize - 2)
				return 0;
			else
				return this.ReadUInt16(nPos);
		}
		/// <summary>
		/// This method returns the value of passed column
		/// </summary>
		/// <param name="ColumnIdx"></param>
		/// <returns></returns>
		internal double GetValue(ushort ColumnIdx)
		{
			int nPos = 6 + (ColumnIdx - this.ColumnIndex) * 6;
			// A column beyond the record yields 0.0. Otherwise the 32-bit RK value is decoded by
			// NumFromRK.
			if (nPos > this.RecordSize)
				return 0.00;
			else
				return XlsBiffRKCell.NumFromRK(this.ReadUInt32(nPos));
		}
		/// <summary>
		/// Returns the ending column of the MulRK cell.
		/// </summary>
		internal ushort LastColumnIndex
		{
			// The last column index sits in the record's final two bytes.
			get { return (this.ReadUInt16(this.RecordSize - 2)); }
		}
	}
}
