/*
 * Loads the compound-file directory. The stream that starts at the header's root directory
 * position is cut into 128-byte entries, which are then linked into a tree by their child and
 * sibling indexes. The first root-type entry becomes RootEntry, and FindEntry searches the flat
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Ease.Excel.Common
{
    internal class XlsRootDirectory
    {
        #region Fields (3) 

        private XlsHeader _hdr;
        private List<XlsDirectoryEntry> _entries;
        private XlsDirectoryEntry _root = null;

        #endregion Fields 

        #region Constructors (1) 

        internal XlsRootDirectory(XlsHeader hdr)
        {
            _hdr = hdr;
            XlsStream stream = new XlsStream(hdr, hdr.RootDirectoryEntryStart);
            byte[] bytes = stream.ReadStream();
            byte[] bteTemp;
            XlsDirectoryEntry d;
            List<XlsDirectoryEntry> _list = new List<XlsDirectoryEntry>();
            // The stream length must be a multiple of 128, since a shorter final chunk would make
            // BlockCopy throw.
            for (int index = 0; index < bytes.Length; index += 128)
            {
                bteTemp = new byte[128];
                Buffer.BlockCopy(bytes, index, bteTemp, 0, bteTemp.Length);
                _list.Add(new XlsDirectoryEntry(bteTemp));
            }
            _entries = _list;

            for (int i = 0; i < _list.Count; i++)
            {
                d = _list[i];
                if (_root == null && d.EntryType == STGTY.STGTY_ROOT)
                    _root = d;

                // uint.MaxValue marks a missing link, and any other index must lie inside the list
                // or the indexer throws. Linking runs only after every entry exists, so forward
                // references resolve.
                if (d.ChildSid != uint.MaxValue)
                    d.Child = _list[(int)d.ChildSid];
                if (d.LeftSiblingSid != uint.MaxValue)
                    d.LeftSibling = _list[(int)d.LeftSiblingSid];
                if (d.RightSiblingSid != uint.MaxValue)
                    d.RightSibling = _list[(int)d.RightSiblingSid];
            }
        }

        #endregion Constructors 

        #region Internal Methods (1) 

        internal XlsDirectoryEntry FindEntry(string entryName)
        {
            // Returns the first entry whose name equals entryName exactly, case included, or null
            // when none does.
            foreach (XlsDirectoryEntry d in _entries)
            {
                if (d.EntryName == entryName)
                    return d;
            }
            return null;
        }

        #endregion Internal Methods 

        #region Internal Properties (2) 

        internal ReadOnlyCollection<XlsDirectoryEntry> Entries
        {
            get
            {
                return _entries.AsReadOnly();
            }
        }

        internal XlsDirectoryEntry RootEntry
        {
            get
            {
                return _root;
            }
        }

        #endregion Internal Properties
    }
}
