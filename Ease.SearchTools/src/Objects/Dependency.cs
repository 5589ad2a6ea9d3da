/*
 * Represents one entry of a table dependency setup: a dependency unit number, a table name, and
 * whether that table acts as master or child within the unit. Property setters mark the object
 * modified. Saving, deleting, counting and loading are each passed to an IDependencyService
 * obtained from the local factory, and a ServiceException is rewrapped around the original. Get
 * checks a per-type cache before asking the service and stores what it loads.
 */
using System;
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
    /// <summary>
    /// Summary description for Dependency.
    /// </summary>

    #region "class Dependency"
    public class Dependency : BusinessObject
    {
        #region INTERNAL VARIABLES

        /// <summary>
        /// Shared by every Dependency instance; Get stores its entries under the key "Get" together
        /// with the object's ID.
        /// </summary>
        static Cache _cache = new Cache(typeof(Dependency));
        private int _DPUnitId;
        private String _TableName;
        private DepTableType _TableType;
        #endregion INTERNAL VARIABLES


        #region CONSTRUCTORS


        /// <summary>
        /// Starts with unit 0, an empty table name and DepTableType.None. Because unit 0 is set
        /// through the DPUnitId setter, a newly built object is already marked modified.
        /// </summary>
        public Dependency()
        {
            DPUnitId = 0;
            _TableName = String.Empty;
            _TableType = DepTableType.None;
        }
        #endregion CONSTRUCTORS


        #region PROPERTIES
        public int DPUnitId
        {
            get { return _DPUnitId; }
            set
            {
                _DPUnitId = value;
                base.SetObjectStateModified();
            }
        }
        public string TableName
        {
            get { return _TableName; }
            set
            {
                _TableName = value;
                base.SetObjectStateModified();
            }
        }
        public DepTableType TableType
        {
            get { return _TableType; }
            set
            {
                _TableType = value;
                base.SetObjectStateModified();
            }
        }
        #endregion PROPERTIES


        #region "METHODS"
        /// <summary>
        /// Asks the factory for the service on every access; no instance is kept in this class.
        /// </summary>
        internal static IDependencyService Service
        {
            get
            {
                return (IDependencyService)LocalFactory.Facory.CreateService(typeof(IDependencyService));
            }
        }
        public void Save()
        {
            try
            {
                Service.Save(this);
            }
            catch (ServiceException se)
            {
                // Rethrows as a new ServiceException with the same message and the caught
                // exception as inner exception, so callers see one exception type while the
                // original stack stays reachable.
                throw new ServiceException(se.Message, se);
            }
        }

        public void Save(DependencyCollection odep)
        {
            // Unlike the other service calls here, a ServiceException from saving a collection
            // reaches the caller unwrapped.
            Service.Save(odep);
        }

        public void Delete()
        {
            try
            {
                Service.Delete(this.ID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public void DeleteDep(int depunitID)
        {
            try
            {
                Service.DeleteDep(depunitID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public static int NumberOfSetup()
        {
            try
            {
                return Service.NumberOfSetup();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public Dependency Get()
        {
            // The cache lookup is keyed on "Get" and this object's ID; a hit skips the service
            // call entirely.
            Dependency so = (Dependency)_cache["Get", ID];
            if (so != null)
                return so;
            try
            {
                so = Service.Get();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
            // Stored only after a successful service call, under the same key, so later calls on
            // an object with this ID are answered from the cache.
            _cache.Add(so, "Get", ID);
            return so;
        }
        #endregion METHODS
    }
    #endregion "class Dependency"
}
