/*
 * Collects the parts of one dynamic matrix group into an Rdl.DynamicColumnsRowsType: grouping,
 * header report item, sort order, subtotal and visibility. Both the dynamic column grouping
 * builder and the dynamic row builder wrap the result. The constructor calls
 * CreateDynamicColumnsRows, which asks a separate builder for each part and keeps only the parts
 * that builder reports as created. CreateSortingType must run before _sorts is read, since it is
 * what fills that field. If no part is created, DynamicColumnsRowsTypeCreated stays false and
 * DynamicColumnsRowsType stays null.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Collections.Generic;
using Ease.Core.Framework;
using Ease.SearchTools;

namespace Ease.SearchTools.RDLCObjects {
    internal class DynamicColumnsRowsTypeRDLScemaBuilder {

        private bool _dynamicColumnsRowsTypeCreated = false;
        private Rdl.DynamicColumnsRowsType _dynamicColumnsRowType = null;
        /// <summary>
        /// Filled by CreateSortingType and stays null when the column has no sortings.
        /// </summary>
        private Rdl.SortingType _sorts = null;

        #region constructors
        internal DynamicColumnsRowsTypeRDLScemaBuilder(MatrixGroupTypeRowColumn column) 
        {
            if(column != null ) 
            {
                CreateDynamicColumnsRows(column);
            }
        }

        #endregion

        #region private functions
        private void CreateDynamicColumnsRows(MatrixGroupTypeRowColumn column) 
        {
            List<object> items = new List<object>();
            // create grouping
            GroupingTypeRDLSchemaBuilder groupingSchemaBuilder = new GroupingTypeRDLSchemaBuilder(column);
            // The grouping is optional. When its builder creates nothing, the element is built
            // without it and the header item becomes the first entry.
            if(groupingSchemaBuilder.GroupingTypeCreated) 
            {
                items.Add(groupingSchemaBuilder.GroupingType);    
            }

            // create reportItem
            TextBoxTypeRDLSchemaBuilder headerTextbox = 
                new TextBoxTypeRDLSchemaBuilder(column.FormatExpression, 
                                                new StyleTypeRDLSchemaBuilder(column.HeaderStyle).StyleType);

            // The header text comes from FormatExpression, styled with HeaderStyle. A textbox that
            // is not created is skipped quietly, but a textbox that cannot become a report item
            // aborts the whole build.
            if(headerTextbox.TextBoxCreated) 
            {
                ReportItemRDLSchemaBuilder reportItem = new ReportItemRDLSchemaBuilder(headerTextbox.TextBox);
                if(reportItem.ReportItemCreated) 
                {
                    items.Add(reportItem.ReportItem);
                }    
                else 
                {
                    throw new Exception("Error in Creating ReportItems.");
                }
            }

            // create Sortings
            CreateSortingType(column.Sortings);
            // A null _sorts means the column had no sortings, so no empty sorting element is
            // added.
            if(_sorts != null) 
            {
                items.Add(_sorts);
            }

            // create Subtotal
            if(!column.SubTotalText.Equals(String.Empty))
            {
                // Whether a subtotal is requested depends on SubTotalText being non-empty, but the
                // subtotal itself is built from the SubTotal property.
                SubTotalTypeRDLSchemaBuilder subTotalSchemaBuilder = 
                    new SubTotalTypeRDLSchemaBuilder(column.SubTotal);

                if(subTotalSchemaBuilder.SubtotalTypeCreated) 
                {
                    items.Add(subTotalSchemaBuilder.SubtotalType);
                }
            }

            // create Visibility
            VisibilityRDLSchemaBuilder visibilitySchemaBuilder = 
                new VisibilityRDLSchemaBuilder(string.Empty, string.Empty);
            
            // Visibility is requested with two empty strings and is added only if that builder
            // reports it as created.
            if(visibilitySchemaBuilder.VisibilityCreated) 
            {
                items.Add(visibilitySchemaBuilder.Visibility);
            }

            // create dynamic column
            if(items != null && items.Count > 0 ) 
            {
                // Items keeps the order in which the parts were added, with each part present only
                // if it was created. For example, a column with a grouping and a header, but no
                // sortings, subtotal or visibility, gives the two-entry array [grouping, header].
                _dynamicColumnsRowType = new Rdl.DynamicColumnsRowsType();
                _dynamicColumnsRowType.Items = new object[items.Count];

                for(int counter = 0; counter < items.Count; counter++) 
                {
                    _dynamicColumnsRowType.Items[counter] = items[counter];
                }

                _dynamicColumnsRowsTypeCreated = true;
            }
        }

        private void CreateSortingType(Sortings sortByColumns) 
        {
            if(sortByColumns != null && sortByColumns.Count > 0 ) 
            {
                _sorts = new Rdl.SortingType();
                // SortBy is sized for every sorting up front. A sorting whose builder reports no
                // direction leaves a null slot at its own index instead of shifting later entries,
                // so with three sortings where the second fails, SortBy is [s0, null, s2].
                _sorts.SortBy = new Rdl.SortByType[sortByColumns.Count];

                for(int counter = 0; counter < sortByColumns.Count; counter++) 
                {
                    SortByTypeRDLSchemaBuilder sortSchemaBuilder = new SortByTypeRDLSchemaBuilder(sortByColumns[counter]);

                    if(sortSchemaBuilder.SortByTypeDirectionCreated) 
                    {
                        _sorts.SortBy[counter] = sortSchemaBuilder.SortType;
                    }
                }
            }
        }
        #endregion

        #region public properties
        public bool DynamicColumnsRowsTypeCreated 
        {
            get 
            {
                return _dynamicColumnsRowsTypeCreated;
            }
        }

        public Rdl.DynamicColumnsRowsType DynamicColumnsRowsType 
        {
            get 
            {
                return _dynamicColumnsRowType;
            }
        }
        #endregion
    }
}
