/*
 * Turns a raw DataTable into an output DataTable shaped by a list of report columns. The
 * constructor and the RawDataTable setter store their inputs and set the changed flag. Reading
 * RDLCDataTable while the flag is set runs PrepareMeForRDLC, which checks referenced column names
 * against the raw table, then builds the output schema, then copies the rows. Mono columns keep
 * the raw column's name and type and complex columns become double columns. Joined columns are
 * validated but add nothing to the output.
 */
using System;
using System.Data;
using Ease.SearchTools.RDLCObjects;

namespace Ease.SearchTools.Objects
{
    public class RDLCDataSet
    {
        string _name;
        DataTable _dataTable = null;
        DataTable _outputDataTable = null;
        RDLReportColumnCollection _columns = null;
        /// <summary>
        /// Set by the constructor and by every RawDataTable assignment; RDLCDataTable rebuilds the
        /// output while it is true.
        /// </summary>
        bool _isChanged = false;
        
        public RDLCDataSet(string name, DataTable dataTable, RDLReportColumnCollection columns)
        {
            _dataTable = dataTable;
            _columns = columns;
            _isChanged = true;
            _name = name;
        }

        /// <summary>
        /// While _isChanged is false the previously built table is returned as is; otherwise a new
        /// table is built and stored in _outputDataTable.
        /// </summary>
        public DataTable RDLCDataTable
        {
            get
            {
                if (!_isChanged)
                {
                    return _outputDataTable;
                }
                else
                {
                    _outputDataTable = PrepareMeForRDLC();
                    return _outputDataTable;
                }
            }
        }

        public DataTable RawDataTable
        {
            get { return _dataTable; }
            set
            {
                // Replacing the raw table sets the flag so the next RDLCDataTable read rebuilds
                // from the new data; the columns list has no setter and stays as given to the
                // constructor.
                _dataTable = value;
                _isChanged = true;
            }
        }

        private DataTable PrepareMeForRDLC()
        {
            DataTable oPreparedTable = new DataTable(_name);

            try
            {
                // Validation runs before any schema or row is built, so a missing name aborts the
                // whole preparation and no partial table is returned.
                if (_dataTable == null)
                {
                    throw new Exception("Empty DataTable");
                }

                if (_columns == null)
                {
                    throw new Exception("Empty Columns");
                }

                foreach (RDLReportColumn item in _columns)
                {
                    // The type tests run in order and the first match decides the branch; a joined
                    // column is checked through the names of each of its MonoColumns.
                    if (item is JoinedRDLReportColumn)
                    {
                        JoinedRDLReportColumn jItem = (JoinedRDLReportColumn)item;
                        foreach (MonoRDLReportColumn monoColumn in jItem.MonoColumns)
                        {
                            if (!ValidateMonoColumn(monoColumn.ColumnName))
                            {
                                throw new Exception(monoColumn.ColumnName + "is not available in supplied raw datatable");
                            }
                        }
                    }
                    else if (item is ComplexRDLReportColumn)
                    {
                        ComplexRDLReportColumn complexItem = (ComplexRDLReportColumn)item;
                        if (complexItem.Tokens != null)
                        {
                            foreach (string expressionToken in complexItem.Tokens)
                            {
                                // Only tokens starting with "Column" are checked against the raw
                                // table; other tokens, and a null Tokens list, pass unchecked.
                                if (expressionToken.StartsWith("Column"))
                                {
                                    if (!ValidateMonoColumn(expressionToken))
                                    {
                                        throw new Exception(expressionToken + " is not available in supplied raw datatable");
                                    }
                                }
                            }
                        }
                    }
                    else if (item is MonoRDLReportColumn)
                    {
                        RDLReportColumn iitem = item;
                        if (!ValidateMonoColumn(iitem.ColumnName))
                        {
                            throw new Exception(iitem.ColumnName + "is not available in supplied raw datatable");
                        }
                    }
                }

                // Output columns follow the order of _columns. Example: mono Column1 and Column2,
                // then complex Column3 with expression Column1*Column2, give Column1 and Column2
                // with their raw types plus a double Column3 computed per row. A token that passed
                // validation against the raw table still needs its own mono report column to
                // appear here.
                for (int i = 0; i < _columns.Count; i++)
                {
                    if (_columns[i] is ComplexRDLReportColumn)
                    {
                        ComplexRDLReportColumn complexItem = (ComplexRDLReportColumn)_columns[i];
                        // Complex columns become computed double columns from the token
                        // expression, which ADO.NET evaluates over the columns of this output
                        // table; one captioned "Serial No" is a plain column filled below.
                        DataColumn oComputedColumn = complexItem.ColumnCaption == "Serial No" ? new DataColumn(_columns[i].ColumnName, typeof(double)) : new DataColumn(_columns[i].ColumnName, typeof(double), complexItem.TokenExpression);
                        oPreparedTable.Columns.Add(oComputedColumn);
                    }
                    else if (_columns[i] is MonoRDLReportColumn)
                    {
                        DataColumn oNativeColumn = _dataTable.Columns[_columns[i].ColumnName];
                        // Only the name and DataType are copied from the raw column; its other
                        // settings are not carried over.
                        oPreparedTable.Columns.Add(new DataColumn(oNativeColumn.ColumnName, oNativeColumn.DataType));
                    }
                }

                // Values are copied by name for each report column; a joined column has no output
                // column and is passed over.
                foreach (DataRow oRawRow in _dataTable.Rows)
                {
                    // A new row is appended first and then filled in place through Rows[Count -
                    // 1]; computed columns are left for ADO.NET to evaluate.
                    oPreparedTable.Rows.Add(oPreparedTable.NewRow());
                    for (int j = 0; j < _columns.Count; j++)
                    {
                        RDLReportColumn searchColumn = _columns[j];
                        // A complex column captioned "Serial No" has no expression, so its value
                        // is copied from the raw row by ColumnName, which must therefore exist in
                        // the raw table.
                        if (searchColumn.ColumnCaption == "Serial No")
                        {
                            if (searchColumn is ComplexRDLReportColumn)
                            {
                                oPreparedTable.Rows[oPreparedTable.Rows.Count - 1][searchColumn.ColumnName] = oRawRow[searchColumn.ColumnName];
                            }
                        }
                        if (searchColumn is MonoRDLReportColumn)
                        {
                            oPreparedTable.Rows[oPreparedTable.Rows.Count - 1][searchColumn.ColumnName] = oRawRow[searchColumn.ColumnName];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including the validation errors above, comes out as a plain
                // Exception with the same message and the original as InnerException.
                throw new Exception(e.Message, e);
            }

            return oPreparedTable;
        }

        /// <summary>
        /// Called only after _dataTable is known to be non-null; returns whether the raw table has
        /// a column of that name.
        /// </summary>
        private bool ValidateMonoColumn(string monoColumnName)
        {
            if (!_dataTable.Columns.Contains(monoColumnName))
                return false;
            return true;
        }
    }
}
