/*
 * Reads and writes column definitions through ObjectMapper and DataAccessHelper, with WHERE
 * clauses that use positional @p0, @p1 parameters. Report column definitions come back with their
 * picker dependencies attached, one extra query per definition. ID helpers number report column
 * items and header group trees so that each item's ID is unique across the whole set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;
using Ease.SearchTools.RDLCObjects;

namespace Ease.SearchTools.DBObjects
{
    /// <summary>
    /// Column definitions of the master-and-link-tables model, and the picker SQL of both
    /// column models, run on the report database.
    /// </summary>
    public class ColumnDefinitionService : IColumnDefinitionService
    {
        public void Save(ColumnDefinition columnDefinition)
        {
            ObjectMapper.Save(columnDefinition);
        }

        public void Delete(ID id)
        {
            ObjectMapper.Delete(typeof(ColumnDefinition), id);
        }

        public ColumnDefinition Get(ID id)
        {
            // Matches on the ID's integer form, and the answer for a missing row comes from
            // LoadOne.
            return ObjectMapper.LoadOne<ColumnDefinition>("WHERE ColumnID = @p0", id.Integer);
        }

        public ColumnDefinitionCollection Get()
        {
            return ObjectMapper.LoadCollection<ColumnDefinitionCollection, ColumnDefinition>("ORDER BY ColumnID");
        }

        public ColumnDefinitionCollection Get(ColumnTypeEnum columnType)
        {
            return ObjectMapper.LoadCollection<ColumnDefinitionCollection, ColumnDefinition>("WHERE ColumnType = @p0 ORDER BY ColumnID", (int)columnType);
        }

        public ColumnDefinitionCollection Get(bool searchGroup, ID groupID, ColumnTypeEnum[] columnsType)
        {
            object[] values = new object[columnsType.Length + 1];
            string[] names = new string[columnsType.Length];
            // The group ID is passed in its string form, while the types are passed as ints.
            values[0] = groupID.ToString();
            for (int i = 0; i < columnsType.Length; i++)
            {
                values[i + 1] = (int)columnsType[i];
                names[i] = "@p" + (i + 1);
            }
            string condition = "WHERE " + (searchGroup ? "SearchGroupID" : "ObjectGroupID") + " = @p0";
            if (names.Length > 0)
                condition += " AND ColumnType IN (" + string.Join(", ", names) + ")";
            return ObjectMapper.LoadCollection<ColumnDefinitionCollection, ColumnDefinition>(condition + " ORDER BY ColumnID", values);
        }

        /// <summary>
        /// Runs the SQL text exactly as given and returns the whole result.
        /// </summary>
        public DataTable Get(string sql)
        {
            return DataAccessHelper.GetDataTable(sql);
        }
    }

    /// <summary>
    /// Report column definitions, each with its picker dependencies as child rows of table
    /// PickerDependancy (ColumnID names the definition).
    /// </summary>
    public class ReportColumnDefinitionService : IReportColumnDefinitionService
    {
        public void Save(ReportColumnDefinition columnDefinition)
        {
            ObjectMapper.Save(columnDefinition);
            // The definition is saved first, so the ID read for each dependency's ColumnID is
            // taken after that save.
            PickerDependancys dependancys = columnDefinition.Dependancys;
            foreach (PickerDependancy removed in dependancys.RemovedItems)
            {
                // A removed dependency with an unassigned ID was never stored, so there is no row
                // to delete.
                if (!removed.ID.IsUnassigned)
                    ObjectMapper.Delete(typeof(PickerDependancy), removed.ID);
            }
            // Every dependency still in the list is saved with ColumnID set to the definition's
            // integer ID, whether it is new or already stored.
            foreach (PickerDependancy dependancy in dependancys)
                ObjectMapper.Save(dependancy, null, "ColumnID", columnDefinition.ID.Integer);
        }

        public void Delete(ID id)
        {
            // The child rows go before the definition, so no PickerDependancy row is left pointing
            // at a deleted ColumnID.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [PickerDependancy] WHERE ColumnID = @p0", id.Integer);
            ObjectMapper.Delete(typeof(ReportColumnDefinition), id);
        }

        public ReportColumnDefinition Get(ID id)
        {
            // Loads through a collection so that WithDependancys can fill it, and returns null
            // when no row matches.
            ReportColumnDefinitionCollection items = WithDependancys(ObjectMapper.LoadCollection<ReportColumnDefinitionCollection, ReportColumnDefinition>("WHERE ColumnID = @p0", id.Integer));
            return items.Count > 0 ? items[0] : null;
        }

        public ReportColumnDefinitionCollection Get()
        {
            return WithDependancys(ObjectMapper.LoadCollection<ReportColumnDefinitionCollection, ReportColumnDefinition>("ORDER BY ColumnID"));
        }

        /// <summary>
        /// The definitions that the condition (a WHERE clause) selects.
        /// </summary>
        public ReportColumnDefinitionCollection SearchRCD(string condition)
        {
            // The condition goes into the query text as it stands, ahead of " ORDER BY ColumnID".
            // It must therefore be empty or a full WHERE clause.
            return WithDependancys(ObjectMapper.LoadCollection<ReportColumnDefinitionCollection, ReportColumnDefinition>(condition + " ORDER BY ColumnID"));
        }

        public ReportColumnDefinitionCollection GetBySubGroup(ID subGroupID)
        {
            return WithDependancys(ObjectMapper.LoadCollection<ReportColumnDefinitionCollection, ReportColumnDefinition>("WHERE SUBGroupID = @p0 ORDER BY ColumnID", subGroupID.Integer));
        }

        /// <summary>
        /// The definitions a saved report's columns use, in the order of the columns.
        /// </summary>
        public ReportColumnDefinitionCollection GetByReport(ID reportID)
        {
            ReportColumnDefinitionCollection items = new ReportColumnDefinitionCollection();
            // The report ID is passed as a string. Each column costs one definition query plus one
            // dependency query. A ColumnCode already taken keeps its first definition, and a
            // ColumnID with no definition is skipped.
            foreach (DataRow row in DataAccessHelper.GetDataTable("SELECT ColumnID FROM [ReportColumn] WHERE ReportID = @p0 ORDER BY ColumnPosition", reportID.ToString()).Rows)
            {
                ReportColumnDefinition item = Get(ID.FromString(row[0].ToString()));
                if (item != null && !items.IsExist(item.ColumnCode))
                    items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Every group of the tree, child groups too, gets an ID unique in the tree.
        /// </summary>
        public void SetIDOfAllItem(ColumHeaderGroups groups)
        {
            // Flattens the tree depth-first, each parent before its children, then numbers the
            // whole list at once so that IDs are unique across all levels.
            List<BusinessObject> all = new List<BusinessObject>();
            AddGroups(all, groups);
            SetIDs(all);
        }

        private static void AddGroups(List<BusinessObject> all, ColumHeaderGroups groups)
        {
            // A null ChildGroups ends the recursion for that branch.
            if (groups == null)
                return;
            foreach (ColumHeaderGroup group in groups)
            {
                all.Add(group);
                AddGroups(all, group.ChildGroups);
            }
        }

        public void SetIDOfAllItem(RDLReportColumnCollection columns)
        {
            SetIDs(columns);
        }

        /// <summary>
        /// Gives every item that has no ID one that no other item has: one more than the
        /// highest given so far.
        /// </summary>
        private static void SetIDs(System.Collections.IEnumerable items)
        {
            // Starts at 0, so the first new ID is at least 1.
            int highest = 0;
            // The first pass finds the highest integer ID, and the second gives IDs to unassigned
            // items only. For example, IDs 3, none, 7, none become 3, 8, 7, 9. Each item is cast
            // to BusinessObject, so any other type throws.
            foreach (BusinessObject item in items)
                highest = Math.Max(highest, item.ID.Integer);
            foreach (BusinessObject item in items)
            {
                if (item.ID.IsUnassigned)
                    item.SetID(ID.FromInteger(++highest));
            }
        }

        private static ReportColumnDefinitionCollection WithDependancys(ReportColumnDefinitionCollection items)
        {
            foreach (ReportColumnDefinition item in items)
            {
                // One query per definition, with dependencies in PickerDependancyID order.
                foreach (PickerDependancy dependancy in ObjectMapper.Load<PickerDependancy>("WHERE ColumnID = @p0 ORDER BY PickerDependancyID", item.ID.Integer))
                    item.Dependancys.Add(dependancy);
                // Set last, once the dependencies are in, so that each loaded definition ends in
                // the Saved state.
                item.SetObjectState(ObjectState.Saved);
            }
            return items;
        }
    }
}
