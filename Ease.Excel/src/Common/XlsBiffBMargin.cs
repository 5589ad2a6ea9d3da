using System;
using System.Text;

namespace Ease.Excel.Common
{
    /// <summary>
    /// The class defines the margin. (PrintMargin)
    /// </summary>
    internal class XlsBiffBMargin : XlsBiffMargin
    {
        #region Constructors
        /// <summary>
        /// default constructor
        /// </summary>
        internal XlsBiffBMargin()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// returns the bytes that forms the Bottom Margin information
        /// </summary>
        /// <returns>byte array representing this record</returns>
        internal byte[] GetBytes()
        {

            // ===============================================================
            // RECORD: Bottom Margin
            // [ 00 ][ 00 ][ 00 ][ 00 ][ 00 ][ 00 ] [ 00 ][ 00 ][ 00 ][ 00 ][ 00 ][ 00 ]
            //  2bytes +  2bytes + 8bytes (value)
            // ===============================================================
            byte[] bData = new byte[12];

            //Code
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)41), 0, bData, 0, 2);
            //Length
            bData[2] = 8;
            //Margin
            Buffer.BlockCopy(BitConverter.GetBytes(_value), 0, bData, 4, 8);

            // The 12 bytes are the 2-byte record code 41, a 2-byte length of 8 whose high byte
            // stays 0, and then 8 bytes taken from _value.
            return bData;
        }

        #endregion
    }

}
