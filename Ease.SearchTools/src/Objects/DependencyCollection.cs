/*
 * Holds Dependency objects in an indexed collection and turns the full dependency setup into
 * per-unit groups. GetColl loads every Dependency once through the service and caches the result.
 * GetGroupItem splits that list into one collection per run of equal DPUnitId, with the number of
 * slots set by Dependency.NumberOfSetup. GetDependentTables walks those groups and collects the
 * child tables of each group whose master tables all appear in the caller's list. Lookups by ID,
 * by item and by position are casts over the base collection.
 */
using System;
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
    /// <summary>
    /// Summary description for DependencyCollection.
    /// </summary>
    #region "class DependencyCollection"
    [Serializable()]
    public class DependencyCollection : IndexedBusinessObjects
    {
        /// <summary>
        /// Holds the result of GetColl under the fixed key "Get", shared by all callers.
        /// </summary>
        static Cache _cache = new Cache(typeof(DependencyCollection));

        #region CONSTRUCTORS
        public DependencyCollection()
        {
            base.InnerList.Clear();
        }
        #endregion CONSTRUCTORS


        #region METHODS
        public void Add(Dependency item)
        {
            base.AddItem(item);
        }


        public Dependency this[Core.Framework.ID id]
        {
            get { return (Dependency)base.GetItem(id); }
        }


        public Dependency this[Dependency item]
        {
            get { return (Dependency)base.GetItem(item); }
        }


        public Dependency this[int index]
        {
            get { return (Dependency)base.InnerList[index]; }
        }


        public int GetItemIndex(Core.Framework.ID id)
        {
            return GetIndex(id);
        }


        public int GetItemIndex(Dependency item)
        {
            return GetIndex(item.ID);
        }


        public void Remove(Dependency item)
        {
            base.RemoveItem(item);
        }
        #endregion METHODS

        /// <summary>
        /// Get all dependent tables in the given tables
        /// </summary>
        /// <param name="tables">all tables will be processed</param>
        /// <returns>All dependent tables</returns>
        public static String[] GetDependentTables(String[] tables)
        {
            // Scratch buffer of 1000 slots. iDep counts how many child names have been filled in,
            // and only that many are copied into the result.
            String[] arr = new String[1000];
            String[] arrResult = null;
            DependencyCollection[] deps = GetGroupItem();
            if (deps == null)
            {
                // Returns null rather than an empty array when no dependency setup exists.
                return null;
            }

            #region Check if Master table
            Int32 iDep = 0;
            bool bIsMaster = false;
            bool bFlag = false;

            for (int i = 0; i < deps.Length; i++)
            {
                // A group qualifies until one of its master entries is missing from tables, so a
                // group with no master entries always qualifies.
                bFlag = true;
                foreach (Dependency dep in deps[i])
                {
                    bIsMaster = false;
                    if (dep.TableType == DepTableType.master)
                    {
                        foreach (String tab in tables)
                        {
                            if (tab == dep.TableName)
                            {
                                bIsMaster = true;
                                break;
                            }
                        }
                        if (!bIsMaster)
                        {
                            bFlag = false;
                            break;
                        }
                    }
                }
                if (bFlag)
                {
                    // Example: with tables {"A","B"}, a group with master A and child C qualifies
                    // and adds C. A group with masters A and D is rejected because D is absent, so
                    // the result is {"C"}. A child that appears in several qualifying groups is
                    // added once per group.
                    foreach (Dependency dep in deps[i])
                    {
                        if (dep.TableType == DepTableType.child)
                        {
                            arr[iDep] = dep.TableName;
                            iDep++;
                        }
                    }
                }
            }
            #endregion

            // copy the array entries from arr to arrResult
            arrResult = new String[iDep];
            for (int index = 0; index < iDep; index++)
            {
                arrResult[index] = arr[index];
            }
            return arrResult;
        }


        public static DependencyCollection[] GetGroupItem()
        {
            // NumberOfSetup decides how many group slots exist; zero or less means no grouping at
            // all and a null return.
            int iRows = Dependency.NumberOfSetup();

            if (iRows <= 0)
                return null;

            DependencyCollection[] collectionGoup = new DependencyCollection[iRows];

            DependencyCollection depSctn = DependencyCollection.GetColl();

            // Dimension each collection
            int index = -1;
            if (depSctn.Count > 0)
                index = depSctn[0].DPUnitId;

            int iNum = 0;


            // Rows are grouped by consecutive runs of DPUnitId, so the grouping relies on the
            // order in which the service returns them. Example: units 5,5,7 give slot 0 with two
            // items and slot 1 with one, while units 5,7,5 would give three slots.
            foreach (Dependency dep in depSctn)
            {
                if (dep.DPUnitId != index)
                {
                    // Next Index
                    iNum = iNum + 1;
                    // Save the new index
                    index = dep.DPUnitId;
                }

                if (collectionGoup[iNum] == null)
                    collectionGoup[iNum] = new DependencyCollection();

                collectionGoup[iNum].Add(dep);
            }

            return collectionGoup;
        }


        public static DependencyCollection GetColl()
        {
            // Checks the type's cache first. After one successful load, the service is not asked
            // again while the entry stays cached, and a ServiceException leaves the cache
            // untouched.
            DependencyCollection so = (DependencyCollection)_cache["Get"];
            if (so != null)
                return so;
            try
            {
                so = Dependency.Service.GetColl();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
            _cache.Add(so, "Get");
            return so;
        }
    }
    #endregion "class DependencyCollection"
}
