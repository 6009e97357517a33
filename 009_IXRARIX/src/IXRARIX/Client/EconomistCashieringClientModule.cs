/*
 * Adds the "Раскассировать" command to IXRARIX.OMS_SCHET objects in the "operator" context, and
 * binds this module's two processes to that type. The IsCasheringBySmo company setting decides
 * which process the command starts, and it is read from the first settings item on every call.
 * OnProcess handles only COMMAND_OPEN_FORM and marks that process as not sent to the server.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.UI.Common;
using GEst.Client;
using IXRARIX.Entities;

namespace IXRARIX.Client
{
    internal class EconomistCashieringClientModule : ClientModuleBase, IObjectCommandsProvider
    {
        public override List<XProcessBinding> OnDefineProcesses()
        {
            var processes = base.OnDefineProcesses();

            // Both processes are bound to the same object type, and DefineCommands picks which one
            // the command launches.
            processes.Add(new XProcessBinding(EconomistCashiering, "IXRARIX.OMS_SCHET"));
            processes.Add(new XProcessBinding(CasheringBySMO, "IXRARIX.OMS_SCHET"));

            return processes;
        }
        public void DefineCommands(CommandSchemaCollection collection,
                XBusinessObject bo,
                string context,
                ObjectCommandRequestTypeEnum requestType
            )
        {
            // The first company settings item is taken as the current one, so the holder must
            // return at least one item.
            COMPANY_SETTINGS Settings = CompanySettingsHolder.CurrentHolder.GetItems()[0];

            // Commands are offered only for IXRARIX.OMS_SCHET objects in the "operator" context,
            // and any other object or context gets none here.
            if (bo.Description.Name.Equals("IXRARIX.OMS_SCHET") && context == "operator")
            {
                var schet = (OMS_SCHET)bo;
                // A null setting counts as false, so this branch runs only when the flag is set
                // and true. It adds the CasheringBySMO command for menu and non-menu requests
                // alike.
                if (!Settings.IsCasheringBySmo.IsNull() && Settings.IsCasheringBySmo.IsTrue())
                {
                    if (requestType == ObjectCommandRequestTypeEnum.Menu)
                    {
                        collection.AddCommand(CommandFactory.Create("Раскассировать", CasheringBySMO), null, null);
                    }
                    else
                    {
                        collection.AddCommand(CommandFactory.Create("Раскассировать", CasheringBySMO), null, null);
                    }
                }
                else
                {
                    // Without the SMO flag the menu always shows EconomistCashiering. Other
                    // request types show it only while the object's PLAT is null, so once PLAT is
                    // filled the command disappears outside the menu.
                    if (requestType == ObjectCommandRequestTypeEnum.Menu)
                    {
                        collection.AddCommand(CommandFactory.Create("Раскассировать", EconomistCashiering), null, null);
                    }
                    else
                    {
                        if (schet.PLAT == null)
                            collection.AddCommand(CommandFactory.Create("Раскассировать", EconomistCashiering), null, null);
                    }
                }
            }
        }

        public override void DefineCommands(CommandSchemaCollection commands, System.Collections.Hashtable features)
        {
        }

        public override void OnProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            XBusinessObject Parent = null;
            // Parent stays null when the process object is not an XBusinessObject.
            if (process.Object is XBusinessObject)
            {
                Parent = (XBusinessObject)process.Object;
            }

            if (process.Name == "COMMAND_OPEN_FORM")
            {
                IForm form = null;

                if (form != null)
                {
                    form.Data = Parent;
                    form.SchemaComponent = this;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
                // Setting SendOnServer to false stops COMMAND_OPEN_FORM from being sent to the
                // server.
                process.SendOnServer = false;
            }
        }
    }
}
