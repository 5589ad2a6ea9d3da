/*
 * Exposes the 16-bit value that ReadUInt16 returns at position 0, for records whose content is a
 * single ushort.
 */
namespace Ease.Excel.Common
{
	internal class XlsBiffSimpleValueRecord : XlsBiffRecord
	{
		internal XlsBiffSimpleValueRecord(byte[] bytes, uint offset) : base(bytes, offset){}

		internal XlsBiffSimpleValueRecord(byte[] bytes):this(bytes,0){}

		internal ushort Value
		{
			get
			{
				return ReadUInt16(0);
			}
		}
	}
}
