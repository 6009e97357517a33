/*
 * Defines a client module, derived from ClientModuleBase and implementing IModuleLoader, with a
 * static read-only IsLoaded flag whose getter the JIT never inlines.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using RaldaVia.Client;
using RaldaVia.SDProcessing;
using RaldaVia.Entities;

using IXRARIX.Entities;

namespace IXRARIX.Client
{
    /// <summary>
    /// With no access modifier, this class is internal to its assembly.
    /// </summary>
    class JobExecutorClientModule : ClientModuleBase, IModuleLoader
    {
        /// <summary>
        /// Проинициализирован ли модуль?
        /// </summary>
        public static bool IsLoaded { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
