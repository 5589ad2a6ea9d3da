/*
 * Wraps the dynamic columns-and-rows element built from one matrix column into an
 * Rdl.ColumnGroupingType for a matrix's column groupings. The constructor does all the work. A
 * null column leaves ColumnGroupingTypeCreated false and ColumnGroupingType null. A non-null
 * column whose inner element ends up with no parts throws.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using Ease.Core.Framework;
using Ease.SearchTools;

namespace Ease.SearchTools.RDLCObjects {
    internal class DynamicColumnGroupingTypeRDLSchemaBuilder {

        private bool _columnGroupingTypeCreated = false;
        private Rdl.ColumnGroupingType _columnGroupingType = null;
        private bool _fixedHeader = false;
        private string _height = "11pt";

        #region constructors

        internal DynamicColumnGroupingTypeRDLSchemaBuilder(MatrixGroupTypeRowColumn column) 
        {
            if (column != null ) 
            {
                DynamicColumnsRowsTypeRDLScemaBuilder dynamicColumnsRowsSchemaBuilder = 
                    new DynamicColumnsRowsTypeRDLScemaBuilder(column);

                // The inner builder reports false only when none of its parts were created, so a
                // non-null column either yields a grouping or stops the build here.
                if (!dynamicColumnsRowsSchemaBuilder.DynamicColumnsRowsTypeCreated)
                {
                    throw new Exception("DynamicColumn is absent");
                }
                _columnGroupingType = new Rdl.ColumnGroupingType();
                // Items holds, in this order, the fixed-header flag (false), the height "11pt" and
                // the inner dynamic element.
                _columnGroupingType.Items = new object[] {_fixedHeader, _height, 
                                              dynamicColumnsRowsSchemaBuilder.DynamicColumnsRowsType };
                
                _columnGroupingTypeCreated = true;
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
        #endregion

    }
}
