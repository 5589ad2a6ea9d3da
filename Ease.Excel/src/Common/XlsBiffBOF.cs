using System;

namespace Ease.Excel.Common
{
	/// <summary>
	/// BOF record (0x0809) of BIFF8, opening the workbook globals or a sheet.
	/// </summary>
	internal class XlsBiffBOF
	{
		private BIFFTYPE _type;

		internal BIFFTYPE Type
		{
			set { _type = value; }
		}

		internal byte[] GetBytes()
		{
			byte[] buffer = new byte[20];
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x0809), 0, buffer, 0, 2);
			buffer[2] = 16;
			//version
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x0600), 0, buffer, 4, 2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)_type), 0, buffer, 6, 2);
			//build and year
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x0DBB), 0, buffer, 8, 2);
			Buffer.BlockCopy(BitConverter.GetBytes((ushort)0x07CC), 0, buffer, 10, 2);
			//file history flags and lowest version
			Buffer.BlockCopy(BitConverter.GetBytes((uint)0x41), 0, buffer, 12, 4);
			Buffer.BlockCopy(BitConverter.GetBytes((uint)0x06), 0, buffer, 16, 4);
			return buffer;
		}
	}
}
