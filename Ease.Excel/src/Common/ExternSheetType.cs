/*
 * Packs one extern-sheet entry into six bytes: Index, FirstSheet and LastSheet, two bytes each in
 * that order, in the machine byte order BitConverter uses.
 */
using System;
namespace Ease.Excel.Common
{
    internal struct ExternSheetType
    {
        public ushort Index;
        public ushort FirstSheet;
        public ushort LastSheet;
        #region Public Methods (1) 
        public byte[] GetBytes()
        {
            byte[] bytTemp = new byte[6];
            Buffer.BlockCopy(BitConverter.GetBytes(Index), 0, bytTemp, 0, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(FirstSheet), 0, bytTemp, 2, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(LastSheet), 0, bytTemp, 4, 2);
            return bytTemp;
        }
        #endregion Public Methods
    }
}
