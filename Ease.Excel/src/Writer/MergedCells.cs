/*
 * Collects merged ranges in a list that grows ten slots at a time, with _total counting the slots
 * in use, and on WriteRecord copies the used ones into an array for the record builder.
 */
using System;
using Ease.Excel.Common;
using System.Collections.Generic;

namespace Ease.Excel.Writer
{
	public class MergedCells
	{
		private XlsBiffMergedCells _merged;
		private List<MergedCellsType> _arrMergedCells;
        private ushort _total;
        public MergedCells()
		{
		    _merged = new XlsBiffMergedCells();
            _arrMergedCells = new List<MergedCellsType>();
            for (int i = 0; i < 10; i++) _arrMergedCells.Add(new MergedCellsType());
		}
		~MergedCells()
		{
			_merged = null;
			_arrMergedCells = null;
		}

		internal byte[] WriteRecord()
		{
			if (_total <= 0)
				return null;
			// Returns null when nothing was added; otherwise only the first _total slots are
			// copied, so the blank padding entries never reach the record.
			MergedCellsType[] mct = new MergedCellsType[_total];
			for (int counter = 0; counter < _total; counter++) {
                ref var merge = ref mct[counter];
                merge = _arrMergedCells[counter];

			}
			_merged.MergedCells = mct;
			return _merged.GetBytes();
		}
		internal void AddMergedCells(ushort firstRow, ushort lastRow, ushort firstColumn, ushort lastColumn)
		{
			// When every slot is used, ten more are added: the 11th range sees _total 10 and Count
			// 10, grows the list to 20 and lands in slot 10.
			if (_total >= _arrMergedCells.Count) {
				for (int i = 0; i < 10; i++) _arrMergedCells.Add(new MergedCellsType());
			}
			_total += 1;
			MergedCellsType mct;
			mct.FirstCol = firstColumn;
			mct.FirstRow = firstRow;
			mct.LastCol = lastColumn;
			mct.LastRow = lastRow;
			_arrMergedCells[_total - 1] = mct;
		}
		internal ushort Total{
			get {
				return _total;
			}
		}
	}
}
