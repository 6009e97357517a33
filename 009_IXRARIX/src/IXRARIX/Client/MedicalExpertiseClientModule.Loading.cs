/*
 * Gives the module's load check and a static check of whether it has already been loaded.
 */
using WELTELIN.Client;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule
    {
        /// <summary>
        /// Проверить доступ клиентского модуля "Экспертиза"
        /// </summary>
        public bool CanLoad()
        {
            return GEst.Client.Utils.TryClientModuleAccess();
        }

        /// <summary>
        /// Asks ClientModulesProcessor by the component key ("IES",
        /// "MedicalExpertiseClientModule"), so the answer depends on the registered key, not on
        /// this instance.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "MedicalExpertiseClientModule"));
        }
    }
}
