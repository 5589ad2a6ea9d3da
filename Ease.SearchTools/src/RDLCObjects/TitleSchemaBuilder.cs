/*
 * Wraps a title's text, its position mapped by member name to the RDL TitleTypePosition, and its
 * style into an RDL TitleType. The object is always built in the constructor, and no element-name
 * array is set.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ease.SearchTools.RDLCObjects
{
	internal class TitleSchemaBuilder
	{
		private Rdl.TitleType _title = null;

	
		internal TitleSchemaBuilder(string title,TitleTypePosition position	,Style style)
		{
			_title = new Rdl.TitleType();
			_title.Items = new object[]{title,Enum.Parse(typeof(Rdl.TitleTypePosition) ,position.ToString()),new StyleTypeRDLSchemaBuilder(style).StyleType};			
		}

		internal Rdl.TitleType Title
		{
			get { return _title;} 
		}
	}
}
