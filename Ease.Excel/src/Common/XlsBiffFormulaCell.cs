/*
 * Reads a formula cell record on top of the number-cell layout. It turns the cached result into a
 * double, string, bool, error code or null, and exposes the flags and the formula bytes decoded as
 * text. A string result lives in the record that follows, so Value reads past this record and
 * passes UseEncoding to it.
 */
#region using
using System;
#endregion

namespace Ease.Excel.Common
{

    internal class XlsBiffFormulaCell : XlsBiffNumberCell
    {
#region Constructors
        internal XlsBiffFormulaCell(byte[] bytes) : this(bytes, 0)
        { }

        private System.Text.Encoding _UseEncoding = System.Text.Encoding.Default;

        internal XlsBiffFormulaCell(byte[] bytes, uint offset) : base(bytes, offset)
        { }
#endregion Constructors
#region Internal Properties
        internal System.Text.Encoding UseEncoding
        {
            get { return _UseEncoding; }
            set { _UseEncoding = value; }
        }

        internal FormulaFlags Flags
        {
            get { return (FormulaFlags)ReadUInt16(14); }
        }

        internal ushort FormulaLength
        {
            get { return ReadUInt16(20); }
        }

        internal object Value
        {
            get
            {
                Int64 longtemp = ReadInt64(6);

                // The eight result bytes at offset 6 hold a double unless their top two bytes are
                // 0xFFFF. In that case byte 0 gives the kind and byte 2 the value, so
                // 0xFFFF000000010001 reads as bool true.
                if ((ushort)(longtemp >> 48) == 0xFFFF) //string, error, bool or blank
                {
                    byte bytType = (byte)(longtemp & 0x00000000000000FF);
                    byte bytVal = (byte)((longtemp >> 16) & 0x00000000000000FF);
                    switch (bytType)
                    {
                        case 0: //string
                            // The next record starts at Offset + Size; if it is not a formula
                            // string record, the result is an empty string.
                            XlsBiffFormulaString frmlaString = XlsBiffRecord.GetRecord(_bytes, (uint)(Offset + Size)) as XlsBiffFormulaString;
                            if (frmlaString == null)
                                return string.Empty;
                            frmlaString.UseEncoding = _UseEncoding;
                            return frmlaString.Value;

                        case 1: //bool
                            return !(bytVal == 0);

                        case 2: //error
                            return (FORMULAERROREnum)bytVal;

                        default: //null
                            return null;
                    }
                }
                return BitConverter.Int64BitsToDouble(longtemp);
            }
        }

        internal string Formula
        {
            get
            {
                return System.Text.Encoding.Default.GetString(ReadArray(22, FormulaLength));
            }
        }
#endregion Internal Properties
    }
}
