/*
 * Represents a named record in the ObjectGrouping table with key column ObjectGroupingID, as the
 * DBTable and DBField attributes declare. Save, delete and load are forwarded to an
 * IObjectGroupingService resolved through LocalFactory.Facory. Setting Name marks the object
 * modified through the base class. Both Get methods check a type-wide cache keyed by "Get" and an
 * ID before calling the service, and store the service result under that key. A ServiceException
 * from a service call is rethrown as a new one with the same message.
 */
namespace Ease.SearchTools.Objects
{
    using System;
    using Ease.Core.Framework;
    using Ease.Core;

    [Serializable]
    [DBTable("ObjectGrouping", "ObjectGroupingID")]
    public class ObjectGrouping : BusinessObject
    {
        private string _name;

        public ObjectGrouping()
        {
            _name = string.Empty;
        }
        
        [DBField("Name", true)]
        public string Name
        {
            get { return _name; }
            // Every assignment, even of an unchanged value, marks the object modified.
            set { _name = value; SetObjectStateModified(); }
        }

        public void Save()
        {
            try
            {
                Service.Save(this);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        public void Delete()
        {
            try
            {
                Service.Delete(this.ID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        /// <summary>
        /// Deletes whichever grouping objectGroupID names, which need not be this instance; none of
        /// this instance's own state is used.
        /// </summary>
        public void Delete(ID objectGroupID)
        {
            try
            {
                Service.Delete(objectGroupID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }
        }

        public ObjectGrouping Get(ID objectGroupID)
        {
            ObjectGrouping value = (ObjectGrouping)_cache["Get", objectGroupID];

            if (value != null)
                return value;

            try
            {
                value = Service.Get(objectGroupID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(value, "Get", objectGroupID);

            return value;
        }

        public ObjectGrouping Get()
        {
            // Uses the same cache and key shape as Get(ID), so Get() on an instance and
            // Get(instance.ID) share one entry.
            ObjectGrouping value = (ObjectGrouping)_cache["Get", this.ID];

            if (value != null)
                return value;

            try
            {
                value = Service.Get(this.ID);
            }
            catch (ServiceException e)
            {
                throw new ServiceException(e.Message, e);
            }

            _cache.Add(value, "Get", this.ID);

            return value;
        }

        private static Ease.Core.Framework.Cache _cache = new Ease.Core.Framework.Cache(typeof(ObjectGrouping));

        /// <summary>
        /// Looked up through the factory on each read rather than kept in a field;
        /// ObjectGroupingCollection also reaches the service through this property.
        /// </summary>
        internal static IObjectGroupingService Service
        {
            get { return (IObjectGroupingService)LocalFactory.Facory.CreateService(typeof(IObjectGroupingService)); }
        }
    }
}
