using System.Text;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	/// <summary>
	/// Present a bound in both application and record. It ueses the XlsBiffBoundSheet
	/// class to write biff 8 records
	/// </summary>
	internal class BoundSheet
	{

		private XlsBiffBoundSheet _boundSheet;
		private string _sheetName;


		/// <summary>
		/// Current stream offset during writing. Every worksheet has a bound which contains the 
		/// stream offset
		/// </summary>
		private int _byteOffset;

		internal BoundSheet()
		{
			this._boundSheet = new XlsBiffBoundSheet();
		}

		/// <summary>
		/// Call this when we need to pass the bytes to Excel Stream class
		/// </summary>
		/// <returns></returns>
		internal byte[] WriteRecord()
		{
			return this._boundSheet.GetBytes();
		}
		/// <summary>
		/// This is set from API layer
		/// </summary>
		internal string SheetName
		{
			// Keeps a local copy and also forwards the name to the record. The getter returns the
			// local copy and never reads the record.
			set { this._sheetName = value; this._boundSheet.SheetName = this._sheetName; }
			get { return this._sheetName; }
		}
		/// <summary>
		/// Stream offset setter and getter
		/// </summary>
		internal int StreamOffset
		{
			get { return this._byteOffset; }
			// This is kept only here for the caller. Unlike SheetOffset, it is never passed into
			// the record.
			set { this._byteOffset = value; }
		}
		/// <summary>
		/// The startoffset falls in sheet
		/// </summary>
		internal uint SheetOffset
		{
			// This is write-only and is the offset that goes into the record, so set it before
			// WriteRecord.
			set { this._boundSheet.StartOffset = value; }
		}
		internal Ease.Excel.SheetVisibility Visible
		{
			set { this._boundSheet.VisibleState = value; }
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~BoundSheet()
		{
			this._boundSheet = null;
		}



	}
}
