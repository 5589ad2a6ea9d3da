namespace Ease.Excel.Common
{
    internal class XlsBiffEOF : XlsBiffRecord
    {
        internal XlsBiffEOF(byte[] bytes, uint offset) : base(bytes, offset) {}
        internal XlsBiffEOF(byte[] bytes) : this(bytes,0){}
        
        internal byte[] GetBytes()
        {
            // The bytes are built without using any parsed data. Only the first byte is nonzero.
            byte[] baEOF = new byte[3];
            baEOF[0]=0x0A;
            return baEOF;
        }
    }
}
