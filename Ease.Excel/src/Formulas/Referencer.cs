using System;
using System.Text;

namespace Ease.Excel.Formulas
{
    /// <summary>
    /// The class represent a referencer.
    /// </summary>
    internal class Referencer
    {
        #region Identifire
        /// <summary>
        /// Token For Reference 2D
        /// </summary>
        private const byte tRef = 0x44;

        /// <summary>
        /// Token For Reference 3D
        /// </summary>
        private const byte tRef3D = 0x5A;

        /// <summary>
        /// Token For Area 2D
        /// </summary>
        private const byte tArea = 0x25;

        /// <summary>
        /// Token For Area 3D
        /// </summary>
        private const byte tArea3D = 0x3B;
        #endregion

        #region UDTs

        /// <summary>
        /// Reference to extern sheet collection
        /// </summary>
        private Writer.ExternSheet _externSheet;

        /// <summary>
        /// Reference to extern sheet collection
        /// </summary>
        internal Writer.ExternSheet ExternSheet
        {
            // Write-only. It must be set before Serialize gets a sheet-qualified reference,
            // because the extern entry is added through it.
            set { _externSheet = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parse cellname and Serializes the Reference
        /// </summary>
        /// <param name="reference">The reference you want to serilize.</param>
        /// <returns>The binsry array of the reference</returns>
        internal byte[] Serialize(string reference)
        {
            short shExternIndex = 0;
            short shRefType = 0;
            byte[] bData = null;

            string originalSheetName = string.Empty, sheetName = string.Empty, cell = string.Empty, cellRef1 = string.Empty, cellRef2 = string.Empty;

            //Extract celladress from Funktion
            //SUM(0104!A9:A10)

            int indexPos = reference.IndexOf("(");

            // Keeps the text after the first "(" and drops the last character, which is taken to
            // be ")". Only one level of call is removed.
            if (indexPos != -1)
            {
                reference = reference.Substring(indexPos + 1);
                reference = reference.Substring(0, reference.Length - 1);
            }

            indexPos = reference.IndexOf("!");

            if (indexPos != -1)
            {
                // The sheet name is read right to left from just before "!". Reading stops at "("
                // or "$", or after index 0 is read.
                int i = indexPos - 1;

                do
                {
                    string character = reference.Substring(i, 1);

                    if (character == "(" || character == "$")
                    {
                        break;
                    }

                    sheetName = String.Format("{0}{1}", sheetName, character);
                    i--;

                } while (i >= 0);

                // The name was collected last character first, so it is put back in reading order
                // here.
                sheetName = Ease.Excel.Global.StringReverse(sheetName);

                // For a "first:second" sheet span, originalSheetName takes the characters up to
                // the colon. sheetName takes the part after the colon, skipping one "$"
                // right after it.
                indexPos = sheetName.IndexOf(":");

                if (indexPos != -1)
                {
                    originalSheetName = sheetName.Substring(0, indexPos);

                    if (sheetName.Substring(indexPos + 1, 1).Equals("$"))
                        sheetName = sheetName.Substring(indexPos + 2);
                    else
                        sheetName = sheetName.Substring(indexPos + 1);
                }
                else
                {
                    originalSheetName = sheetName;
                }

                // The extern index is cast to short because it goes into the 2-byte field of the
                // 3D tokens.
                shExternIndex = (short)_externSheet.AddEntry(originalSheetName, sheetName);
            }

            indexPos = reference.IndexOf("!");

            // Everything after the first "!" is the cell part. Without "!" the whole reference is
            // the cell part.
            if (indexPos != -1)
                cell = reference.Substring(indexPos + 1);
            else
                cell = reference;

            indexPos = cell.IndexOf(":");

            // A ":" in the cell part makes this an area. A sheet name picks the 3D token, and no
            // sheet name picks the plain one.
            if (indexPos != -1)
            {
                if (String.IsNullOrEmpty(originalSheetName))
                    shRefType = tArea;
                else
                    shRefType = tArea3D;

                cellRef1 = cell.Substring(0, indexPos);
                cellRef2 = cell.Substring(indexPos + 1);

                if (shRefType == tArea)
                    bData = WriteAreaNoSheets(cellRef1, cellRef2);
                else
                    bData = WriteAreaWithSheets(shExternIndex, cellRef1, cellRef2);
            }

            else
            {
                if (String.IsNullOrEmpty(originalSheetName))
                    shRefType = tRef;
                else
                    shRefType = tRef3D;

                cellRef1 = cell;

                if (shRefType == tRef)
                    bData = WriteRefNoSheets(cellRef1);
                else
                    bData = WriteRefWithSheets(shExternIndex, cellRef1);
            }


            // Every branch assigns bData, so the result is never null.
            return bData;

        }

        /// <summary>
        /// Writeing the refence bytes without sheets
        /// </summary>
        /// <param name="cellRef1">The cell.</param>
        /// <param name="cellRef2">The cell2.</param>
        /// <returns>Binary array of the reference</returns>
        private byte[] WriteAreaNoSheets(string cellRef1, string cellRef2)
        {
            //3 + 6 1 + (2 + 2) + (2 + 2);

            byte[] bData = new byte[9];

            // Layout: token, row1, row2, col1, col2. Each number is 2 bytes, making 9 bytes in
            // all.
            short refRow1 = Ease.Excel.Global.ConvertCellToRowNumber(cellRef1);
            short refCell1 = Ease.Excel.Global.ConvertCellToColumnNumber(cellRef1);
            short refRow2 = Ease.Excel.Global.ConvertCellToRowNumber(cellRef2);
            short refCell2 = Ease.Excel.Global.ConvertCellToColumnNumber(cellRef2);

            //mark row and column as relative
            refCell1 = (short)(refCell1 | 0x8000);
            // Both flags are set unconditionally, so a column number of 2 is written as 0xC002.
            refCell1 = (short)(refCell1 | 0x4000);
            refCell2 = (short)(refCell2 | 0x8000);
            refCell2 = (short)(refCell2 | 0x4000);

            //Cell Token
            bData[0] = tArea;
            Buffer.BlockCopy(BitConverter.GetBytes(refRow1), 0, bData, 1, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refRow2), 0, bData, 3, 2);

            Buffer.BlockCopy(BitConverter.GetBytes(refCell1), 0, bData, 5, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refCell2), 0, bData, 7, 2);

            return bData;
        }

        /// <summary>
        /// Writeing the refence bytes with sheets 
        /// </summary>
        /// <param name="externIndex">Index of the extern.</param>
        /// <param name="cellRef1">The cell.</param>
        /// <param name="cellRef2">The cell2.</param>
        /// <returns>Binary array of the reference</returns>
        private byte[] WriteAreaWithSheets(short externIndex, string cellRef1, string cellRef2)
        {
            //3 + 6 2 + (2 + 2) + (2 + 2);

            byte[] bData = new byte[11];

            // Writes token, extern index, row1, row2, col1, col2, which is 11 bytes.
            short refRow1 = Ease.Excel.Global.ConvertCellToRowNumber(cellRef1);
            short refCell1 = Ease.Excel.Global.ConvertCellToColumnNumber(cellRef1);
            short refRow2 = Ease.Excel.Global.ConvertCellToRowNumber(cellRef2);
            short refCell2 = Ease.Excel.Global.ConvertCellToColumnNumber(cellRef2);

            //mark row and column as relative
            refCell1 = (short)(refCell1 | 0x8000);
            refCell1 = (short)(refCell1 | 0x4000);
            refCell2 = (short)(refCell2 | 0x8000);
            refCell2 = (short)(refCell2 | 0x4000);

            //Cell Token
            bData[0] = tArea3D;
            Buffer.BlockCopy(BitConverter.GetBytes(externIndex), 0, bData, 1, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refRow1), 0, bData, 3, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refRow2), 0, bData, 5, 2);

            Buffer.BlockCopy(BitConverter.GetBytes(refCell1), 0, bData, 7, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refCell2), 0, bData, 9, 2);

            return bData;
        }

        /// <summary>
        /// Writeing the refence bytes without sheets
        /// </summary>
        /// <param name="celRef">The reference you want to write.</param>
        /// <returns>Binary array of the reference</returns>
        private byte[] WriteRefNoSheets(string celRef)
        {
            //3 + 6 1 + (2 + 2)

            byte[] bData = new byte[5];
            // Layout: token, row, column. Each number is 2 bytes, making 5 bytes.
            short refRow = Ease.Excel.Global.ConvertCellToRowNumber(celRef);
            short refCell = Ease.Excel.Global.ConvertCellToColumnNumber(celRef);

            //mark row and column as relative
            refCell = (short)(refCell | 0x8000);
            refCell = (short)(refCell | 0x4000);

            //Cell Token
            bData[0] = tRef;
            Buffer.BlockCopy(BitConverter.GetBytes(refRow), 0, bData, 1, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refCell), 0, bData, 3, 2);

            return bData;
        }

        /// <summary>
        /// Writeing the refence bytes with sheets
        /// </summary>
        /// <param name="externIndex">Index of the extern.</param>
        /// <param name="cellRef">The reference you want to write.</param>
        /// <returns>Binary array of the reference</returns>
        private byte[] WriteRefWithSheets(short externIndex, string cellRef)
        {
            //3 + 2 2 + (2 + 2)

            byte[] bData = new byte[7];
            // Layout: token, extern index, row, column, making 7 bytes.
            short refRow = Ease.Excel.Global.ConvertCellToRowNumber(cellRef);
            short refCell = Ease.Excel.Global.ConvertCellToColumnNumber(cellRef);

            //mark row and column as relative
            refCell = (short)(refCell | 0x8000);
            refCell = (short)(refCell | 0x4000);

            //Cell Token
            bData[0] = tRef3D;
            Buffer.BlockCopy(BitConverter.GetBytes(externIndex), 0, bData, 1, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refRow), 0, bData, 3, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(refCell), 0, bData, 5, 2);

            return bData;
        }

        #endregion
    }
}
