/*
 * Builds a constant six-byte record: type 0x0055, a data length of 2 in bytes 2 and 3, and the
 * value 8 in bytes 4 and 5.
 */
using System;
namespace Ease.Excel.Common
{
	internal class XlsBiffDefaultColumnWidth
	{
#region Constructors
		internal XlsBiffDefaultColumnWidth()
		{
		}

        #region Internal Methods (1) 

        internal byte[] GetBytes()
        {
            byte[] bteTemp = new byte[6];
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x0055), 0, bteTemp, 0, 2);
            bteTemp[2] = 2;
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)8), 0, bteTemp, 4, 2);
            return bteTemp;
        }

        #endregion Internal Methods 

        #endregion Constructors
	}
}
