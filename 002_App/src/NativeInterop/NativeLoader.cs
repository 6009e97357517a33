/*
 * Calls the Initialize entry point of a native library and picks the 32-bit or 64-bit build from
 * the pointer size of the current process.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NativeInterop
{
    internal static class NativeLoader
    {
        /// <summary>
        /// SetLastError lets the native error code be read afterwards through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("DeCryptDll", EntryPoint = "Initialize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern void NativeInitialize32();

        [DllImport("DeCryptDll64", EntryPoint = "Initialize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        private static extern void NativeInitialize64();

        internal static void InitializeNative()
        {
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so any size other than 4
            // takes the 64-bit path.
            if (IntPtr.Size == 4)
            {
                InitializeX86();
                return;
            }
            InitializeX64();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeX86()
        {
            NativeInitialize32();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeX64()
        {
            NativeInitialize64();
        }
    }
}
