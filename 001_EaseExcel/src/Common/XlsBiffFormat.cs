using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffFormat
	{
		private ushort _index;
		private ushort _formatLen;
		private string _formatString;
		
		internal XlsBiffFormat()
		{}
		
		internal byte[] GetBytes()
		{
			byte[] formatBytes= System.Text.Encoding.Default.GetBytes(_formatString);
			// 4-byte header plus index, length, flag byte and text, counted in chars. "0.00" gives
			// 13 bytes with 9 in byte 2. Only byte 2 holds the length.
			int size = 9 + _formatString.Length;
			byte[]  buffer = new byte[size];
			
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.Format),0,buffer,0,2);
			buffer[2] = (byte)(size - 4);
			Buffer.BlockCopy(BitConverter.GetBytes(_index),0,buffer,4,2);
			Buffer.BlockCopy(BitConverter.GetBytes(_formatLen),0,buffer,6, 2);
			buffer[8] = (byte)0x00;	// 0 means not unicode;
			Buffer.BlockCopy(formatBytes,0,buffer,9,formatBytes.Length);
			return buffer;
		}
		
		internal ushort Index
		{ 
			set { _index = value;}
		}
		internal string FormatString
		{
			set
			{ 
				// FormatString must be set before GetBytes, which encodes it and uses its length.
				_formatString = value;
				_formatLen = (ushort)_formatString.Length;
			}
		}
		
	}
}
