/*
 * Builds an RDL subtotal element from a SubTotal by chaining three builders: a style first, then a
 * header text box that uses that style, then a report item wrapping the text box. Each step runs
 * only if the one before reports success. A null SubTotal or any failed step leaves
 * SubtotalTypeCreated false.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
namespace Ease.SearchTools.RDLCObjects
{
    internal class SubTotalTypeRDLSchemaBuilder
    {
        #region Variables
        private bool _subtotalTypeCreated = false;
        public bool SubtotalTypeCreated
        {
            get { return _subtotalTypeCreated; }
        }

        private Rdl.SubtotalType _subtotalType = null;
        public Rdl.SubtotalType SubtotalType
        {
            get { return _subtotalType; }
        }
        #endregion

        internal SubTotalTypeRDLSchemaBuilder(SubTotal subTotal)
        {
            if (subTotal != null)
            {
                StyleTypeRDLSchemaBuilder _style = new StyleTypeRDLSchemaBuilder(subTotal.Style);
                if (_style.StyleTypeCreated)
                {
                    TextBoxTypeRDLSchemaBuilder _subTotalHeader = new TextBoxTypeRDLSchemaBuilder(subTotal.SubTotalHeader, _style.StyleType);
                    if (_subTotalHeader.TextBoxCreated)
                    {
                        // Created before the report item is checked, so SubtotalType can be
                        // non-null with no Items while SubtotalTypeCreated is false.
                        _subtotalType = new Rdl.SubtotalType();
                        ReportItemRDLSchemaBuilder _reportItem = new ReportItemRDLSchemaBuilder(_subTotalHeader.TextBox);
                        if (_reportItem.ReportItemCreated)
                        {
                            // Items holds the position (After), the header report item and the
                            // style, in that order.
                            _subtotalType.Items = new object[] { Rdl.SubtotalTypePosition.After, _reportItem.ReportItem, _style.StyleType };
                            _subtotalTypeCreated = true;
                        }
                    }
                }
            }
        }
    }
}
