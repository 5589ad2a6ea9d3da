using System;
using System.Text;

namespace Ease.Excel.Common
{
    /// <summary>
    /// One 128-byte entry of a compound file's directory: its name, its type, and the ids of
    /// its left and right siblings and its first child (uint.MaxValue for none).
    /// </summary>
    internal class XlsDirectoryEntry
    {
        private byte[] _bytes;

        internal XlsDirectoryEntry(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>
        /// The name's byte length at 0x40 counts the closing null, which is left out here.
        /// </summary>
        internal string EntryName
        {
            get
            {
                int nLen = BitConverter.ToUInt16(_bytes, 0x40);
                return nLen < 2 ? string.Empty : Encoding.Unicode.GetString(_bytes, 0, nLen - 2);
            }
        }

        internal STGTY EntryType
        {
            get { return (STGTY)_bytes[0x42]; }
        }

        internal uint LeftSiblingSid
        {
            get { return BitConverter.ToUInt32(_bytes, 0x44); }
        }

        internal uint RightSiblingSid
        {
            get { return BitConverter.ToUInt32(_bytes, 0x48); }
        }

        internal uint ChildSid
        {
            get { return BitConverter.ToUInt32(_bytes, 0x4C); }
        }

        internal XlsDirectoryEntry LeftSibling { get; set; }

        internal XlsDirectoryEntry RightSibling { get; set; }

        internal XlsDirectoryEntry Child { get; set; }
    }
}
