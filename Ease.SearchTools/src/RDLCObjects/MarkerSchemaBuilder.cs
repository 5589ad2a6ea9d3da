/*
 * Builds an RDL MarkerType from a Marker: its size, its type mapped by member name, and its style.
 * A null marker throws, and otherwise the output is built at once. No element-name array is set,
 * so the item order alone carries the meaning.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

namespace Ease.SearchTools.RDLCObjects
{
	internal class MarkerSchemaBuilder
	{
		private Marker _marker;
		private bool _isMarkerCreated = false;
		private Rdl.MarkerType _rdlmarker = null;

		internal MarkerSchemaBuilder(Marker marker)
		{
			if(marker != null)
			{			
				_marker = marker;
				PrepareMarker();
			}
			else
			{
				throw new Exception("Inavalid Parameter Of 'Marker' Type");
			}
		}



		private void PrepareMarker()
		{
			if(_marker != null)
			{
				_rdlmarker = new Rdl.MarkerType();
				// Size is passed as its own value, not formatted as text with a unit.
				_rdlmarker.Items = new object []{_marker.Size,					//---Size
												   Enum.Parse(typeof(Rdl.MarkerTypeType),_marker.MarkerType.ToString()),//___ Marker Type
												   new StyleTypeRDLSchemaBuilder(_marker.Style).StyleType
											   };
			
				_isMarkerCreated = true;
			}
		}
		#region Properties
		public bool IsMarkerCreated
		{
			get { return _isMarkerCreated;}
		}

		public Rdl.MarkerType Marker
		{
			get { return _rdlmarker;} 
		}

		#endregion
	}
}
