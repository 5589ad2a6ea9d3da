/*
 * RelationCollection holds Relation objects with lookup by ID, by item or by position. The static
 * Get loads the relations through Relation.Service once and keeps the result in a static cache.
 * The instance Get(table1, table2) then picks out the relations joining two given tables.
 */
using System;

using Ease.Core;
using Ease.Core.Framework;


namespace Ease.SearchTools.Objects
{
	[Serializable]
	public class RelationCollection:IndexedBusinessObjects
	{		
		
		//Constructor_________________________________________________________________________________________________________________________
		#region Constructor
		
		public RelationCollection()
		{
			this.InnerList.Clear();
		}
		

		#endregion
	//_____________________________________________________________________________________________________________________________________________________________

		//Methods Items __________________________________________________________________________________________________
		#region Methods 

		public void Add(Relation item)
		{
			this.AddItem(item);
		}
		

		public Relation this[ID id]
		{
			get { return (Relation)GetItem(id);}
		}

		public Relation this[Relation item]
		{
			get { return (Relation)GetItem(item);}
		}

		/// <summary>
		/// Index by position in the inner list; the ID and item indexers go through the base lookup
		/// instead.
		/// </summary>
		public Relation this[int index]
		{
			get { return (Relation)this.InnerList[index];}
		}

		public int GetItemIndex(ID id)
		{
			return base.GetIndex(id);
		}

		public int GetItemIndex(Relation item)
		{
			// Looks up by the item's ID, so a different Relation object with the same ID gives the
			// same index.
			return base.GetIndex(item.ID);
		}
		
		public void Remove(Relation item)
		{
			this.RemoveItem(item);
		}
		
		#endregion
	//_________________________________________________________________________________________________________


	//Service Class Static Methods_____________________________________________________________________________________________________________________

		
		
		
		#region Service Class Static Method
		
	

		static Cache   _cache = new Cache(typeof(RelationCollection));

		public static RelationCollection Get()
		{
			// A cache hit returns the stored collection without calling the service.
			RelationCollection relations = (RelationCollection) _cache["Get"];

			if (relations != null)
				return relations;

			//Get the relations from the db/ web service
			try
			{
				relations = Relation.Service.Get();
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message,ex);
			}

			_cache.Add(relations,"Get");

			return relations;
		}

		public RelationCollection Get(string table1, string table2)
		{
			RelationCollection relations = new RelationCollection() ;

			foreach(Relation relation in this)
			{
				// Matches in either direction and ignores case: table1 "tblService" and table2
				// "TBLSERVICEGROUP" match a relation from tblServiceGroup to tblService. A null
				// table name throws here.
				if((relation.MasterTableName.ToLower().Equals(table1.ToLower()) &&  relation.LinkTableName.ToLower().Equals(table2.ToLower())) ||
					(relation.MasterTableName.ToLower().Equals(table2.ToLower()) && relation.LinkTableName.ToLower().Equals(table1.ToLower()))
					)

					relations.Add(relation.CloneItem());
			}

			return relations;
		}
		#endregion
	//_________________________________________________________________________________________________
	}
}
