/*
 * Describes the system setup record: a base table name, a base column ID and name, and strings for
 * column attributes and column names, each mapped to a field of the SystemSetup table through
 * DBField attributes. Each setter marks the object modified, so a later Save through
 * ISystemSetupService sees the change. Get returns one setup object that is cached per type under
 * a single key. SetObjectID lets callers assign the record's ID directly.
 */
using System;
using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
    /// <summary>
    /// Summary description for SystemSetup.
    /// </summary>
    [Serializable, DBTable("SystemSetup", new string[] { "BaseTableID" })]
    public class SystemSetup : BusinessObject
    {
        #region "private variable"
        private string _baseTableName;
        private Core.Framework.ID _baseColumnID;
        private string _baseColumnName;
        private string _columnAttributes;
        private string _columnsName;
        #endregion

        #region Constructor
        // Leaves every field at its default, so all the string properties start out null.
        public SystemSetup()
        {
        }
        #endregion

        #region Property
        [DBField("BaseTableName", true)]
        public string BaseTableName
        {
            get { return _baseTableName; }
            set
            {
                _baseTableName = value;
                base.SetObjectStateModified();
            }
        }

        [DBField("BaseColumnID", true)]
        public Core.Framework.ID BaseColumnID
        {
            get { return _baseColumnID; }
            set
            {
                _baseColumnID = value;
                base.SetObjectStateModified();
            }
        }

        [DBField("BaseColumnName", true)]
        public string BaseColumnName
        {
            get { return _baseColumnName; }
            set
            {
                _baseColumnName = value;
                base.SetObjectStateModified();
            }
        }

        [DBField("ColumnAttributes", true)]
        public string ColumnAttributes
        {
            get { return _columnAttributes; }
            set
            {
                _columnAttributes = value;
                base.SetObjectStateModified();
            }
        }

        [DBField("ColumnsName", true)]
        public string ColumnsName
        {
            get { return _columnsName; }
            set
            {
                _columnsName = value;
                base.SetObjectStateModified();
            }
        }
        #endregion

        #region Method

        // One cache for all SystemSetup instances. Get uses the fixed key "Get", so its result
        // does not depend on which instance it is called on.
        static Cache _cache = new Cache(typeof(SystemSetup));

        /// <summary>
        /// SystemSetup Service Interface
        /// </summary>
        internal static ISystemSetupService Service
        {
            // Resolved through the factory on every access; nothing is held between calls.
            get { return (ISystemSetupService)LocalFactory.Facory.CreateService(typeof(ISystemSetupService)); }
        }

        public void SetObjectID(Ease.Core.Framework.ID id)
        {
            // Gives callers outside the class a way to set the object's ID, through the base
            // class's SetID.
            base.SetID(id);
        }
        public void Save()
        {
            try
            {
                Service.Save(this);
            }
            catch (ServiceException se)
            {
                // Rewraps the service's exception with the same message and keeps the original as
                // the inner exception.
                throw new ServiceException(se.Message, se);
            }
        }
        public SystemSetup Get()
        {
            SystemSetup so = (SystemSetup)_cache["Get"];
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
            // Cached only after a successful service call; if the service throws, the cache stays
            // unchanged and the next call tries again.
            _cache.Add(so, "Get");
            return so;
        }

        #endregion
    }
}
