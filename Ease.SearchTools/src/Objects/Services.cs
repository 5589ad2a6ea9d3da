/*
 * Declares the service contracts through which each kind of business object is saved, deleted and
 * read back, plus raw queries that return a DataTable or DataSet. Most members key objects by an
 * ID from Ease.Core.Framework, while SaveRDLReport, DeleteRDLReport and DeleteDep take plain int
 * keys. Lists come back as typed collection classes, except GetRDLReports, which returns a List of
 * RDLBaseReport from RDLCObjects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ease.Core.Framework;
using Ease.SearchTools.RDLCObjects;

namespace Ease.SearchTools.Objects
{
    // The services every business object saves, loads, lists and deletes itself through. The
    // implementations are found by LocalFactory.Facory from the reportServiceHandler setting.

    public interface IReportTypeService
    {
        void Save(ReportType reportType);
        void Delete(ID id);
        /// <summary>
        /// This overload returns one ReportType for the given ID, while the parameterless Get
        /// returns them all.
        /// </summary>
        ReportType Get(ID groupID);
        ReportTypeCollection Get();
    }

    public interface ISearchService
    {
        DataTable Get(string sql);
    }

    public interface IReportService
    {
        void Save(Report report);
        void Delete(ID id);
        Report Get(ID id);
        ReportCollection Get();
        ReportCollection GetByGroup(ID reportGroupID);
        /// <summary>
        /// The call receives both IDs, each with a position, so both sides of the exchange arrive
        /// in one call.
        /// </summary>
        void SwapPosition(ID rc1ID, int rc1Position, ID rc2ID, int rc2Position);
        /// <summary>
        /// This member keys the report by a plain int, not by ID.
        /// </summary>
        void SaveRDLReport(RDLBaseReport report, int reportID);
        List<RDLBaseReport> GetRDLReports();
        List<RDLBaseReport> GetRDLReports(ID groupID);
        /// <summary>
        /// The search string selects which report headers come back as an RDLReportCollection.
        /// </summary>
        RDLReportCollection GetRDlReportHeader(string search);
        RDLBaseReport GetRDlReport(ID id);
        void DeleteRDLReport(int rdlID);
        /// <summary>
        /// The call takes the two reports whose order changes, passed as up and down.
        /// </summary>
        void UpdatePos(RDLBaseReport up, RDLBaseReport down);
        ReportColumnDefinitionCollection SearchRCDs(string condition);
    }

    public interface IColumnDefinitionService
    {
        void Save(ColumnDefinition columnDefinition);
        void Delete(ID id);
        ColumnDefinition Get(ID id);
        ColumnDefinitionCollection Get();
        ColumnDefinitionCollection Get(ColumnTypeEnum columnType);
        /// <summary>
        /// This overload combines the searchGroup flag, a group ID and a set of column types in one
        /// query.
        /// </summary>
        ColumnDefinitionCollection Get(bool searchGroup, ID groupID, ColumnTypeEnum[] columnsType);
        DataTable Get(string sql);
    }

    public interface IReportColumnDefinitionService
    {
        void Save(ReportColumnDefinition columnDefinition);
        void Delete(ID id);
        ReportColumnDefinition Get(ID id);
        ReportColumnDefinitionCollection Get();
        ReportColumnDefinitionCollection SearchRCD(string condition);
        ReportColumnDefinitionCollection GetBySubGroup(ID subGroupID);
        ReportColumnDefinitionCollection GetByReport(ID reportID);
        /// <summary>
        /// The two overloads take the two collection shapes, ColumHeaderGroups and
        /// RDLReportColumnCollection.
        /// </summary>
        void SetIDOfAllItem(ColumHeaderGroups groups);
        void SetIDOfAllItem(RDLReportColumnCollection columns);
    }

    public interface IRelationService
    {
        void Save(Relation relation);
        void Delete(ID id);
        Relation Get(ID id);
        RelationCollection Get();
    }

    public interface IDependencyService
    {
        void Save(Dependency dependency);
        /// <summary>
        /// This overload saves a whole DependencyCollection in one call, rather than one Dependency
        /// at a time.
        /// </summary>
        void Save(DependencyCollection dependencies);
        void Delete(ID id);
        void DeleteDep(int dpUnitId);
        /// <summary>
        /// This member returns a count as an int rather than an object.
        /// </summary>
        int NumberOfSetup();
        Dependency Get();
        DependencyCollection GetColl();
    }

    public interface IGroupService
    {
        void Save(Grouping grouping);
        void Delete(ID id);
        Grouping Get(ID id);
        GroupingCollection Get();
        /// <summary>
        /// The isObjectGroup flag selects which kind of grouping is returned. GetByParent also
        /// narrows the result by a parent ID.
        /// </summary>
        GroupingCollection Get(bool isObjectGroup);
        GroupingCollection GetByParent(ID parentID, bool isObjectGroup);
    }

    public interface IObjectGroupingService
    {
        void Save(ObjectGrouping objectGrouping);
        void Delete(ID id);
        ObjectGrouping Get(ID id);
        ObjectGroupingCollection Get();
    }

    public interface ISystemSetupService
    {
        void Save(SystemSetup systemSetup);
        SystemSetup Get();
    }

    public interface IDBInfoService
    {
        TableCollection Get();
        /// <summary>
        /// PrepareDBInfo returns a DataSet, while Get returns the TableCollection type.
        /// </summary>
        DataSet PrepareDBInfo();
    }
}
