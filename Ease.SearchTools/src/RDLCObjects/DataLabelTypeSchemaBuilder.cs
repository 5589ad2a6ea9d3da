/*
 * Packs the label text, rotation, style, position and visibility into an RDL DataLabelType. The
 * five items pair by index with the ItemsChoiceType23 names, and the object is always built, so
 * IsCreated is true after construction.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ease.SearchTools.RDLCObjects
{
	internal class DataLabelTypeSchemaBuilder
	{
		private Rdl.DataLabelType _dataLabel = null;
		private bool _isCreated = false;

		internal DataLabelTypeSchemaBuilder(string value,int rotation,Style style,Rdl.DataLabelTypePosition position,bool visible)
		{
			_dataLabel = new Rdl.DataLabelType();
			// The order must match the names set on the next line. Rotation is written as integer
			// text, so 45 becomes "45".
			_dataLabel.Items = new object[]{visible,
											value,
							 				rotation.ToString(),	//4. rotation
							 				new StyleTypeRDLSchemaBuilder(style).StyleType, 
							 				position	};
			_dataLabel.ItemsElementName = new Rdl.ItemsChoiceType23[]{Rdl.ItemsChoiceType23.Visible,Rdl.ItemsChoiceType23.Value,Rdl.ItemsChoiceType23.Rotation,Rdl.ItemsChoiceType23.Style,Rdl.ItemsChoiceType23.Position};
			_isCreated = true;

		} 

		#region Propertices
		public bool IsCreated
		{
			get { return _isCreated;}
		}
		public Rdl.DataLabelType DataLabel
		{
			get { return _dataLabel;} 
		}
		#endregion
	}
}
