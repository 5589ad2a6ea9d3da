using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Xml;
using System.Data;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// Manages the creation of the report data sources and data sets
    /// </summary>
    class DataSourceShcemaBuilder
    {
        
        #region Instance data
        private DataTable[] _dataSetColumns;
        
        #endregion

        #region Constructors
        /// <summary>
        /// A null table throws, so a builder instance never holds a null array.
        /// </summary>
        internal DataSourceShcemaBuilder(DataTable dataTable)
        {
            if (dataTable != null)
            {
                _dataSetColumns = new DataTable[] { dataTable };
            }
            else
            {
                throw new Exception("Error!!!! Invalid Report Columns.");
            }
        }

        /// <summary>
        /// Only the array itself is checked here. A null element passes this check and fails later
        /// when CreateDataSets reads its TableName.
        /// </summary>
        internal DataSourceShcemaBuilder(DataTable[] dataTables)
        {
            if (dataTables != null)
            {
                _dataSetColumns = dataTables;
            }
            else
            {
                throw new Exception("Error!!!! Invalid Report Columns.");
            }
        }
        #endregion

        /// <summary>
        /// Create the DataSources object to hold the RDL information
        /// </summary>
        /// <returns>The object containing the information about the data sources</returns>
        internal Rdl.DataSourcesType CreateDataSources()
        {
            Rdl.DataSourcesType dataSources = new Rdl.DataSourcesType();
            // Exactly one data source is created, whatever tables were passed in. Every query
            // refers to it by the name "DummyDataSource".
            dataSources.DataSource = new Rdl.DataSourceType[] { this.CreateDataSource() };

            return dataSources;
        }

        /// <summary>
        /// Create a data source
        /// </summary>
        /// <returns>The data source containing the required info</returns>
        private Rdl.DataSourceType CreateDataSource()
        {
            Rdl.DataSourceType dataSource = new Rdl.DataSourceType();
            // This name must match the DataSourceName written in CreateQuery.
            dataSource.Name = "DummyDataSource";
            dataSource.Items = new object[] { this.CreateConnectionProperties() };
            return dataSource;
        }

        /// <summary>
        /// Create the connection properties for the data source
        /// </summary>
        /// <returns>The object containing the element's information</returns>
        private Rdl.ConnectionPropertiesType CreateConnectionProperties()
        {
            Rdl.ConnectionPropertiesType connectionProperties = new Rdl.ConnectionPropertiesType();
            connectionProperties.Items = new object[]{    
				"", // We don't need to set up a connection string for this
				"SQL"
			};
            connectionProperties.ItemsElementName = new Rdl.ItemsChoiceType[]{
				Rdl.ItemsChoiceType.ConnectString,
				Rdl.ItemsChoiceType.DataProvider
			};
            return connectionProperties;
        }
        /// <summary>
        /// Create the DataSets object
        /// </summary>
        /// <returns>The object containing the datasets section of RDL</returns>
        internal Rdl.DataSetsType CreateDataSets()
        {
            Rdl.DataSetsType dataSets = new Rdl.DataSetsType();
            // Creates one data set per table, named after the table. This is why TableName values
            // must be distinct and must match the DataSetName used by the report items.
            dataSets.DataSet = new Rdl.DataSetType[_dataSetColumns.Length];

            for (int i = 0; i < _dataSetColumns.Length; i++)
            {
                dataSets.DataSet[i] = this.CreateDataSet(_dataSetColumns[i]);
            }

            return dataSets;
        }

        /// <summary>
        /// Create a Dataset with the columns contained in the data table
        /// </summary>
        /// <returns>A Rdl DataSet object</returns>
        private Rdl.DataSetType CreateDataSet(DataTable table)
        {
            Rdl.DataSetType dataSet = new Rdl.DataSetType();
            dataSet.Name = table.TableName;
            dataSet.Items = new object[]{
				this.CreateQuery(),
				this.CreateFields(table)
			};
            return dataSet;
        }
        /// <summary>
        /// Create a query using the ItemsChoiceType enumeration to match the schema
        /// </summary>
        /// <returns>The object containing the elements necessary to populate the query information</returns>
        private Rdl.QueryType CreateQuery()
        {
            Rdl.QueryType queryType = new Rdl.QueryType();
            queryType.Items = new object[]{
				"DummyDataSource",// This should be the datasource name
				""// The data comes from a data table, so no command text is needed
			};
            // Must match the Items order above: the data source name first, then the command text.
            queryType.ItemsElementName = new Rdl.ItemsChoiceType2[]{ // note the different element names
				Rdl.ItemsChoiceType2.DataSourceName,// Note the differet choice type variables
				Rdl.ItemsChoiceType2.CommandText
			};
            return queryType;
        }
        /// <summary>
        /// Create the fields list for the query
        /// </summary>
        /// <param name="table">the table whose columns are used in the report</param>
        /// <returns>The Fields element, populated</returns>
        private Rdl.FieldsType CreateFields(DataTable table)
        {
            Rdl.FieldsType fields = new Rdl.FieldsType();
            // An empty table yields an empty Fields array; the fields follow the column order.
            fields.Field = new Rdl.FieldType[table.Columns.Count];
            for (int i = 0; i < table.Columns.Count; i++)
            {
                fields.Field[i] = this.CreateField(table.Columns[i]);
            }
            return fields;
        }
        /// <summary>
        /// Create a field containing details of the data column
        /// </summary>
        /// <param name="dataColumn">The information about the data which populate the field</param>
        private Rdl.FieldType CreateField(DataColumn dataColumn)
        {
            XmlDocument doc = new XmlDocument();
            // The element sits in the "rd" prefix and holds the .NET type name of the column, for
            // example System.String.
            XmlElement datefield = doc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
            datefield.InnerText = dataColumn.DataType.ToString();

            Rdl.FieldType field = new Rdl.FieldType();
            field.Name = dataColumn.ColumnName;
            field.Items = new object[]{
				datefield,
				dataColumn.ColumnName
			};
            // The first entry, Item, is paired with the TypeName element. The second entry maps
            // the field to the column of the same name.
            field.ItemsElementName = new Rdl.ItemsChoiceType1[]{
				Rdl.ItemsChoiceType1.Item,
				Rdl.ItemsChoiceType1.DataField
			};
            return field;
        }
    }
}
