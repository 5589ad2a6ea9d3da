/*
 * Passes the record bytes and a start offset (zero by default) to the base record class.
 */
namespace Ease.Excel.Common
{
	internal class XlsBiffContinue: XlsBiffRecord
	{
		
		internal XlsBiffContinue(byte[] bytes, uint offset): base(bytes,offset)
		{}
		internal XlsBiffContinue(byte[] bytes):this(bytes,0)
		{}
		
	}
}
