/*
 * Collects the values of an INDEX record and passes them to an XlsBiffIndex, and WriteRecord
 * returns that object's GetBytes output. StreamOffset is kept only here and is never passed to the
 * record.
 */
using System;
using System.Text;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	/// <summary>
	/// Application repressentation of the index. uses the XlsBiffIndex class to write biff records
	/// </summary>
	internal class Index
	{
		private XlsBiffIndex _index;
		private uint _streamOffset;
		private uint _defColumnRecordOffset;
		private uint[] _dbOffsets;


		public Index()
		{
			this._index = new XlsBiffIndex();
		}
		~Index()
		{
			this._index = null;
		}
		/// <returns></returns>
		internal byte[] WriteRecord()
		{
			return (this._index.GetBytes());
		}
		/// <summary>
		/// Property setter and getter
		/// </summary>
		internal uint StreamOffset
		{
			get { return this._streamOffset; }
			set { this._streamOffset = value; }
		}
		internal uint FirstRowUsed
		{
			set { this._index.FirstExistingRow = value; }
		}
		internal uint LastRowUsed
		{
			// The stored value is one past the last used row, so a last row of 9 is written as 10.
			set { this._index.LastExistingRow = value + 1; }
		}
		internal uint DefColumnRecordOffset
		{
			get { return this._defColumnRecordOffset; }
			// The value is also kept here so the getter can return it, because this class only
			// writes to XlsBiffIndex.
			set { this._defColumnRecordOffset = value; this._index.DefColumnRecordOffset = value; }
		}
		internal uint[] DBCellOffsets
		{
			get { return this._dbOffsets; }
			set { this._dbOffsets = value; this._index.DbCellAddresses = value; }
		}

	}
}
