using System.Runtime.CompilerServices;
using System.Windows.Forms;

using RaldaVia.Client;
using RaldaVia.SDProcessing;
using RaldaVia.Entities;

using IXRARIX.Entities;

namespace IXRARIX.Client
{
    /// <summary>
    /// NoInlining makes every IsLoaded read call the getter rather than letting the JIT inline it.
    /// </summary>
    partial class MedicalExpertiseComplaintsClientModule : ClientModuleBase, IModuleLoader
    {
        /// <summary>
        /// Проинициализирован ли модуль?
        /// </summary>
        public static bool IsLoaded { [MethodImpl(MethodImplOptions.NoInlining)] get; }
    }
}
