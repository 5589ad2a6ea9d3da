/*
 * Relation is a persisted business object that names a master table, a link table and up to four
 * column pairs between them. Save first turns those pairs into a JoinSQL condition, then hands the
 * object to the relation service. Delete and Get use the same service. Get answers from a static
 * cache keyed by "Get" and the ID, and calls the service only on a miss, storing its result. Every
 * setter marks the object modified. The Service property is also used by RelationCollection to
 * load all relations.
 */
using System;

using Ease.Core;
using Ease.Core.Framework;




namespace Ease.SearchTools.Objects
{
	[Serializable()]
	[DBTable ("Relation",new string[]{"RelationID"})]
	public class Relation:BusinessObject 
	{
		//Fields __________________________________________________________________________________________________
		#region Fields

		private string		_rlnName;
		// Master table and its four join columns; master column N pairs with link column N in
		// Save.
		private string		_mstTblName;
		private string		_mstCol1Name;
		private string		_mstCol2Name;
		private string		_mstCol3Name;
		private string		_mstCol4Name;
		// Link table and its four join columns, matched by position with the master columns.
		private string		_lnkTblName;
		private string		_lnkCol1Name;
		private string		_lnkCol2Name;
		private string		_lnkCol3Name;
		private string		_lnkCol4Name;
		private string		_joinSQL;

		#endregion // Fields 

		//Constructor ___________________________________________________________________________________________
		#region Constructors
		public Relation()
		{			
			// Every name starts empty rather than null, so the Trim calls in Save only meet a null
			// if a setter assigns one.
			_rlnName			= string.Empty;			
			_mstTblName			= string.Empty;			
			_mstCol1Name		= string.Empty;			
			_mstCol2Name		= string.Empty;			
			_mstCol3Name		= string.Empty;			
			_mstCol4Name		= string.Empty;			
			_lnkTblName			= string.Empty;			
			_lnkCol1Name		= string.Empty;			
			_lnkCol2Name		= string.Empty;			
			_lnkCol3Name		= string.Empty;			
			_lnkCol4Name		= string.Empty;			
			_joinSQL			= string.Empty;			
		}

		#endregion // Constructors

		//Properties ___________________________________________________________________________________________________
		#region Properties
		
		[DBField("RelationName",true)]
		public string RelationName
		{
			get {return _rlnName;}

			set 
			{
				_rlnName = value;
				SetObjectStateModified();
			}
		}
		
		[DBField("MasterTableName",true)]
		public string MasterTableName
		{
			get {return _mstTblName;}

			set 
			{
				_mstTblName = value;
				SetObjectStateModified();
			}
		}

		[DBField("MasterColumn1Name",true)]
		public string MasterColumn1Name
		{
			get {return _mstCol1Name;}

			set 
			{
				_mstCol1Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("MasterColumn2Name",true)]
		public string MasterColumn2Name
		{
			get {return _mstCol2Name;}

			set 
			{
				_mstCol2Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("MasterColumn3Name",true)]
		public string MasterColumn3Name
		{
			get {return _mstCol3Name;}

			set 
			{
				_mstCol3Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("MasterColumn4Name",true)]
		public string MasterColumn4Name
		{
			get {return _mstCol4Name;}

			set 
			{
				_mstCol4Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("LinkTableName",true)]
		public string LinkTableName
		{
			get {return _lnkTblName;}

			set 
			{
				_lnkTblName = value;
				SetObjectStateModified();
			}
		}

		[DBField("LinkColumn1Name",true)]
		public string LinkColumn1Name
		{
			get {return _lnkCol1Name;}

			set 
			{
				_lnkCol1Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("LinkColumn2Name",true)]
		public string LinkColumn2Name
		{
			get {return _lnkCol2Name;}

			set 
			{
				_lnkCol2Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("LinkColumn3Name",true)]
		public string LinkColumn3Name
		{
			get {return _lnkCol3Name;}

			set 
			{
				_lnkCol3Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("LinkColumn4Name",true)]
		public string LinkColumn4Name
		{
			get {return _lnkCol4Name;}

			set 
			{
				_lnkCol4Name = value;
				SetObjectStateModified();
			}
		}

		[DBField("JoinSQL",true)]
		public string JoinSQL
		{
			get {return _joinSQL;}

			set 
			{
				_joinSQL = value;
				SetObjectStateModified();
			}
		}
		#endregion

		//Methods ___________________________________________________________________________________


		internal Relation CloneItem() 
		{
			// Returns whatever the base Clone gives back, cast to Relation;
			// RelationCollection.Get(table1, table2) adds one of these for each match.
			return (Relation)this.Clone();
		}

		public void Save()
		{
			try
			{
				// Pair 1 is always written, even when its names are empty: with master tblA, link
				// tblB and pair 1 X/Y it gives "tblA.X=tblB.Y".
				string joinSQLCommand = "{0}.{1}={2}.{3}";     // tblService.ServiceGroupID=tblServiceGroup.ServiceGroupID 

				joinSQLCommand = string.Format(joinSQLCommand , this._mstTblName.Trim() 
					,this._mstCol1Name.Trim() 
					,this._lnkTblName.Trim() ,this._lnkCol1Name.Trim() 
					);

                // Pairs 2 to 4 are added only when both sides are non-blank. Adding pair 2 P/Q to
                // the example gives "tblA.X=tblB.Y AND tblA.P=tblB.Q". A pair with one blank side
                // is skipped, and later pairs are still joined.
                if (this._mstCol2Name.Trim().Length > 0 && this._lnkCol2Name.Trim().Length > 0)
                {
                    joinSQLCommand += joinSQLCommand.Trim().Length > 0 ? " AND " : "";

                    joinSQLCommand += string.Format("{0}.{1}={2}.{3}", this._mstTblName.Trim()
                        , this._mstCol2Name.Trim()
                        , this._lnkTblName.Trim(), this._lnkCol2Name.Trim()
                        );
                }

                if (this._mstCol3Name.Trim().Length > 0 && this._lnkCol3Name.Trim().Length > 0)
                {
                    joinSQLCommand += joinSQLCommand.Trim().Length > 0 ? " AND " : "";

                    joinSQLCommand += string.Format("{0}.{1}={2}.{3}", this._mstTblName.Trim()
                        , this._mstCol3Name.Trim()
                        , this._lnkTblName.Trim(), this._lnkCol3Name.Trim()
                        );
                }

                if (this._mstCol4Name.Trim().Length > 0 && this._lnkCol4Name.Trim().Length > 0)
                {
                    joinSQLCommand += joinSQLCommand.Trim().Length > 0 ? " AND " : "";
                
                    joinSQLCommand += string.Format("{0}.{1}={2}.{3}", this._mstTblName.Trim()
                        , this._mstCol4Name.Trim()
                        , this._lnkTblName.Trim(), this._lnkCol4Name.Trim()
                        );
                }

				// Assigned through the property so the object is marked modified before it is
				// saved with the new condition.
				this.JoinSQL = joinSQLCommand;

				Service.Save(this);
			}
			catch (ServiceException ex)
			{
				// Rewraps with the same message and keeps the service exception as the inner
				// exception; Delete and Get do the same.
				throw new ServiceException(ex.Message,ex);
			}
		}

		public void Delete()
		{
			try
			{
				// Deletes by this object's own ID; the overload below deletes whatever ID it is
				// given, regardless of this instance.
				Service.Delete(this.ID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message,ex);
			}
		}

		public void Delete(Ease.Core.Framework.ID relationID)
		{
			try
			{
				Service.Delete(relationID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message,ex);
			}
		}

		

		public Relation Get(Ease.Core.Framework.ID relationID)
		{
			// Cache lookup keyed by "Get" and the ID; a hit returns the cached object without
			// calling the service.
			Relation relation = (Relation)_cache["Get",relationID];

			if (relation != null)
				return relation;
			
			try
			{
				relation = Service.Get(relationID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message,ex);
			}

			// Whatever the service returned is cached, so later Get calls for this ID skip the
			// service.
			_cache.Add(relation,"Get",relationID);

			return relation;
		}

		public Relation Get()
		{
			// Same as Get(relationID) but uses this object's ID, so both overloads share cache
			// entries.
			Relation relation = (Relation)_cache["Get",this.ID];

			if (relation != null)
				return relation;
			
			try
			{
				relation = Service.Get(this.ID);
			}
			catch (ServiceException ex)
			{
				throw new ServiceException(ex.Message,ex);
			}

			_cache.Add(relation,"Get",this.ID);

			return relation;
		}	


		//Class Methods_______
		static Cache   _cache = new Cache(typeof(Grouping));


		internal static IRelationService Service
		{
			// The factory is asked for the service on every access.
			get { return (IRelationService)LocalFactory.Facory.CreateService(typeof(IRelationService)); }
		}
	}
}
