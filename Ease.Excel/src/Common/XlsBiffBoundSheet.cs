/*
 * Handles a bound-sheet record in two directions that share no state. The getters parse the bytes
 * given to the constructor through the base class readers, while the setters only store fields
 * that GetBytes later writes out. Setting StartOffset, VisibleState or SheetName therefore never
 * changes what the matching getter returns. IsV8 and UseEncoding decide how SheetName decodes the
 * name.
 */
using System.Text;
namespace Ease.Excel.Common
{
    internal class XlsBiffBoundSheet : XlsBiffRecord
    {
        #region Fields (5) 

        private uint _startOffset;
        private SheetVisibility _visibleState;
        private bool _isV8 = true;
        private Encoding _useEncoding = Encoding.Default;
        private string _sheetName = string.Empty;
        #endregion Fields 

        #region Constructors (3) 

        internal XlsBiffBoundSheet()
        { }

        internal XlsBiffBoundSheet(byte[] bytes, uint offset) : base(bytes, offset)
        { }

        internal XlsBiffBoundSheet(byte[] bytes) : this(bytes, 0)
        { }
        #endregion Constructors 
        #region Internal Properties (7) 

        internal uint StartOffset
        {
            get { return ReadUInt32(0); }//address in relation to start of strWorkbook.
            set { _startOffset = value; }
        }

        internal SheetType Type
        {
            get { return (SheetType)ReadByte(4); }
        }

        internal SheetVisibility VisibleState
        {
            // Only the low two bits count as visibility, so a stored byte of 0x81 reads as 1.
            get { return (SheetVisibility)(ReadByte(5) & 0x03); }
            set
            { _visibleState = value; }
        }

        internal string SheetName
        {
            get
            {
                // The length byte counts characters, and the byte after it is a flag. Zero means
                // one byte per character; otherwise UseEncoding decodes the name, taking two bytes
                // per character unless it is single-byte, so 5 characters read 10 bytes. Records
                // that are not V8 have no flag byte, so their name starts one byte earlier.
                ushort NameLength = ReadByte(6);
                int offSet = 8;
                if (_isV8)
                {
                    if (ReadByte(7) == 0)
                        return System.Text.Encoding.Default.GetString(_bytes, _readoffset + offSet, NameLength);
                    else
                        return _useEncoding.GetString(_bytes, _readoffset + offSet, _useEncoding.IsSingleByte ? NameLength : NameLength * 2);
                }
                else
                    return System.Text.Encoding.Default.GetString(_bytes, _readoffset + offSet - 1, NameLength);
            }
            set { _sheetName = value; }
        }

        internal Encoding UseEncoding
        {
            get { return _useEncoding; }
            set { _useEncoding = value; }
        }

        internal bool IsV8
        {
            get { return _isV8; }
            set { _isV8 = value; }
        }
        #endregion Internal Properties 

        #region Internal Methods (1) 

        internal byte[] GetBytes()
        {
            int length = _sheetName.Length + 12; //strWorkbook + header + lpsStreamStart + lpsSheetState + cch + cchZero + '\'
            byte[] bytes = new byte[length];
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(RecordType.BoundSheet), 0, bytes, 0, 2);
            // The size field leaves out the four header bytes, so for the name "Data" the buffer
            // is 16 bytes and the field holds 12.
            System.Buffer.BlockCopy(System.BitConverter.GetBytes((ushort)bytes.Length - 4), 0, bytes, 2, 2);
            System.Buffer.BlockCopy(System.BitConverter.GetBytes(_startOffset), 0, bytes, 4, 4);
            bytes[8] = (byte)_visibleState;
            bytes[9] = 0;
            bytes[10] = (byte)_sheetName.Length;
            bytes[11] = 0;
            // The name is written as ASCII, one byte per character, after the zero flag byte at
            // index 11.
            System.Buffer.BlockCopy(System.Text.Encoding.ASCII.GetBytes(_sheetName), 0, bytes, 12, _sheetName.Length);
            return bytes;
        }

        #endregion Internal Methods
    }
}
