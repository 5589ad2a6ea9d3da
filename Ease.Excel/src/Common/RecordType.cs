namespace Ease.Excel.Common
{
	/// <summary>
	/// BIFF8 record ids that are handed straight to BitConverter.GetBytes.
	/// </summary>
	internal static class RecordType
	{
		internal const ushort Setup = 0x00A1;
		internal const ushort Header = 0x0014;
		internal const ushort SupBook = 0x01AE;
		internal const ushort BoundSheet = 0x0085;
	}

	/// <summary>
	/// BIFF8 record ids, cast to ushort where they are written.
	/// </summary>
	internal enum XlsRecordType : ushort
	{
		HCenter = 0x0083,
		Printheaders = 0x002A,
		Scl = 0x00A0,
		Format = 0x041E,
		ColumnInfo = 0x007D
	}

	internal enum XlsBiffRecordId : ushort
	{
		LMARGIN = 0x0026,
		VCENTER = 0x0084
	}
}
