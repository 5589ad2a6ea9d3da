/*
 * Builds one Rdl.StaticRowType holding a single caption report item for a report column, the row
 * counterpart of StaticColumnTypeRDLSchemaBuilder. CreateStaticRowType styles a textbox with the
 * column's HeaderStyle, fills it from ColumnCaption, wraps it through ReportItemRDLSchemaBuilder
 * and stores the item as the row's only entry. The static row grouping builder reads
 * StaticRowTypeCreated and StaticRowType after construction.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.Core.Framework;
using Ease.SearchTools;
namespace Ease.SearchTools.RDLCObjects {
    internal class StaticRowTypeRDLSchemaBuilder {

        private bool _staticRowTypeCreated = false;
        private Rdl.StaticRowType _staticRowType = null;

        #region constructors

        internal StaticRowTypeRDLSchemaBuilder(RDLReportColumn column) 
        {
            if(column != null ) 
            {
                CreateStaticRowType(column);
            }
        }

        #endregion

        #region private functions
        private void CreateStaticRowType(RDLReportColumn column) 
        {
            // The style is built before the textbox because the textbox builder needs the finished
            // StyleType.
            StyleTypeRDLSchemaBuilder columnStyle = new StyleTypeRDLSchemaBuilder(column.HeaderStyle);
            TextBoxTypeRDLSchemaBuilder headerTextbox= 
                new TextBoxTypeRDLSchemaBuilder(column.ColumnCaption, columnStyle.StyleType);

            // A null column or a missing textbox or report item leaves StaticRowTypeCreated
            // false, which makes the row grouping builder throw.
            if(headerTextbox.TextBoxCreated) 
            {
                ReportItemRDLSchemaBuilder reportItem = new ReportItemRDLSchemaBuilder(headerTextbox.TextBox);
                if(reportItem.ReportItemCreated) 
                {
                    _staticRowType = new Rdl.StaticRowType();
                    // The row's Items array has exactly one entry, the caption's report item.
                    _staticRowType.Items = new object[] {reportItem.ReportItem};
                    _staticRowTypeCreated = true;
                }
            }
        }
        #endregion

        #region public properties
        public bool StaticRowTypeCreated 
        {
            get 
            {
                return _staticRowTypeCreated;
            }
        }

        public Rdl.StaticRowType StaticRowType 
        {
            get 
            {
                return _staticRowType;
            }
        }
        #endregion
    }
}
