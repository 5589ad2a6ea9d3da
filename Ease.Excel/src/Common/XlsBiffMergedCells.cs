using System;
using System.Text;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif
    class XlsBiffMergedCells
    {
        private UInt16 _noOfCells;
        private MergedCellsType[] _mcts;
        internal XlsBiffMergedCells()
        { }
        internal MergedCellsType[] MergedCells
        {
            set
            {
                _noOfCells = (UInt16)(value.Length);
                _mcts = value;
            }
        }
        internal Byte[] GetBytes()
        {
            if (_noOfCells > 0)
            {
                int len = ((8 * _noOfCells) + 6);
                Byte[] retVal = new Byte[len];
                Buffer.BlockCopy(BitConverter.GetBytes((UInt16)0xE5), 0, retVal, 0, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(len - 4), 0, retVal, 2, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(_noOfCells), 0, retVal, 4, 2);
                int offset = 6;
                for (int i = 0; i < _noOfCells; i++)
                {
                    Buffer.BlockCopy(_mcts[i].GetBytes(), 0, retVal, offset, 8);
                    offset = offset + 8;
                }
                return retVal;
            }
            return null;
        }
    }
}
