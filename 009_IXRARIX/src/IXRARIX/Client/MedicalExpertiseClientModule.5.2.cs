using WELTELIN.Client;
using GEst.Bo.CdTable;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Data;
using GEst.Expression;
using GEst.Xml;
using IXRARIX.Entities;
using Plugin;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing.Data;
using RaldaVia.WinForms;
using Process = IXRARIX.Entities.Process;
using GEst.Bo.L2Nr;
using GEst.Bo.NotificationNec;
using GEst.Bo.Notification;
using GEst.Client.UISystem.InfoPanels;
using GEst.Client.UISystem;
using GEst.Bo.FieldsRoleView;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        /// <summary>
        /// Проверить доступ клиентского модуля "Экспертиза"
        /// </summary>
        public bool CheckAccess()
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
