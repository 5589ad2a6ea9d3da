/*
 * Holds the encoded header or footer text that a derived record copies into its bytes.
 */
namespace Ease.Excel.Common
{
    internal abstract class XlsBiffHdrFtr
    {
        protected byte[] _value;

        internal byte[] Value
        {
            set { _value = value; }
        }
        protected XlsBiffHdrFtr(){}
    }
}
