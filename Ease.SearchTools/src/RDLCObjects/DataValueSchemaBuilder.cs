/*
 * Turns a name/value pair into an RDL DataValueType with Name and Value items in that order, but
 * only when both strings have text. Otherwise Value is null and IsCreated is false.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ease.SearchTools.RDLCObjects
{
	internal class DataValueSchemaBuilder
	{
		private Rdl.DataValueType _rdlValue = null;
		private bool _isCreated = false;

		internal DataValueSchemaBuilder(string name , string value)
		{
			// Whitespace counts as blank, so a value of "  " yields nothing. A null name or value
			// throws on Trim.
			if(!(name.Trim().Equals(string.Empty) ||value.Trim().Equals(string.Empty)))
			{
				_rdlValue = new Rdl.DataValueType();
				//use specified order
				_rdlValue.Items = new object []{name,value};
				_rdlValue.ItemsElementName = new Rdl.ItemsChoiceType22[]{Rdl.ItemsChoiceType22.Name,Rdl.ItemsChoiceType22.Value};
				_isCreated = true;
			}
		}
	
		//Internal properties
		internal bool IsCreated
		{
			get { return _isCreated;}
		}

		internal Rdl.DataValueType Value
		{
			get { return _rdlValue;} 
		}		
	}
}
