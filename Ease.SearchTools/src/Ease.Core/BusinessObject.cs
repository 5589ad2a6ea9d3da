using System;

namespace Ease.Core.Framework
{
    /// <summary>
    /// Where an object stands against its table: New until it is first saved, Saved after a
    /// save or a load, Modified once a persisted property changes after that.
    /// </summary>
    public enum ObjectState
    {
        New,
        Saved,
        Modified
    }

    /// <summary>
    /// Base of every persisted object: its ID and its state. The data access reads both when it
    /// saves, and sets them when it inserts or loads.
    /// </summary>
    [Serializable]
    public abstract class BusinessObject
    {
        protected ID _id = new ID();
        private ObjectState _objectState = ObjectState.New;

        public ID ID
        {
            get { return _id; }
        }

        public ObjectState ObjectState
        {
            get { return _objectState; }
        }

        protected internal void SetID(ID id)
        {
            _id = id;
        }

        protected void SetObjectStateModified()
        {
            if (_objectState == ObjectState.Saved)
                _objectState = ObjectState.Modified;
        }

        internal void SetObjectState(ObjectState state)
        {
            _objectState = state;
        }

        protected object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Makes this object the owner of a child collection, whose items are saved with it.
        /// </summary>
        protected void SetThisAsParentOf(IndexedChildCollection children)
        {
            children.Parent = this;
        }
    }

    /// <summary>
    /// An object that is saved as a row belonging to another object.
    /// </summary>
    [Serializable]
    public abstract class ChildBusinessObject : BusinessObject
    {
        private BusinessObject _parent;

        internal BusinessObject Parent
        {
            get { return _parent; }
        }

        protected void SetParent(BusinessObject parent)
        {
            _parent = parent;
        }
    }
}
