/*
 * Offers a cashiering command for IES.OMS_SCHET objects in the operator context and registers the
 * two process names that command can start. GetProcessKeys pairs each name with IES.OMS_SCHET,
 * DefineCommands picks which one to offer from a company setting, and Prepare keeps form-opening
 * requests on the client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IXRARIX.Client
{
    class EconomistCashieringClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        const string EconomistCashiering = "EconomistCashiering";
        const string CasheringBySMO = "CasheringBySMO";

        /// <summary>
        /// Nothing is registered at start-up; the cashiering commands appear only through
        /// DefineCommands.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey(EconomistCashiering, "IES.OMS_SCHET"));
            list.Add(new ProcessKey(CasheringBySMO, "IES.OMS_SCHET"));
            return list;
        }
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Only form-opening requests are kept off the server; every other process passes
            // through unchanged.
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                process.SendOnServer = false;
            }

        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo.DataName.Equals("IES.OMS_SCHET") && context == "operator")
            {
                // The cast runs before the setting is checked, so an object whose DataName matches
                // but is not an OMS_SCHET throws InvalidCastException on either branch.
                IXRARIX.Entities.OMS_SCHET vptable = (IXRARIX.Entities.OMS_SCHET)bo;
                // With the setting on, CasheringBySMO is offered for every request type, menu or
                // not, and PLAT is not consulted.
                if (IXRARIX.Entities.CompanySettingsProcess.GetBoolParamValue("IsCasheringBySmo"))
                {
                    if (requestType == GEst.CommandsRequestType.Menu)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Раскассировать", CasheringBySMO), null, null);
                    }
                    else
                    {

                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Раскассировать", CasheringBySMO), null, null);

                    }
                }
                else
                {
                    // Without the setting, menus always get EconomistCashiering, while other
                    // request types get it only while PLAT is null.
                    if (requestType == GEst.CommandsRequestType.Menu)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Раскассировать", EconomistCashiering), null, null);
                    }
                    else if (vptable.PLAT == null)
                    {
                        collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Раскассировать", EconomistCashiering), null, null);
                    }
                }
            }
        }

    }
}
