/*
 * Builds one 16-byte column-information record for a range of columns from values set through
 * write-only properties; GetBytes uses whatever they hold when it is called, and any unset field
 * is written as zero.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffColumn
	{
		private const double multiplier = 36.57;
		private uint _firstColumn;
		private ushort _lastColumn;
		private ushort _width;
		private ushort _flag;
		private ushort _xFormat;
		
		internal XlsBiffColumn()
		{}
		
		internal ushort FirstDefinedColumn
		{
			set { _firstColumn = value;}
		}
		internal ushort LastDefinedColumn
		{
			set {_lastColumn = value;}
		}
		internal ushort Width
		{
			set {_width = value;}
		}
		internal bool Hidden
		{
			set { if(value) _flag = 0x01; else _flag = 0x00;}
		}
		internal ushort XFormat
		{
			set {_xFormat = value;}
		}
    	
		
		internal byte[] GetBytes()
		{
			
			ushort optionsIndex = 0x00;
			byte[] buffer = new byte[16];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.ColumnInfo),0,buffer,0,2);
			// Byte 2 holds the payload length, which is 16 bytes minus the 4-byte header.
			buffer[2] = 0x0C;
			Buffer.BlockCopy(BitConverter.GetBytes(_firstColumn),0,buffer,4,2);
			Buffer.BlockCopy(BitConverter.GetBytes(_lastColumn),0,buffer,6,2);
			// The width field has 0xFF as its low byte and the low byte of _width as its high
			// byte, so a Width of 10 writes FF 0A, which reads back as 2815.
			buffer[8] = 0xFF;
			buffer[9] = (byte)_width;
			Buffer.BlockCopy(BitConverter.GetBytes(_xFormat),0,buffer,10,2);
			Buffer.BlockCopy(BitConverter.GetBytes(_flag),0,buffer,12,2);
			Buffer.BlockCopy(BitConverter.GetBytes(optionsIndex),0,buffer,14,2);
			return buffer;
		}
	}
}
