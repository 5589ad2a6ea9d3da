/*
 * Builds one Rdl.StaticColumnType that holds a single header report item for a report column.
 * CreateStaticColumnType builds a style from the column's HeaderStyle and a textbox from
 * ColumnCaption with that style. It then wraps the textbox through ReportItemRDLSchemaBuilder and
 * stores the resulting item as the column's only entry. The static column grouping builder reads
 * the two properties after construction.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.Core.Framework;
using Ease.SearchTools;
namespace Ease.SearchTools.RDLCObjects {
    internal class StaticColumnTypeRDLSchemaBuilder {

        private bool _staticColumnTypeCreated = false;
        private Rdl.StaticColumnType _staticColumnType = null;

        #region constructors

        internal StaticColumnTypeRDLSchemaBuilder(RDLReportColumn column) 
        {
            if(column != null ) 
            {
                CreateStaticColumnType(column);
            }
        }

        #endregion

        #region private functions
        private void CreateStaticColumnType(RDLReportColumn column) 
        {
            // The style is built first because the textbox builder takes the finished StyleType as
            // an argument.
            StyleTypeRDLSchemaBuilder columnStyle = new StyleTypeRDLSchemaBuilder(column.HeaderStyle);
            TextBoxTypeRDLSchemaBuilder headerTextbox = 
                new TextBoxTypeRDLSchemaBuilder(column.ColumnCaption, columnStyle.StyleType);

            // A null column, or a caption that yields no textbox or report item, leaves
            // StaticColumnTypeCreated false, which makes the grouping builder throw.
            if(headerTextbox.TextBoxCreated) 
            {
                ReportItemRDLSchemaBuilder reportItem = new ReportItemRDLSchemaBuilder(headerTextbox.TextBox);
                if(reportItem.ReportItemCreated) 
                {
                    _staticColumnType = new Rdl.StaticColumnType();
                    // Items has exactly one entry, so each caption maps to one header cell in the
                    // static columns.
                    _staticColumnType.Items = new object[] {reportItem.ReportItem};
                    _staticColumnTypeCreated = true;
                }
            }
        }
        #endregion

        #region public properties
        public bool StaticColumnTypeCreated 
        {
            get 
            {
                return _staticColumnTypeCreated;
            }
        }

        public Rdl.StaticColumnType StaticColumnType 
        {
            get 
            {
                return _staticColumnType;
            }
        }
        #endregion
    }
}
