using WELTELIN.Client;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using Process = IXRARIX.Entities.Process;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        /// <summary>
        /// Проверить доступ клиентского модуля "Экспертиза"
        /// </summary>
        public bool CanLoad()
        {
            // Access is decided entirely by Utils.TryClientModuleAccess; this method only returns
            // its result.
            return Utils.TryClientModuleAccess();
        }

        /// <summary>
        /// Checks by the module key "IES" / "MedicalExpertiseClientModule", so the strings must
        /// stay the same as the names used at registration.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new GModuleDesc("IES", "MedicalExpertiseClientModule"));
        }
    }
}
