/*
 * Extends the command list this client module exposes. The override takes the commands the base
 * module returns and appends five more, each a ClientCommand built from a command name and a
 * dotted identifier string. No other state is involved, so the result depends only on what the
 * base list holds.
 */
using System.Collections.Generic;
using RaldaVia.Client;
using WELTELIN.Client;
using RaldaVia.Client.Win32;
using System.Data.SqlClient;
using System.Data.Common;

using RaldaVia.Expressions.Operands;
using RaldaVia.Expressions;

using IXRARIX.Entities.PersonLibrary;
using IXRARIX.Entities.EHR;
using RaldaVia.Entities.Library.Types;
using IXRARIX.Entities.Billing;
using IXRARIX.Entities.MedicalExpertise;
using RaldaVia.Client.View;
using RaldaVia.Entities.Operations;
using RaldaVia.WinForms.Controls;
using RaldaVia.WinForms;
using IXRARIX.Entities.Restriction;
using MedicalPlansImport.Client;
using IXRARIX.Client.Nsi.MedicalPlan;
using RaldaVia.Client.CommandManagers;
using RaldaVia.Entities.Library;

using System.Collections.Concurrent;
using IXRARIX.Entities.Insurance;
using IXRARIX.Entities.WeltelinAddressLibrary;
using IXRARIX.Entities.BaseTypes;
using IXRARIX.Entities.Diagnostic;
using IXRARIX.Entities.Dispensary;
using System.Windows.Forms;
using IXRARIX.Client.Medical;
using MedicalLibrary.Client;
using IES.Crosscheck.Common;
using IXRARIX.Client.HealthCard.Common;
using IXRARIX.Entities.Nsi;
using IXRARIX.Entities.Parameter.User;
using IXRARIX.Entities.Parameter;
using RaldaVia.Client.Controls;
using IXRARIX.Client.SK;
using IXRARIX.Entities.T2;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using IXRARIX.Entities.TFOMSImport;
using IES.Crosscheck.Administration;

namespace IXRARIX.Client
{
    /// <summary>
    /// Главный класс клиентского модуля
    /// </summary>
    class MedicalExpertiseClientModule : ClientModuleBase, IIGenericReport, IIContractInfoReport, IIGameFormClientModule
    {
        /// <summary>
        /// Клиентские команды модуля
        /// </summary>
        /// <returns>список команд</returns>
        public override List<ClientCommand> GetCommands()
        {
            // Starting from the base list keeps the inherited commands and puts them ahead of this
            // module's own; building a new list here would drop them.
            List<ClientCommand> result = base.GetCommands();



            // The add and drop re-expertise commands share one identifier string. List.Add does no
            // duplicate check, so adding a name twice would list it twice.
            result.Add(new ClientCommand("AddToReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new ClientCommand("DropFromReExpertise", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Each of the three error-deletion commands that follow carries a different identifier
            // string.
            result.Add(new ClientCommand("DeleteMedicalRequestItemErrors", "IES.MEDICAL_REQUEST_ITEM"));
            result.Add(new ClientCommand("DeleteMedicalRequestSubItemErrors", "IES.MEDICAL_REQUEST_SUBITEM"));
            result.Add(new ClientCommand("DeleteSankPreviewMedicalError", "IES.MEDICAL_ERROR"));
            


            // The list object returned is the one the base call produced, now holding five more
            // entries.
            return result;
        }
    }
}
