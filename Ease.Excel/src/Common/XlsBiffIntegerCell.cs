/*
 * Parses an integer cell through the base class from bytes at an offset (zero by default), and
 * Value returns the 16-bit field at position 6.
 */
namespace Ease.Excel.Common
{
    /// <summary>
    /// Description of Integer Cell.
    /// </summary>
    internal class XlsBiffIntegerCell : XlsBiffBlankCell
    {
        internal XlsBiffIntegerCell(byte[] bytes) : this(bytes, 0)
		{
        }

        internal XlsBiffIntegerCell(byte[] bytes, uint offset) : base(bytes, offset)
		{
        }

        internal uint Value
        {
            get
            {
                return ReadUInt16(6);
            }
        }
    }
}
