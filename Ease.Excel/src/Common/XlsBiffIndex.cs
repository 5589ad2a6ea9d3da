using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// INDEX record (0x020B): the used rows, where DEFCOLWIDTH stands and where each DBCELL
	/// stands. Its length depends only on the number of DBCELL positions, so writing it again
	/// in place after the positions are known keeps the sheet's layout.
	/// </summary>
	internal class XlsBiffIndex
	{
		private uint _firstExistingRow;
		private uint _lastExistingRow;
		private uint _defColumnRecordOffset;
		private uint[] _dbCellAddresses = new uint[0];

		internal uint FirstExistingRow
		{
			set { _firstExistingRow = value; }
		}

		internal uint LastExistingRow
		{
			set { _lastExistingRow = value; }
		}

		internal uint DefColumnRecordOffset
		{
			set { _defColumnRecordOffset = value; }
		}

		internal uint[] DbCellAddresses
		{
			set { _dbCellAddresses = value ?? new uint[0]; }
		}

		internal byte[] GetBytes()
		{
			int nLen = 16 + 4 * _dbCellAddresses.Length;
			byte[] buffer = new byte[4 + nLen];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x020B), 0, buffer, 0, 2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)nLen), 0, buffer, 2, 2);
			//reserved uint at 4
			Buffer.BlockCopy(BitConverter.GetBytes(_firstExistingRow), 0, buffer, 8, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(_lastExistingRow), 0, buffer, 12, 4);
			Buffer.BlockCopy(BitConverter.GetBytes(_defColumnRecordOffset), 0, buffer, 16, 4);
			for (int i = 0; i < _dbCellAddresses.Length; i++)
				Buffer.BlockCopy(BitConverter.GetBytes(_dbCellAddresses[i]), 0, buffer, 20 + 4 * i, 4);
			return buffer;
		}
	}
}
