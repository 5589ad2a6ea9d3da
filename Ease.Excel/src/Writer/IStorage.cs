/*
 * Declares the COM storage interface, so managed code can call a compound file's native methods
 * through its vtable. Because of InterfaceIsIUnknown, the runtime puts the three IUnknown slots
 * first and then maps each method here to the next slot in the order listed. Moving, removing or
 * inserting a method would therefore call a different native function. The signatures must keep
 * the native argument order and sizes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Ease.Excel.Writer
{
    /// <summary>
    /// OLE structured storage (a compound file), as ole32 declares it. The methods stand in
    /// vtable order; only CreateStream and Commit are called here.
    /// </summary>
    [ComImport]
    [Guid("0000000B-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStorage
    {
        /// <summary>
        /// Slot 3, the first after IUnknown. Returns the new stream as the ComTypes IStream, and
        /// the mode flags go through STGMEnum.
        /// </summary>
        IStream CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGMEnum grfMode, int reserved1, int reserved2);
        IStream OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, STGMEnum grfMode, int reserved2);
        IStorage CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGMEnum grfMode, int reserved1, int reserved2);
        IStorage OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGMEnum grfMode, IntPtr snbExclude, int reserved);
        void CopyTo(int ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, int grfFlags);
        /// <summary>
        /// Gives the commit flags to the native method as a plain int, so callers pass the flag
        /// values themselves.
        /// </summary>
        void Commit(int grfCommitFlags);
        void Revert();
        void EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IntPtr ppenum);
        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
        /// <summary>
        /// FILETIME and STATSTG are spelled out with the ComTypes namespace so that the structures
        /// marshal as COM expects.
        /// </summary>
        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, ref System.Runtime.InteropServices.ComTypes.FILETIME pctime, ref System.Runtime.InteropServices.ComTypes.FILETIME patime, ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime);
        void SetClass(ref Guid clsid);
        void SetStateBits(int grfStateBits, int grfMask);
        void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag);
    }
}
