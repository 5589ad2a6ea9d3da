/*
 * Builds an 8-byte Scl record that carries a numerator and a denominator, each 2 bytes after the
 * header; both are written as 0 unless their setters run before GetBytes.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffSCL
	{
		private ushort _numerator;
		private ushort _denominator;
		
		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[8];
			
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.Scl),0,buffer,0,2);
			buffer[2] = 0x04;
			Buffer.BlockCopy(BitConverter.GetBytes(_numerator),0,buffer,4,2);
			Buffer.BlockCopy(BitConverter.GetBytes(_denominator),0,buffer,6,2);
			return buffer;
		}
		
		internal ushort Numerator
		{
			set{ _numerator = value;}
		}
		internal ushort Denominator
		{
			set{ _denominator = value;}
		}
	}
}
