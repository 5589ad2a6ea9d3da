using System;

namespace Ease.Excel.Common
{
#if XFALSE
    public
#else
    internal
#endif
    abstract class XlsBiffMargin
    {
        protected double _value;
        internal Double Value
        {
            set
            {
                _value = value;
            }
        }
        protected XlsBiffMargin()
        { }
    }
}
