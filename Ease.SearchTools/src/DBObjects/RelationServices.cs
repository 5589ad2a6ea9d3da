using System;
using System.Data;
using Ease.Core.DataAccess;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.DBObjects
{
    /// <summary>
    /// Join pairs between tables, each with the join SQL it was saved with.
    /// </summary>
    public class RelationService : IRelationService
    {
        public void Save(Relation relation)
        {
            ObjectMapper.Save(relation);
        }

        public void Delete(ID id)
        {
            ObjectMapper.Delete(typeof(Relation), id);
        }

        public Relation Get(ID id)
        {
            return ObjectMapper.LoadOne<Relation>("WHERE RelationID = @p0", id.Integer);
        }

        public RelationCollection Get()
        {
            return ObjectMapper.LoadCollection<RelationCollection, Relation>("ORDER BY RelationID");
        }
    }

    /// <summary>
    /// Table dependencies, in table Dependency (DependencyID, DPUnitId, TableName, TableType).
    /// The rows of one setup unit share a DPUnitId: the master tables that bring the unit's
    /// child tables into a search.
    /// </summary>
    public class DependencyService : IDependencyService
    {
        public void Save(Dependency dependency)
        {
            if (dependency.ObjectState == ObjectState.New)
            {
                object key = DataAccessHelper.ExecuteScalar("INSERT INTO [Dependency] (DPUnitId, TableName, TableType) VALUES (@p0, @p1, @p2); SELECT LAST_INSERT_ID()", dependency.DPUnitId, dependency.TableName, (int)dependency.TableType);
                dependency.SetID(ID.FromString(key.ToString()));
            }
            else
                DataAccessHelper.ExecuteNonQuery("UPDATE [Dependency] SET DPUnitId = @p0, TableName = @p1, TableType = @p2 WHERE DependencyID = @p3", dependency.DPUnitId, dependency.TableName, (int)dependency.TableType, dependency.ID.Integer);
            dependency.SetObjectState(ObjectState.Saved);
        }

        public void Save(DependencyCollection dependencies)
        {
            foreach (Dependency dependency in dependencies)
                Save(dependency);
        }

        public void Delete(ID id)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [Dependency] WHERE DependencyID = @p0", id.Integer);
        }

        public void DeleteDep(int dpUnitId)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM [Dependency] WHERE DPUnitId = @p0", dpUnitId);
        }

        /// <summary>
        /// The number of setup units.
        /// </summary>
        public int NumberOfSetup()
        {
            return Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(DISTINCT DPUnitId) FROM [Dependency]"));
        }

        /// <summary>
        /// The first row, or null when there is none.
        /// </summary>
        public Dependency Get()
        {
            DependencyCollection items = GetColl();
            return items.Count > 0 ? items[0] : null;
        }

        /// <summary>
        /// Every row, the rows of one unit side by side.
        /// </summary>
        public DependencyCollection GetColl()
        {
            DependencyCollection items = new DependencyCollection();
            foreach (DataRow row in DataAccessHelper.GetDataTable("SELECT * FROM [Dependency] ORDER BY DPUnitId, DependencyID").Rows)
            {
                Dependency dependency = new Dependency();
                dependency.DPUnitId = Convert.ToInt32(row["DPUnitId"]);
                dependency.TableName = row["TableName"].ToString();
                dependency.TableType = (DepTableType)Convert.ToInt32(row["TableType"]);
                dependency.SetID(ID.FromString(row["DependencyID"].ToString()));
                dependency.SetObjectState(ObjectState.Saved);
                items.Add(dependency);
            }
            return items;
        }
    }

    /// <summary>
    /// Runs the SQL a search built, on the report database.
    /// </summary>
    public class SearchService : ISearchService
    {
        public DataTable Get(string sql)
        {
            return DataAccessHelper.GetDataTable(sql);
        }
    }
}
