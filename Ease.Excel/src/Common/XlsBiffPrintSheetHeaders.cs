/*
 * Serialises a 6-byte Printheaders record with payload length 2 in byte 2 and the _print value,
 * which stays 0 unless Print is set before GetBytes.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffPrintSheetHeaders
	{
		private ushort _print;
		
		
		internal XlsBiffPrintSheetHeaders()
		{}
		
		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[6];
			
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.Printheaders),0,buffer,0,2);
			buffer[2] = 0x2;
			Buffer.BlockCopy(BitConverter.GetBytes(_print),0,buffer,4,2);
			return buffer;
		}
		
		internal ushort Print
		{
			set { _print = value;}
		}
	}
}
