// Classes of the RDL 2005 schema (the one RDLC files use), holding only the elements and
// members that the report builders in RDLCObjects write. Each element is one entry of Items,
// named through ItemsElementName where the schema offers a choice.
using System.Xml.Serialization;

namespace Ease.SearchTools.Objects.RDLObjects2008
{
    /// <summary>
    /// The XML namespace of RDL 2005, the schema that RDLC files use.
    /// </summary>
    internal static class Ns
    {
        /// <summary>
        /// Every XmlType in these classes names this namespace, so all written elements land in it.
        /// Changing the string changes the namespace of every element.
        /// </summary>
        internal const string Rdl = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";
    }

    /// <summary>
    /// XmlRoot makes a serialized Report the document's root &lt;Report&gt; element in Ns.Rdl.
    /// AnonymousType keeps it from being a named schema type. IsNullable = false means a null root
    /// is not written as an xsi:nil element.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = Ns.Rdl)]
    [XmlRoot(Namespace = Ns.Rdl, IsNullable = false)]
    public class Report
    {
        /// <summary>
        /// PageHeader and PageFooter share PageHeaderFooterType, and ten elements are strings, so
        /// only the choice array tells them apart. Example: Items { "8.5in", "11in" } with choices
        /// PageWidth and PageHeight writes the page size. Reversing the two choices reverses the
        /// width and the height.
        /// </summary>
        [XmlElement("DataSources", typeof(DataSourcesType))]
        [XmlElement("PageHeader", typeof(PageHeaderFooterType))]
        [XmlElement("Body", typeof(BodyType))]
        [XmlElement("DataSets", typeof(DataSetsType))]
        [XmlElement("PageFooter", typeof(PageHeaderFooterType))]
        [XmlElement("EmbeddedImages", typeof(EmbeddedImagesType))]
        [XmlElement("Width", typeof(string))]
        [XmlElement("PageWidth", typeof(string))]
        [XmlElement("PageHeight", typeof(string))]
        [XmlElement("TopMargin", typeof(string))]
        [XmlElement("LeftMargin", typeof(string))]
        [XmlElement("RightMargin", typeof(string))]
        [XmlElement("BottomMargin", typeof(string))]
        [XmlElement("InteractiveWidth", typeof(string))]
        [XmlElement("InteractiveHeight", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        /// <summary>
        /// This array runs parallel to Items, entry for entry. It is not written itself but names
        /// each Items entry's element.
        /// </summary>
        [XmlIgnore]
        public ItemsChoiceType37[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class BodyType
    {
        /// <summary>
        /// ReportItems and Height already differ in type, but because the choice identifier is
        /// declared, every Items entry still needs a matching ItemsElementName entry.
        /// </summary>
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Height", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType30[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class PageHeaderFooterType
    {
        /// <summary>
        /// PrintOnFirstPage and PrintOnLastPage are both bool, so the choice array is what tells
        /// them apart. Height is a size string such as "0.5in".
        /// </summary>
        [XmlElement("Height", typeof(string))]
        [XmlElement("PrintOnFirstPage", typeof(bool))]
        [XmlElement("PrintOnLastPage", typeof(bool))]
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType34[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataSourcesType
    {
        /// <summary>
        /// Each DataSourceType entry becomes its own DataSource element under DataSources.
        /// </summary>
        [XmlElement("DataSource")]
        public DataSourceType[] DataSource { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataSourceType
    {
        /// <summary>
        /// ConnectionProperties is the only allowed element, so no choice array is needed.
        /// </summary>
        [XmlElement("ConnectionProperties", typeof(ConnectionPropertiesType))]
        public object[] Items { get; set; }

        /// <summary>
        /// The data source's name is written as an attribute. A query's DataSourceName string names
        /// a data source by this value.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class ConnectionPropertiesType
    {
        /// <summary>
        /// ConnectString and DataProvider are both strings, so each value needs its choice entry to
        /// land in the right element.
        /// </summary>
        [XmlElement("ConnectString", typeof(string))]
        [XmlElement("DataProvider", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataSetsType
    {
        /// <summary>
        /// Each DataSetType entry is written as its own DataSet element.
        /// </summary>
        [XmlElement("DataSet")]
        public DataSetType[] DataSet { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class DataSetType
    {
        /// <summary>
        /// Query and Fields differ in type, so the entry's type names the element.
        /// </summary>
        [XmlElement("Query", typeof(QueryType))]
        [XmlElement("Fields", typeof(FieldsType))]
        public object[] Items { get; set; }

        /// <summary>
        /// DataSetName strings on tables and matrices name a data set by this value.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class QueryType
    {
        /// <summary>
        /// Both elements are strings, so the choice array says which value is DataSourceName and
        /// which is CommandText.
        /// </summary>
        [XmlElement("DataSourceName", typeof(string))]
        [XmlElement("CommandText", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType2[] ItemsElementName { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FieldsType
    {
        [XmlElement("Field")]
        public FieldType[] Field { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class FieldType
    {
        /// <summary>
        /// XmlAnyElement also lets Items hold XmlElement entries for elements not listed here. When
        /// reading, unknown elements under Field are kept rather than dropped.
        /// </summary>
        [XmlAnyElement]
        [XmlElement("DataField", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName { get; set; }

        /// <summary>
        /// A field's name is written as an attribute. The DataField element maps it to a column of
        /// the query result.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class EmbeddedImagesType
    {
        /// <summary>
        /// Each EmbeddedImageType entry is written as its own EmbeddedImage element.
        /// </summary>
        [XmlElement("EmbeddedImage")]
        public EmbeddedImageType[] EmbeddedImage { get; set; }
    }

    [XmlType(Namespace = Ns.Rdl)]
    public class EmbeddedImageType
    {
        /// <summary>
        /// ImageData and MIMEType are both strings, so the choice array keeps them apart. ImageData
        /// carries the image bytes as base64 text, as RDL expects.
        /// </summary>
        [XmlElement("ImageData", typeof(string))]
        [XmlElement("MIMEType", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items { get; set; }

        [XmlIgnore]
        public ItemsChoiceType35[] ItemsElementName { get; set; }

        /// <summary>
        /// Report items refer to the embedded image by this name.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }
    }
}
