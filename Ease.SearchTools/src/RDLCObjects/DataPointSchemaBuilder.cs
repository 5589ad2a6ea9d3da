/*
 * Builds an RDL DataPointType from the sibling builders for the data label, data values, marker
 * and style. Two constructors differ: the one taking a DataPoint puts an empty element name first
 * and always shows the label. The one taking a ChartData leaves out the name, uses only the first
 * point, and takes label visibility from ShowPointLabel. No element-name array is set.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Ease.SearchTools.DBObjects;

namespace Ease.SearchTools.RDLCObjects
{
	internal class DataPointSchemaBuilder
	{
		private Rdl.DataPointType _dp = null;

		/// <summary>
		/// Always empty. It is the first item of the output from the DataPoint constructor.
		/// </summary>
		private string dtElementName = string.Empty;
	
		internal DataPointSchemaBuilder(DataPoint dp)
		{
			_dp = new Rdl.DataPointType();
			_dp.Items = new object[]{dtElementName,		
										Enum.Parse(typeof(Rdl.DataPointTypeDataElementOutput),dp.DpElementOutput.ToString()),
										new DataLabelTypeSchemaBuilder(dp.Datalabel.Label,
																		dp.Datalabel.Rotation,
																		dp.Datalabel.Style,
																		(Rdl.DataLabelTypePosition)Enum.Parse(typeof(Rdl.DataLabelTypePosition),dp.Datalabel.Position.ToString()),
																		true
																		).DataLabel,
										CreateDataValueType(dp),
										new MarkerSchemaBuilder(dp.Marker).Marker,
										new StyleTypeRDLSchemaBuilder(dp.Style).StyleType
									};
		}

		/// <summary>
		/// Only DataPoint[0] is used, and any further points are ignored. MarkerSchemaBuilder
		/// throws if that point's Marker is null.
		/// </summary>
		internal DataPointSchemaBuilder(ChartData data)
		{
			DataPoint dp = data.DataPoint[0] ; 
			_dp = new Rdl.DataPointType();
			_dp.Items = new object[]{Enum.Parse(typeof(Rdl.DataPointTypeDataElementOutput),dp.DpElementOutput.ToString()),
										new DataLabelTypeSchemaBuilder(dp.Datalabel.Label,
											dp.Datalabel.Rotation,
											dp.Datalabel.Style,
											(Rdl.DataLabelTypePosition)Enum.Parse(typeof(Rdl.DataLabelTypePosition),dp.Datalabel.Position.ToString()),
											data.ShowPointLabel
											).DataLabel,
										CreateDataValueType(dp),
										new MarkerSchemaBuilder(dp.Marker).Marker,
										new StyleTypeRDLSchemaBuilder(dp.Style).StyleType
									};
		}

		/// <summary>
		/// The array is allocated on the first loop pass, so an empty Datavalues array returns
		/// null, not an empty list. A pair with a blank name or value leaves a null slot.
		/// </summary>
		private Rdl.DataValuesType CreateDataValueType(DataPoint dp)
		{
			Rdl.DataValuesType dataValueType = null;
			if(dp.Datavalues != null)
			{
				for(int i=0 ; i < dp.Datavalues.Length; i++)
				{
					if(dataValueType == null)
					{
						dataValueType = new Rdl.DataValuesType();
						dataValueType.DataValue = new Rdl.DataValueType[dp.Datavalues.Length];
					}

					dataValueType.DataValue[i] = new DataValueSchemaBuilder(dp.Datavalues[i].Name,dp.Datavalues[i].Value).Value; 
				}
			}
			return dataValueType;
		}
		


		

		public Rdl.DataPointType DataPoint
		{
			get {return _dp;}
		}

	}
}
