using System;
using System.IO;

namespace Ease.Excel.Common
{
    /// <summary>
    /// A chain of sectors of a compound file, read by following the FAT from its first sector.
    /// </summary>
    internal class XlsStream
    {
        private XlsHeader _hdr;
        private uint _startSector;

        internal XlsStream(XlsHeader hdr, uint startSector)
        {
            _hdr = hdr;
            _startSector = startSector;
        }

        /// <summary>
        /// All sectors of the chain, whole, so the result is a multiple of the sector size.
        /// </summary>
        internal byte[] ReadStream()
        {
            MemoryStream ms = new MemoryStream();
            uint sector = _startSector;
            while (sector < (uint)FATMARKERS.DifSector)
            {
                ms.Write(_hdr.FileBytes, _hdr.SectorPosition(sector), _hdr.SectorSize);
                sector = _hdr.NextSector(sector);
            }
            return ms.ToArray();
        }
    }
}
