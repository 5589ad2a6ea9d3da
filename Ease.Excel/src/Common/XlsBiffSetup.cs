using System;
using System.Text;


namespace Ease.Excel.Common
{
	/// <summary>
	/// This class represents the setup record.
	///	
	///	Record SETUP, offset 161
	///		
	///		offs	size	contents
	///		0		2		Record identifier
	///		2		2		Size of record (34)
	///  	4		2		Paper size
	///		6		2		Scaling factor
	///		8		2		Start page number
	///		10		2		Fit worksheet width to this number of pages, 0 = use as many as needed
	///		12		2		Fit worksheet height to this number of pages, 0 = use as many as needed
	///		14		2		Option flags
	///		16		2		Print resolution
	///		18		2		Vertical print resolution
	///		20		8		Header margin (IEEE 754 floating-point value)
	///		28		8		Footer margin (IEEE 754 floating-point value)
	///		36		2		Number of copies to print
	///	</summary>
	internal class XlsBiffSetup
	{

		private ushort _paperSize;
		private ushort _scaleFactor;
		private ushort _startPage;
		private ushort _fitWide;
		private ushort _fitHigh;
		private ushort _options;
		private ushort _horizDpi;
		private ushort _vertDpi;
		private double _headerMargin;
		private double _footerMargin;
		private ushort _copies;


		/// <summary>
		/// This method returns a byte array which represents the class. It is used
		/// by XlsWorkSheet class to write into stream
		/// </summary>
		/// <returns></returns>
		internal byte[] GetBytes()
		{
			// Four bytes of identifier and size, plus 34 bytes of data. BitConverter writes in the
			// machine's byte order, so this layout matches only on a little-endian machine.
			byte[] byteArray = new byte[38];
			Buffer.BlockCopy(BitConverter.GetBytes(RecordType.Setup), 0, byteArray, 0, 2);
			// Only the low byte of the size is set; the high byte stays zero.
			byteArray[2] = 34;

			// Every setter is write-only and the fields start at zero, so any value never set is
			// written as 0.
			Buffer.BlockCopy(BitConverter.GetBytes(this._paperSize), 0, byteArray, 4, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._scaleFactor), 0, byteArray, 6, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._startPage), 0, byteArray, 8, 2);
			// Zero here and in the next field means use as many pages as needed.
			Buffer.BlockCopy(BitConverter.GetBytes(this._fitWide), 0, byteArray, 10, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._fitHigh), 0, byteArray, 12, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._options), 0, byteArray, 14, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._horizDpi), 0, byteArray, 16, 2);
			Buffer.BlockCopy(BitConverter.GetBytes(this._vertDpi), 0, byteArray, 18, 2);
			// Each margin is written as an 8-byte IEEE 754 double.
			Buffer.BlockCopy(BitConverter.GetBytes(this._headerMargin), 0, byteArray, 20, 8);
			Buffer.BlockCopy(BitConverter.GetBytes(this._footerMargin), 0, byteArray, 28, 8);
			Buffer.BlockCopy(BitConverter.GetBytes(this._copies), 0, byteArray, 36, 2);
			return byteArray;
		}

		/// <summary>
		/// This property sets the paper size
		/// </summary>
		internal ushort PaperSize
		{
			set { this._paperSize = value; }
		}

		/// <summary>
		/// This property sets the scale factor for the sheet
		/// </summary>
		internal ushort ScaleFactor
		{
			set { this._scaleFactor = value; }
		}

		/// <summary>
		/// This property sets the start page
		/// </summary>
		internal ushort StartPage
		{
			set { this._startPage = value; }
		}

		/// <summary>
		/// This property sets the number of pages to become the sheet width
		/// </summary>
		internal ushort FitPagesWide
		{
			set { this._fitWide = value; }
		}
		/// <summary>
		/// This property sets the number of pages to become the sheet height
		/// </summary>
		internal ushort FitPagesHigh
		{
			set { this._fitHigh = value; }
		}

		/// <summary>
		/// This property sets the option flags
		/// </summary>
		internal ushort OptionFlags
		{
			set { this._options = value; }
		}
		/// <summary>
		/// This property sets the horizontal dpi
		/// </summary>
		internal ushort HorizontalDpi
		{
			set { this._horizDpi = value; }
		}
		/// <summary>
		/// This property sets the vertical dpi
		/// </summary>
		internal ushort VerticalDpi
		{
			set { this._vertDpi = value; }
		}


		/// <summary>
		/// This property sets the amount of margin the header occupies
		/// </summary>
		internal double HeaderMargin
		{
			set { this._headerMargin = value; }
		}
		/// <summary>
		/// This property sets the amount of margin the footer occupies
		/// </summary>
		internal double FooterMargin
		{
			set { this._footerMargin = value; }
		}
		/// <summary>
		/// This property sets the number of copies
		/// </summary>
		internal ushort Copies
		{
			set { this._copies = value; }
		}
	}
}
