/*
 * Thin services over ObjectMapper and DataAccessHelper for report groups, column groupings, object
 * groupings and the one system setup row. Each Get(ID) filters on the ID's Integer, so an
 * unassigned or text ID queries for 0. Lists are ordered by GroupID or ObjectGroupingID. Only
 * SystemSetupService runs raw SQL, emptying its table before a new row is saved.
 */
using System;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.DBObjects
{
    /// <summary>
    /// Report groups, kept in table ReportType. A report names its group by GroupID, which is
    /// also the object's ID, so this service finds rows by GroupID rather than by their key.
    /// </summary>
    public class ReportTypeService : IReportTypeService
    {
        public void Save(ReportType reportType)
        {
            // Save and Delete both pass GroupID, so they act on the same row that Get finds.
            ObjectMapper.Save(reportType, "GroupID");
        }

        public void Delete(ID id)
        {
            ObjectMapper.Delete(typeof(ReportType), id, "GroupID");
        }

        public ReportType Get(ID groupID)
        {
            // ID.FromString("12") looks for GroupID 12, while an unassigned ID gives Integer 0 and
            // so looks for GroupID 0.
            return ObjectMapper.LoadOne<ReportType>("WHERE GroupID = @p0", groupID.Integer);
        }

        public ReportTypeCollection Get()
        {
            return ObjectMapper.LoadCollection<ReportTypeCollection, ReportType>("ORDER BY GroupID");
        }
    }

    /// <summary>
    /// Column groups: object groups and search groups, each under an object grouping.
    /// </summary>
    public class GroupService : IGroupService
    {
        public void Save(Grouping grouping)
        {
            ObjectMapper.Save(grouping);
        }

        public void Delete(ID id)
        {
            ObjectMapper.Delete(typeof(Grouping), id);
        }

        public Grouping Get(ID id)
        {
            return ObjectMapper.LoadOne<Grouping>("WHERE GroupID = @p0", id.Integer);
        }

        public GroupingCollection Get()
        {
            return ObjectMapper.LoadCollection<GroupingCollection, Grouping>("ORDER BY GroupID");
        }

        public GroupingCollection Get(bool isObjectGroup)
        {
            // True selects the rows flagged as object groups and false the rest, each ordered by
            // GroupID.
            return ObjectMapper.LoadCollection<GroupingCollection, Grouping>("WHERE IsObjectGroup = @p0 ORDER BY GroupID", isObjectGroup);
        }

        public GroupingCollection GetByParent(ID parentID, bool isObjectGroup)
        {
            // Both filters must match; an unassigned parent gives Integer 0 and so selects rows
            // whose ObjectGroupingID is 0.
            return ObjectMapper.LoadCollection<GroupingCollection, Grouping>("WHERE ObjectGroupingID = @p0 AND IsObjectGroup = @p1 ORDER BY GroupID", parentID.Integer, isObjectGroup);
        }
    }

    public class ObjectGroupingService : IObjectGroupingService
    {
        public void Save(ObjectGrouping objectGrouping)
        {
            ObjectMapper.Save(objectGrouping);
        }

        public void Delete(ID id)
        {
            ObjectMapper.Delete(typeof(ObjectGrouping), id);
        }

        public ObjectGrouping Get(ID id)
        {
            return ObjectMapper.LoadOne<ObjectGrouping>("WHERE ObjectGroupingID = @p0", id.Integer);
        }

        public ObjectGroupingCollection Get()
        {
            return ObjectMapper.LoadCollection<ObjectGroupingCollection, ObjectGrouping>("ORDER BY ObjectGroupingID");
        }
    }

    /// <summary>
    /// The one system setup row.
    /// </summary>
    public class SystemSetupService : ISystemSetupService
    {
        public void Save(SystemSetup systemSetup)
        {
            // A new setup object first empties the table, so after its insert only one row
            // remains; a Saved or Modified object skips the delete.
            if (systemSetup.ObjectState == ObjectState.New)
                DataAccessHelper.ExecuteNonQuery("DELETE FROM [SystemSetup]");
            ObjectMapper.Save(systemSetup);
        }

        public SystemSetup Get()
        {
            // An empty condition puts no filter on the table; the delete in Save is what keeps it
            // to one row.
            return ObjectMapper.LoadOne<SystemSetup>("");
        }
    }
}
