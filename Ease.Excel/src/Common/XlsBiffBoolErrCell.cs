/*
 * Reads a cell record holding either a boolean or an error code: byte 7 says which, and byte 6 is
 * then read as ErrorCode or as Value.
 */
namespace Ease.Excel.Common
{
	internal class XlsBiffBoolErrCell : XlsBiffBlankCell
	{
		internal XlsBiffBoolErrCell(byte[] bytes) : this(bytes, 0)
		{
		}
		
		internal XlsBiffBoolErrCell(byte[] bytes, uint offset) : base(bytes, offset)
		{
		}
		
		public FORMULAERROREnum ErrorCode{
			get {
				return (FORMULAERROREnum)(ReadByte(6));
			}
		}
		
		public bool Value{
			get {
				return (ReadByte(6) != 0);
			}
		}
		
		public bool IsError{
			get {
				return (ReadByte(7) != 0);
			}
		}
	}
}
