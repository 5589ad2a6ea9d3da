/*
 * Keeps a list of sheet ranges, each holding a first and last sheet index looked up by name
 * through Workbook, and serialises them through an XlsBiffExternSheet. AddEntry reuses a matching
 * pair or appends a new one and returns its position. Workbook must be set before AddEntry or
 * SheetNameToIndex is called.
 */
using Ease.Excel.Common;
using System;
using System.Collections.Generic;


namespace Ease.Excel.Writer
{
	internal class ExternSheet
	{
		private short _numRefs;
		private XlsBiffExternSheet _extern;
		private List<ExternSheetType> _arrRefs;
		private WorkBook _pWorkbook;
		
		internal ExternSheet()
		{
			_extern = new XlsBiffExternSheet();	
		}
		
		~ExternSheet()
		{
			_extern = null;
			_arrRefs = null;
			_pWorkbook  = null;
			GC.Collect();
		}
		
		internal byte[] WriteRecord()
		{	
			if (_arrRefs != null)
				_extern.ExternSheets = _arrRefs.ToArray();
			return _extern.GetBytes();
		}
		
		internal WorkBook Workbook
		{	
			get { return _pWorkbook;}
			set { _pWorkbook = value;}
		}
	
		
		
		internal ushort SheetNameToIndex(string sheetName)
		{
			// An unknown name gives -1, which the ushort cast turns into 65535.
			return (ushort)Workbook.SheetIndexFromName(sheetName);
		}
		
		
/*
 * This doesn't really do what it should, but considering a typical
 * book, there are only 8 sheets and refer to each other alot, this
 * method will help to contain the size of the external ref records.
 */
		internal ushort AddEntry(string fromSheet, string toSheet)
		{
			int lastindex = 0;
			int firstindex = Workbook.SheetIndexFromName(fromSheet);
			if (firstindex <= -1)
				throw(new Exception("Invalid Sheet Name"));
			
			// An empty toSheet makes a single-sheet range, with both indices taken from fromSheet.
			if (toSheet.Length <= 0)
			{
				toSheet = fromSheet;
				lastindex = firstindex;
			}
			else
			{
				lastindex  = Workbook.SheetIndexFromName(toSheet);
				if (lastindex <= -1)
					throw(new Exception("Invalid Sheet Name"));
			}
			if (_numRefs == 0)
				_arrRefs = new List<ExternSheetType>(1);
			else
			{
				if (_arrRefs.Count < _numRefs)
				{
					while (_arrRefs.Count < _numRefs)
					{
						_arrRefs.Add(new ExternSheetType());
					}
				}
			}
			
			// Returns the first entry with the same pair: with entries (0,0) and (1,2), a request
			// for sheets 1 to 2 returns 1 and adds nothing.
			for(int i=0; i < _numRefs; i++ )
			{
				if(_arrRefs[i].FirstSheet == firstindex && _arrRefs[i].LastSheet == lastindex)
					return (ushort)i;
			}
			if (_arrRefs.Count <= _numRefs)
				_arrRefs.Add(new ExternSheetType());
			ExternSheetType crossType = _arrRefs[_numRefs];
			crossType.Index = 0;
			crossType.FirstSheet = (ushort)firstindex;
			crossType.LastSheet = (ushort)lastindex;
			// The entry is assigned back so the change is kept even if ExternSheetType is a value
			// type.
			_arrRefs[_numRefs] = crossType;
			_numRefs++;
			return (ushort)(_numRefs - 1);	// retun the index
		}
		
	}
}
