using System;
using System.Text;

namespace Ease.Excel.Common
{
    /// <summary>
    ///  This record is written one time only, and it just contains two bytes of zeros. If this record is missing or 
    ///  set to something other than zero, the user is able to peek at the sheet while some other function is running.
    /// </summary>
    internal class XlsBiffWindowProtect : XlsBiffProtectBase
    {

        internal XlsBiffWindowProtect() : base(){}

        /// <summary>
        /// The record is six bytes: id, size and value, each 16-bit little-endian. Only the low two
        /// bytes of WINDOW_PROTECT and _protect are copied, and byte 3 stays zero so the size reads
        /// 2.
        /// </summary>
        internal byte[] GetBytes()
        {
            //By definition window protection record is 6 bytes long
            byte[] bdata = new byte[6];
            //the first two bytes are the record id
            Buffer.BlockCopy(BitConverter.GetBytes( WINDOW_PROTECT ), 0, bdata, 0, 2);
            //Next two bytes are the record size and they should always be the fixed value 2
            bdata[2] = 2;
            //Next two bytes is the protect flag
            Buffer.BlockCopy(BitConverter.GetBytes(_protect),0,bdata,4,2);
            //Return the byte array
            return bdata;
        }
    }
}
