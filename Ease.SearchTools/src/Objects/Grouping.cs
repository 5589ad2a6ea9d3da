/*
 * Represents a named group stored in the Grouping table and mapped field by field through DBField
 * attributes. Loading, saving and deleting go through an IGroupService obtained from the local
 * factory. Reads use static caches: Grouping keeps single items by ID, and GroupingCollection
 * keeps lists by the arguments of each query, so a repeated request returns the cached object
 * without calling the service. A Grouping links to an ObjectGrouping by integer ID and loads that
 * object only when first asked for it.
 */
using System;
using System.Windows.Forms;

using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.Objects
{
    [Serializable]
    [DBTable("Grouping", "GroupID")]
    public class Grouping : BusinessObject
    {
        private string _name;
        private string _description;
        private bool _isObjectGroup;

        /// <summary>
        /// Not serialized; after deserialization only _objGrpID remains, and the ObjectGrouping
        /// getter reloads the object from it.
        /// </summary>
        [NonSerialized]
        private ObjectGrouping _objGrp;
        private int _objGrpID;

        public Grouping()
        {
            _name = string.Empty;
            _description = string.Empty;
            // A new group counts as an object group until IsObjectGroup is set otherwise.
            _isObjectGroup = true;
            _objGrpID = 0;
        }

        [DBField("Name", true)]
        public string Name
        {
            get { return _name; }
            set { _name = value; base.SetObjectStateModified(); }
        }

        [DBField("Description", true)]
        public string Description
        {
            get { return _description; }
            set { _description = value; base.SetObjectStateModified(); }
        }

        [DBField("IsObjectGroup", true)]
        public bool IsObjectGroup
        {
            get { return _isObjectGroup; }
            set { _isObjectGroup = value; base.SetObjectStateModified(); }
        }

        public ObjectGrouping ObjectGrouping
        {
            get 
            {
                // Loads only when no object is held and the stored ID is positive; an ID of 0
                // means no link, and the getter then returns null.
                if (_objGrp == null && _objGrpID > 0)
                {
                    _objGrp = new ObjectGrouping();
                    _objGrp = _objGrp.Get(ID.FromInteger(_objGrpID));
                }

                return _objGrp; 
            }
            set {
                _objGrp = value;
                // Stores 0 when the value is null or its ID is unassigned, and otherwise its
                // integer ID. Unlike ObjectGroupingID, this setter does not mark the group
                // modified.
                _objGrpID = (_objGrp == null) ? 0 : (!_objGrp.ID.IsUnassigned) ? _objGrp.ID.Integer : 0;
            }
        }

        [DBField("ObjectGroupingID", true)]
        public int ObjectGroupingID
        {
            get
            {
                return _objGrpID;
            }
            set
            {
                _objGrpID = value;
                // Drops the held object so that the next ObjectGrouping read loads the one
                // matching the new ID.
                _objGrp = null;
                base.SetObjectStateModified();
            }
        }

        public void Save()
        {
            // Service errors are rethrown as a new ServiceException with the same message and the
            // original as inner exception; Delete and the Get methods follow the same pattern.
            try
            {
                Service.Save(this);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public void Delete()
        {
            try
            {
                Service.Delete(base.ID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public void Delete(ID groupID)
        {
            try
            {
                Service.Delete(groupID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }
        }

        public Grouping Get(ID groupID)
        {
            // Checks the shared cache under "Get" and the ID first; only on a miss is the service
            // called and its result stored under that same key.
            Grouping item = (Grouping)_cache["Get", groupID];
            if (item != null)
                return item;

            try
            {
                item = Service.Get(groupID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(item, "Get", groupID);

            return item;
        }

        public Grouping Get()
        {
            // Builds the same cache key as Get(ID), taking the ID from this object.
            Grouping item = (Grouping)_cache["Get", this.ID];
            if (item != null)
                return item;

            try
            {
                item = Service.Get(this.ID);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(item, "Get", this.ID);

            return item;
        }


        #region property
        /// <summary>
        /// Static, so every Grouping instance shares one cache.
        /// </summary>
        private static Cache _cache = new Cache(typeof(Grouping));

        internal static IGroupService Service
        {
            // Each access calls the factory's CreateService; the property keeps no reference
            // between calls.
            get { return (IGroupService)LocalFactory.Facory.CreateService(typeof(IGroupService));  }
        }
        #endregion
    }

    [Serializable]
    public class GroupingCollection : IndexedBusinessObjects
    {
        public GroupingCollection()
        {
            InnerList.Clear();
        }

        public void Add(Grouping item)
        {
            base.AddItem(item);
        }

        public new Grouping this[ID id]
        {
            get
            {
                return (Grouping)base.GetItem(id);
            }
        }

        public Grouping this[Grouping item]
        {
            get
            {
                return (Grouping)base.GetItem(item);
            }
        }

        public new Grouping this[int index]
        {
            get
            {
                return (Grouping)InnerList[index];
            }
        }

        public int GetItemIndex(ID id)
        {
            return base.GetIndex(id);
        }

        public int GetItemIndex(Grouping item)
        {
            return base.GetIndex(item.ID);
        }

        public void Remove(Grouping item)
        {
            base.RemoveItem(item);
        }



        #region GroupingCollection Data Handler
        #region public methods

        // GetAll
        public static GroupingCollection Get()
        {
            // Each static query caches its result under "Get" plus its own arguments and checks
            // that cache before calling the service.
            GroupingCollection items = (GroupingCollection)_cache["Get"];
            if (items != null)
                return items;

            try
            {
                items = Grouping.Service.Get();
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(items, "Get");

            return items;
        }

        // get by isObjectGroup    
        public static GroupingCollection Get(bool isObjectGroup)
        {
            GroupingCollection items = (GroupingCollection)_cache["Get", isObjectGroup];
            if (items != null)
                return items;

            try
            {
                items = Grouping.Service.Get(isObjectGroup);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(items, "Get", isObjectGroup);

            return items;
        }

        // get by parent  
        public static GroupingCollection GetByParent(ID parentID, bool isObjectGroup)
        {
            // Keyed by both the parent ID and isObjectGroup, so one parent queried for object and
            // non-object groups makes two entries.
            GroupingCollection items = (GroupingCollection)_cache["Get", parentID, isObjectGroup];
            if (items != null)
                return items;

            try
            {
                items = Grouping.Service.GetByParent(parentID, isObjectGroup);
            }
            catch (ServiceException se)
            {
                throw new ServiceException(se.Message, se);
            }

            _cache.Add(items, "Get", parentID, isObjectGroup); 

            return items;
        }
        #endregion
        #endregion


        private static Cache _cache = new Cache(typeof(GroupingCollection));
    }
}
