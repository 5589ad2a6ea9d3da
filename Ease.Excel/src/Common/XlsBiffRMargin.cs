/*
 * Writes a 12-byte margin record of type 0x27 whose 8-byte payload is the inherited _value.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffRMargin : XlsBiffMargin
	{
		internal XlsBiffRMargin():base()
		{}

		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[12];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x27),0,buffer,0,2);
			buffer[2] = 0x08;
			Buffer.BlockCopy(BitConverter.GetBytes(_value),0,buffer,4,8);
			return buffer;
		}
	}
}
