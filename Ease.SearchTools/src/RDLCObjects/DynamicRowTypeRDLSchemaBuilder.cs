/*
 * Builds an Rdl.RowGroupingType for one matrix column by pairing a width with the dynamic
 * columns-and-rows element from DynamicColumnsRowsTypeRDLScemaBuilder. A null column, or one whose
 * inner element has no parts, leaves RowGroupingCreated false and RowGrouping null. Unlike the
 * dynamic column grouping builder, this one does not throw in that case.
 */
using System.Globalization;
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using Ease.Core.Framework;
using Ease.SearchTools;
namespace Ease.SearchTools.RDLCObjects {
    internal class DynamicRowTypeRDLSchemaBuilder {

        private Rdl.RowGroupingType _rowGrouping = null;
        private bool _rowGroupingCreated = false;
        /// <summary>
        /// Width used when the column gives no positive ColumnWidth.
        /// </summary>
        private string _width = "0.75in";

        #region constructors
        internal DynamicRowTypeRDLSchemaBuilder(MatrixGroupTypeRowColumn column) 
        {
            CreateDynamicRowGrouping(column);
        }
        #endregion

        #region private functions
        private void CreateDynamicRowGrouping(MatrixGroupTypeRowColumn column) 
        {
            if(column != null) 
            {
                if(column.ColumnWidth > 0)
                {
                    // The invariant culture keeps the decimal separator a dot regardless of the
                    // current culture, so a ColumnWidth of 2.5 becomes "2.5cm". Zero or negative
                    // widths keep the "0.75in" default.
                    _width = column.ColumnWidth.ToString(CultureInfo.InvariantCulture) + "cm";
                }
                DynamicColumnsRowsTypeRDLScemaBuilder dynamicRow =
                    new DynamicColumnsRowsTypeRDLScemaBuilder(column);

                if(dynamicRow.DynamicColumnsRowsTypeCreated) 
                {
                    _rowGrouping = new Rdl.RowGroupingType();
                    // Items holds the width followed by the dynamic element, with no fixed-header
                    // flag.
                    _rowGrouping.Items = new object[] {_width, dynamicRow.DynamicColumnsRowsType};

                    _rowGroupingCreated = true;
                }
            }
        }
        #endregion

        #region public properties
        public bool RowGroupingCreated 
        {
            get 
            {
                return _rowGroupingCreated;
            }
        }

        public Rdl.RowGroupingType RowGrouping 
        {
            get 
            {
                return _rowGrouping;
            }
        }
        #endregion
        
    }
}
