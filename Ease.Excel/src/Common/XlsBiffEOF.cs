namespace Ease.Excel.Common
{
    internal class XlsBiffEOF : XlsBiffRecord
    {
        internal XlsBiffEOF(byte[] bytes, uint offset) : base(bytes, offset) {}
        internal XlsBiffEOF(byte[] bytes) : this(bytes,0){}
        
        internal byte[] GetBytes()
        {
            // The bytes are built without using any parsed data: the id 0x000A and a zero size.
            byte[] baEOF = new byte[4];
            baEOF[0]=0x0A;
            return baEOF;
        }
    }
}
