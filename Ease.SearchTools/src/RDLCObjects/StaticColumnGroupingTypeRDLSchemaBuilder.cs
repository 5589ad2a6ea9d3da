/*
 * Turns a collection of report columns into an Rdl.ColumnGroupingType whose content is a
 * static-columns element with one header textbox per column. The constructor stores the collection
 * in _dataColumns, and CreateStaticColumnsType reads that field, so the field must be set first.
 * CreateStaticColumnsType builds each Rdl.StaticColumnType through
 * StaticColumnTypeRDLSchemaBuilder. The result is then wrapped with the fixed-header flag and
 * height. A null collection, or one with fewer than two columns, leaves ColumnGroupingTypeCreated
 * false, and any column that cannot be built throws.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using Ease.Core.Framework;
using Ease.SearchTools;

namespace Ease.SearchTools.RDLCObjects {
    internal class StaticColumnGroupingTypeRDLSchemaBuilder {

        private bool _columnGroupingTypeCreated = false;
        private Rdl.ColumnGroupingType _columnGroupingType = null;
        private Rdl.StaticColumnsType _staticColumnsType = null;
        private bool _fixedHeader = false;
        private string _height = "11pt";
        private RDLReportColumnCollection _dataColumns = null;

        #region constructors

        internal StaticColumnGroupingTypeRDLSchemaBuilder(RDLReportColumnCollection dataColumns) 
        {
            // Static columns are built only for two or more data columns. A single column yields
            // no grouping, and ColumnGroupingType stays null.
            if( dataColumns != null && dataColumns.Count > 1 ) 
            {
                _dataColumns = dataColumns;

                // create a static columns
                CreateStaticColumnsType();

                // create the column grouping, if staticColumns are created
                if( _staticColumnsType != null ) 
                {
                    _columnGroupingType = new Rdl.ColumnGroupingType();
                    // Uses the same item order as the dynamic column grouping: fixed-header flag
                    // false, height "11pt", then the static columns.
                    _columnGroupingType.Items = new object[] {_fixedHeader, _height, 
                                                  _staticColumnsType };
                        
                    _columnGroupingTypeCreated = true;
                }
            }
        }
        #endregion

        #region public properties
        public bool ColumnGroupingTypeCreated 
        {
            get 
            {
                return _columnGroupingTypeCreated;
            }
        }

        public Rdl.ColumnGroupingType ColumnGroupingType 
        {
            get 
            {
                return _columnGroupingType;
            }
        }
        # endregion

        #region private functions
        private void CreateStaticColumnsType() 
        {
            _staticColumnsType = new Rdl.StaticColumnsType();
            // There is one slot per data column, filled in order, so on success StaticColumn[i]
            // matches _dataColumns[i].
            _staticColumnsType.StaticColumn = new Rdl.StaticColumnType[_dataColumns.Count];

            for (int counter = 0; counter < _dataColumns.Count; counter++) 
            {
                StaticColumnTypeRDLSchemaBuilder staticColumnSchemaBuilder = 
                    new StaticColumnTypeRDLSchemaBuilder(_dataColumns[counter]);

                if(staticColumnSchemaBuilder.StaticColumnTypeCreated) 
                {
                    _staticColumnsType.StaticColumn[counter] = staticColumnSchemaBuilder.StaticColumnType;
                }
                else 
                {
                    // A single failed column aborts the whole grouping rather than leaving a null
                    // slot in StaticColumn.
                    throw (new Exception("Error in creating Static Column"));
                }
            }
        }
        #endregion
    }
}
