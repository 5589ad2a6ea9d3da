namespace Ease.Excel.Common
{
	/// <summary>
	/// Base class for XlsBiffHCenter
	/// </summary>
	internal abstract class XlsBiffCenter
	{
		/// <summary>
		/// 0 until Alignment is set. XlsBiffHCenter writes it as its 2-byte payload.
		/// </summary>
		protected ushort _align;
	
		internal ushort Alignment
		{
			set { _align = value;}
		}
		
		protected XlsBiffCenter()
		{}
		
	
	}
}
