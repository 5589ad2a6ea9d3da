namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class SubTotal
    {
        private Ease.SearchTools.RDLCObjects.Style _style;
        private string _subTotalText;

        /// <summary>
        /// 
        /// </summary>
        public SubTotal(Style style, string subTotalText)
        {
            // The style is held by reference, so changing the owner's SubTotalStyle later also
            // changes this subtotal.
            _style = style;
            // The caption shown on the subtotal row.
            _subTotalText = subTotalText;
        }//end of constructor
        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.RDLCObjects.Style Style
        {
            get { return _style; }
            set { _style = value; }
        }//end of Style property
        /// <summary>
        /// 
        /// </summary>
        public string SubTotalHeader
        {
            get { return _subTotalText; }
            set { _subTotalText = value; }
        }//end of SubTotalHeader property

    }//end of SubTotal class
}//end of namespace
