using System;
using System.Collections.Generic;

namespace Ease.Excel.Common
{
    /// <summary>
    /// The 512-byte header of a compound file, with the file's bytes behind it. It checks the
    /// signature, reads the sector size and where the directory starts, and gathers the FAT
    /// from the header's 109 DIFAT slots and any DIFAT sectors after them.
    /// </summary>
    internal class XlsHeader
    {
        private static readonly byte[] SIGNATURE = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
        private byte[] _file;
        private int _sectorSize;
        private List<uint> _fat = new List<uint>();

        internal XlsHeader(byte[] file)
        {
            if (file.Length < 512)
                throw new InvalidHeaderException("The file is shorter than a compound file header.");
            for (int i = 0; i < SIGNATURE.Length; i++)
            {
                if (file[i] != SIGNATURE[i])
                    throw new InvalidHeaderException("The file is not a compound file.");
            }
            _file = file;
            _sectorSize = 1 << BitConverter.ToUInt16(file, 0x1E);

            List<uint> fatSectors = new List<uint>();
            for (int i = 0; i < 109; i++)
                fatSectors.Add(BitConverter.ToUInt32(file, 0x4C + 4 * i));
            // Each DIFAT sector holds more FAT sector numbers, its last slot naming the next one.
            uint difSector = BitConverter.ToUInt32(file, 0x44);
            while (difSector < (uint)FATMARKERS.DifSector)
            {
                int iPos = SectorPosition(difSector);
                for (int i = 0; i < _sectorSize / 4 - 1; i++)
                    fatSectors.Add(BitConverter.ToUInt32(file, iPos + 4 * i));
                difSector = BitConverter.ToUInt32(file, iPos + _sectorSize - 4);
            }
            foreach (uint sector in fatSectors)
            {
                if (sector >= (uint)FATMARKERS.DifSector)
                    continue;
                int iPos = SectorPosition(sector);
                for (int i = 0; i < _sectorSize / 4; i++)
                    _fat.Add(BitConverter.ToUInt32(file, iPos + 4 * i));
            }
        }

        internal uint RootDirectoryEntryStart
        {
            get { return BitConverter.ToUInt32(_file, 0x30); }
        }

        internal int SectorSize
        {
            get { return _sectorSize; }
        }

        internal byte[] FileBytes
        {
            get { return _file; }
        }

        /// <summary>
        /// The sector after this one in its chain, or EndOfChain.
        /// </summary>
        internal uint NextSector(uint sector)
        {
            return _fat[(int)sector];
        }

        /// <summary>
        /// Sector 0 starts right after the header, at one sector size.
        /// </summary>
        internal int SectorPosition(uint sector)
        {
            return (int)(sector + 1) * _sectorSize;
        }
    }
}
