/*
 * Initializes a native library, calling the 32-bit build in a 32-bit process and the 64-bit build
 * otherwise; both imports bind the same Initialize export with the cdecl calling convention.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeInterop
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Proxy class for DeCryptDll.dll functions
    /// </summary>
    internal static class NativeLibraryLoader
    {
        #region External Methods

        [DllImport("DeCryptDll.dll", EntryPoint = "Initialize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern void Initialize32();

        [DllImport("DeCryptDll64.dll", EntryPoint = "Initialize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern void Initialize64();

        #endregion

        #region Public Methods

        internal static void InitializeNativeLibrary()
        {
            // IntPtr.Size is 4 bytes in a 32-bit process and 8 in a 64-bit one, so only the
            // library matching the process bitness is loaded, on its first call.
            if (IntPtr.Size == 4)
                Initialize32();
            else
                Initialize64();
        }

        #endregion
    }
}
