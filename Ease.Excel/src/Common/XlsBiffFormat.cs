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
			// Length, flag byte and text, as the SST writes strings.
			byte[] formatBytes = XlsBiffSST.GetStringBytes(_formatString);
			// 4-byte header plus index and the string. "0.00" gives 13 bytes with 9 in byte 2.
			int size = 6 + formatBytes.Length;
			byte[]  buffer = new byte[size];
			
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.Format),0,buffer,0,2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)(size - 4)),0,buffer,2,2);
			Buffer.BlockCopy(BitConverter.GetBytes(_index),0,buffer,4,2);
			Buffer.BlockCopy(formatBytes,0,buffer,6,formatBytes.Length);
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
