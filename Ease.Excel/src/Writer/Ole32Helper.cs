/*
 * Declares two native Ole32 entry points that open and create structured-storage compound files
 * through the IStorage interface.
 */
using System;
using System.Runtime.InteropServices;


namespace Ease.Excel.Writer
{
    class Ole32Helper
    {
        [System.Runtime.InteropServices.DllImport("Ole32.dll")]
        public static extern int StgOpenStorage([System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPWStr)]string wcsName,
        IStorage pstgPriority, STGMEnum grfMode, IntPtr snbExclude, int reserved, out IStorage storage);

        /// <summary>
        /// PreserveSig false turns a failing HRESULT into an exception and returns the storage
        /// directly.
        /// </summary>
        [DllImport("ole32.dll", PreserveSig = false)]
        internal static extern IStorage StgCreateDocfile([MarshalAs(UnmanagedType.LPWStr)]string pwcsName, [In]STGMEnum grfMode, [In] int reserved  /* must be zero */);
    }
    
}
