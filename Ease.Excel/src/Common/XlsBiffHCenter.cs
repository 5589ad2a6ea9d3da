/*
 * Writes a 6-byte HCenter record whose 2-byte payload is _align, set through the inherited
 * Alignment setter.
 */
using System;

namespace Ease.Excel.Common
{
	internal class XlsBiffHCenter : XlsBiffCenter
	{
	
		internal XlsBiffHCenter():base()
		{}
		
		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[6];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)XlsRecordType.HCenter),0,buffer,0,2);
			buffer[2] = 0x02;
			Buffer.BlockCopy(BitConverter.GetBytes(_align),0,buffer,4,2);
			return buffer;
		}
		
	}
}
