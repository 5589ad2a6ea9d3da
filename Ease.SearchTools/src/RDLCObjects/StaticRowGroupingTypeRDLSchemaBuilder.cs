/*
 * Turns a collection of report columns into an Rdl.RowGroupingType whose content is a static-rows
 * element with one caption textbox per column. It mirrors the static column grouping: the
 * constructor stores the collection in _dataColumns before CreateStaticRowsType reads it.
 * CreateStaticRowsType then builds each Rdl.StaticRowType through StaticRowTypeRDLSchemaBuilder. A
 * null collection, or fewer than two columns, leaves RowGroupingTypeCreated false and
 * RowGroupingType null. A column that cannot be built throws instead of being skipped.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using Ease.Core.Framework;
using Ease.SearchTools;

namespace Ease.SearchTools.RDLCObjects {
    internal class StaticRowGroupingTypeRDLSchemaBuilder {

        private bool _rowGroupingTypeCreated = false;
        private Rdl.RowGroupingType _rowGroupingType = null;
        private Rdl.StaticRowsType _staticRowsType = null;
        private bool _fixedHeader = false;
        private string _height = "11pt";
        private RDLReportColumnCollection _dataColumns = null;

        #region constructors

        internal StaticRowGroupingTypeRDLSchemaBuilder(RDLReportColumnCollection dataColumns) 
        {
            // As with static columns, one data column is not enough; at least two are needed
            // before any rows are built.
            if( dataColumns != null && dataColumns.Count > 1 ) 
            {
                _dataColumns = dataColumns;

                // create static rows
                CreateStaticRowsType();

                // create the row grouping, if staticRows are created
                if( _staticRowsType != null ) 
                {
                    _rowGroupingType = new Rdl.RowGroupingType();
                    // Items are the fixed-header flag false, the literal width "2cm", and the
                    // static rows, in that order.
                    _rowGroupingType.Items = new object[] {_fixedHeader, "2cm", 
                                                  _staticRowsType };
                        
                    _rowGroupingTypeCreated = true;
                }
            }
        }
        #endregion

        #region public properties
        public bool RowGroupingTypeCreated 
        {
            get 
            {
                return _rowGroupingTypeCreated;
            }
        }

        public Rdl.RowGroupingType RowGroupingType 
        {
            get 
            {
                return _rowGroupingType;
            }
        }
        # endregion

        #region private functions
        private void CreateStaticRowsType() 
        {
            _staticRowsType = new Rdl.StaticRowsType();
            // There is one slot per data column, so on success StaticRow[i] is the caption row for
            // _dataColumns[i].
            _staticRowsType.StaticRow = new Rdl.StaticRowType[_dataColumns.Count];

            for (int counter = 0; counter < _dataColumns.Count; counter++) 
            {
                StaticRowTypeRDLSchemaBuilder staticRowSchemaBuilder = 
                    new StaticRowTypeRDLSchemaBuilder(_dataColumns[counter]);

                if(staticRowSchemaBuilder.StaticRowTypeCreated) 
                {
                    _staticRowsType.StaticRow[counter] = staticRowSchemaBuilder.StaticRowType;
                }
                else 
                {
                    // Any column that yields no static row stops the whole grouping, so StaticRow
                    // never keeps a null slot.
                    throw (new Exception("Error in creating Static Row"));
                }
            }
        }
        #endregion
    }
}
