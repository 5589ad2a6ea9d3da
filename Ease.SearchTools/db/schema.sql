-- The report metadata tables: one for every [DBTable] class, and Dependency. Columns follow
-- the [DBField] properties: enums and PaperKind as numbers, ID values as their text, and
-- RDLReport.FormulaColumns as the XML of its column collection.

CREATE TABLE ReportType (
  ReportTypeID INT AUTO_INCREMENT PRIMARY KEY,
  GroupID INT NOT NULL,
  Name VARCHAR(255)
);

CREATE TABLE ObjectGrouping (
  ObjectGroupingID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(255)
);

CREATE TABLE Grouping (
  GroupID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(255),
  Description VARCHAR(1000),
  IsObjectGroup BOOLEAN,
  ObjectGroupingID INT
);

CREATE TABLE ColumnDefinition (
  ColumnID INT AUTO_INCREMENT PRIMARY KEY,
  MasterTableID VARCHAR(64), MasterTableName VARCHAR(255), MasterTableAlias VARCHAR(255),
  MasterColumnID VARCHAR(64), MasterColumnName VARCHAR(255), MasterColumnAlias VARCHAR(255),
  MasterColumnLinkTable1ID VARCHAR(64), MasterColumnLinkTable1Name VARCHAR(255), MasterColumnDataType INT,
  LinkTable1ID VARCHAR(64), LinkTable1Name VARCHAR(255),
  Table1ColumnLinkMasterColumnID VARCHAR(64), Table1ColumnLinkMasterColumnName VARCHAR(255),
  Table1ColumnLinkTable2ColumnID VARCHAR(64), Table1ColumnLinkTable2ColumnName VARCHAR(255),
  LinkTable2ID VARCHAR(64), LinkTable2Name VARCHAR(255),
  Table2ColumnLinkTable1ColumnID VARCHAR(64), Table2ColumnLinkTable1ColumnName VARCHAR(255),
  Table2ColumnLinkTable3ColumnID VARCHAR(64), Table2ColumnLinkTable3ColumnName VARCHAR(255),
  LinkTable3ID VARCHAR(64), LinkTable3Name VARCHAR(255),
  Table3ColumnLinkTable2ColumnID VARCHAR(64), Table3ColumnLinkTable2ColumnName VARCHAR(255),
  Table3ColumnLinkBaseColumnID VARCHAR(64), Table3ColumnLinkBaseColumnName VARCHAR(255),
  ColumnType INT, ObjectGroupID VARCHAR(64), SearchGroupID VARCHAR(64),
  SearchCaption VARCHAR(255), Caption VARCHAR(255), ValueFormat VARCHAR(255),
  ColumnWidth DECIMAL(18,4), ColumnAlignment INT, IsThisPicker BOOLEAN, PickerType INT,
  PickerTablesName VARCHAR(255), ColumnsName VARCHAR(1000), ValueMemberColumnName VARCHAR(255),
  UserData TEXT
);

CREATE TABLE ReportColumnDefinition (
  ColumnID INT AUTO_INCREMENT PRIMARY KEY,
  TableName VARCHAR(255), ColumnName VARCHAR(1000), ColumnCode VARCHAR(255), DataType INT,
  Aggregate VARCHAR(255), ColumnOrderBy INT, ColumnVisible BOOLEAN, SUBGroupID INT, GroupID INT,
  Caption VARCHAR(255), Width DECIMAL(18,4), Alignment INT, ValueFormat VARCHAR(255),
  UsedAsSearch BOOLEAN, IsThisPicker BOOLEAN, PickerType INT, PickerTablesName VARCHAR(255),
  PickerColumnsName VARCHAR(1000), ValueMemberColumnName VARCHAR(255), UserData TEXT,
  AssemblyName VARCHAR(255), UDControlName VARCHAR(255), IsUDControl BOOLEAN
);

-- ColumnID names the report column definition that a picker dependency belongs to.
CREATE TABLE PickerDependancy (
  PickerDependancyID INT AUTO_INCREMENT PRIMARY KEY,
  ColumnID INT,
  MasterPickerID INT, MasterPickerColumn VARCHAR(255), ChildPickerColumn VARCHAR(255)
);

CREATE TABLE Relation (
  RelationID INT AUTO_INCREMENT PRIMARY KEY,
  RelationName VARCHAR(255), MasterTableName VARCHAR(255),
  MasterColumn1Name VARCHAR(255), MasterColumn2Name VARCHAR(255), MasterColumn3Name VARCHAR(255), MasterColumn4Name VARCHAR(255),
  LinkTableName VARCHAR(255),
  LinkColumn1Name VARCHAR(255), LinkColumn2Name VARCHAR(255), LinkColumn3Name VARCHAR(255), LinkColumn4Name VARCHAR(255),
  JoinSQL TEXT
);

CREATE TABLE Dependency (
  DependencyID INT AUTO_INCREMENT PRIMARY KEY,
  DPUnitId INT NOT NULL,
  TableName VARCHAR(255),
  TableType INT
);

CREATE TABLE Report (
  ReportID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(255), Title VARCHAR(255), SubTitle VARCHAR(255), Header VARCHAR(1000), Footer VARCHAR(1000),
  ReportGroupID VARCHAR(64), PrintReportDate BOOLEAN, PrintPageNo BOOLEAN, PrintSysInfo BOOLEAN,
  PaperSize INT, PaperOrientation INT, LeftMargin DOUBLE, RightMargin DOUBLE, TopMargin DOUBLE, BottomMargin DOUBLE,
  ShowBorder BOOLEAN, SerialType INT,
  TitleFntName VARCHAR(255), TitleFntSize DOUBLE, TitleFntBold BOOLEAN, TitleFntItalic BOOLEAN, TitleFntUnderline BOOLEAN,
  subTitleFntName VARCHAR(255), subTitleFntSize DOUBLE, subTitleFntBold BOOLEAN, subTitleFntItalic BOOLEAN, subTitleFntUnderline BOOLEAN,
  ColHdrFntName VARCHAR(255), ColHdrFntSize DOUBLE, ColHdrFntBold BOOLEAN, ColHdrFntItalic BOOLEAN, ColHdrFntUnderline BOOLEAN,
  ColDtlFntName VARCHAR(255), ColDtlFntSize DOUBLE, ColDtlFntBold BOOLEAN, ColDtlFntItalic BOOLEAN, ColDtlFntUnderline BOOLEAN
);

CREATE TABLE ReportColumn (
  ReportColumnID INT AUTO_INCREMENT PRIMARY KEY,
  ReportID VARCHAR(64), ColumnID VARCHAR(64), ColumnName VARCHAR(1000), Aggregate VARCHAR(255),
  ColumnCaption VARCHAR(255), DataType INT, ValueFormat VARCHAR(255), ColumnAlignment INT,
  ColumnWidth DOUBLE, MergeDuplicate BOOLEAN, ColumnPosition INT, ColumnOrderBy INT,
  ColumnGroupBy BOOLEAN, ColumnVisible BOOLEAN, ColumnJoined BOOLEAN, ColumnJoinedInfo VARCHAR(1000),
  ColumnSeparator VARCHAR(64),
  ColHdrFntName VARCHAR(255), ColHdrFntSize DOUBLE, ColHdrFntBold BOOLEAN, ColHdrFntItalic BOOLEAN, ColHdrFntUnderline BOOLEAN,
  ColDtlFntName VARCHAR(255), ColDtlFntSize DOUBLE, ColDtlFntBold BOOLEAN, ColDtlFntItalic BOOLEAN, ColDtlFntUnderline BOOLEAN
);

CREATE TABLE ReportJoinedColumn (
  JoinedColumnID INT AUTO_INCREMENT PRIMARY KEY,
  ReportID VARCHAR(64), ReportColumnID VARCHAR(64), ColumnID VARCHAR(64), ColumnName VARCHAR(1000),
  Aggregate VARCHAR(255), ColumnCaption VARCHAR(255), DataType INT, ValueFormat VARCHAR(255),
  ColumnAlignment INT, ColumnWidth DOUBLE
);

CREATE TABLE SystemSetup (
  BaseTableID INT AUTO_INCREMENT PRIMARY KEY,
  BaseTableName VARCHAR(255), BaseColumnID VARCHAR(64), BaseColumnName VARCHAR(255),
  ColumnAttributes TEXT, ColumnsName TEXT
);

CREATE TABLE RDLReport (
  RDLBaseReportID INT AUTO_INCREMENT PRIMARY KEY,
  ReportName VARCHAR(255), ReportGroupID INT, ReportType INT, Title VARCHAR(255), SubTitle VARCHAR(255),
  RptPosition INT, RPTQuery TEXT, FormulaColumns LONGTEXT
);
