/*
 * Calls the native Initialize routine from whichever DLL build matches the running process, so the
 * same managed code can start as either a 32-bit or a 64-bit process.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeLoader
{
    internal static class PlatformLoader
    {
        /// <summary>
        /// Both imports bind the same cdecl Initialize entry point in differently named DLLs, and
        /// each DLL is located only when its import is first called.
        /// </summary>
        [DllImport("DeCryptDll.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "Initialize")]
        private static extern void InitializeX86();

        [DllImport("DeCryptDll64.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "Initialize")]
        private static extern void InitializeX64();

        /// <summary>
        /// Inizializza il layer nativo selezionando la DLL corretta in base all'architettura del processo.
        /// </summary>
        internal static void InitializeNative()
        {
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so any size other than 4
            // takes the 64-bit DLL.
            if (IntPtr.Size == 4)
                Let86();
            else
                Let64();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Let86()
        {
            InitializeX86();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Let64()
        {
            InitializeX64();
        }
    }
}
