/*
 * Writes one merged cell range into eight bytes, two per field, in the order first row, last row,
 * first column, last column. Each value goes out as given, in the machine byte order BitConverter
 * uses.
 */
using System;
namespace Ease.Excel
{
    internal struct MergedCellsType
    {
        internal ushort FirstRow;
        internal ushort LastRow;
        internal ushort FirstCol;
        internal ushort LastCol;

        #region Internal Methods (1) 

        internal byte[] GetBytes()
        {
            byte[] bytCellRange = new byte[8];
            Buffer.BlockCopy(BitConverter.GetBytes(FirstRow), 0, bytCellRange, 0, 2);//first row
            Buffer.BlockCopy(BitConverter.GetBytes(LastRow), 0, bytCellRange, 2, 2);//last row
            Buffer.BlockCopy(BitConverter.GetBytes(FirstCol), 0, bytCellRange, 4, 2);//first col
            Buffer.BlockCopy(BitConverter.GetBytes(LastCol), 0, bytCellRange, 6, 2);//last col
            return bytCellRange;
        }

        #endregion Internal Methods
    }
}
