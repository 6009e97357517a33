/*
 * Registers two cashiering commands for IXRARIX.OMS_SCHET objects and offers one of them in the
 * "operator" context, depending on a flag in the first company's settings. RequestModuleObjects
 * binds the EconomistCashiering and CasheringBySMO command names to that entity type.
 * CreateCommand offers CasheringBySMO when IsCasheringBySmo is true. Otherwise it offers
 * EconomistCashiering, which for non-menu requests appears only when the record's PLAT is null.
 * ExecuteProcess handles COMMAND_OPEN_FORM by keeping it on the client.
 */
using GEst.Client.ClientModules;
using GEst.Client.UI.PresentationLogic;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common.Expressions;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using System.Xml.XPath;
using System.Xml.Schema;

namespace IXRARIX.Client
{
    internal class EconomistCashieringClientModule : ClientModuleBase, ICommandCreator
    {
        #region ClientModuleBase
        public override void RefreshMetadata(CommandCollection commands, System.Collections.Hashtable features)
        {
        }

        public override List<ModuleObjectRequestResult> RequestModuleObjects()
        {
            // Starts from the base list so that registrations made by ClientModuleBase are kept;
            // both added entries bind to the same entity type name.
            List<ModuleObjectRequestResult> requestResults = base.RequestModuleObjects();
            requestResults.Add(new ModuleObjectRequestResult(EconomistCashiering, "IXRARIX.OMS_SCHET"));
            requestResults.Add(new ModuleObjectRequestResult(CasheringBySMO, "IXRARIX.OMS_SCHET"));
            return requestResults;
        }

        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            RaldaVia.Entities.IEntityObject schet = null;
            // The process object is cast only when it is an IEntityObject; otherwise schet stays
            // null.
            if (process.Object is RaldaVia.Entities.IEntityObject)
            {
                schet = (RaldaVia.Entities.IEntityObject) process.Object;
            }

            if (process.Name == "COMMAND_OPEN_FORM")
            {
                IForm form = null;
                if (form != null)
                {
                    form.Data = schet;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
                // Clearing SendOnServer keeps COMMAND_OPEN_FORM from being sent to the server.
                process.SendOnServer = false;
            }

        }
        #endregion //ClientModuleBase

        public void CreateCommand(GEst.UI.Common.CommandCollection collection, RaldaVia.Entities.IEntityObject bo, string context, CommandRequestType requestType)
        {
            // Settings come from the first company in the current holder, so an empty Companies
            // list would throw here.
            IXRARIX.Entities.COMPANY_SETTINGS sett = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.Companies[0];
                
            // Commands are added only for OMS_SCHET objects in the "operator" context; any other
            // type or context leaves the collection unchanged.
            if (bo.TypeName.Equals("IXRARIX.OMS_SCHET") && context == "operator")
            {
                OMS_SCHET o = (OMS_SCHET)bo;
                // A null IsCasheringBySmo counts as false and falls through to the
                // EconomistCashiering branch.
                if (sett.IsCasheringBySmo.HasValue && sett.IsCasheringBySmo.Value)
                {
                    if (requestType == CommandRequestType.Menu)
                    {
                        collection.Add(CommandHelper.GetCommand("Раскассировать", CasheringBySMO), null, null);
                    }
                    else
                    {
                        collection.Add(CommandHelper.GetCommand("Раскассировать", CasheringBySMO), null, null);
                    }

                }
                else
                {
                    if (requestType == CommandRequestType.Menu)
                    {
                        collection.Add(CommandHelper.GetCommand("Раскассировать", EconomistCashiering), null, null);
                    }
                    else if (o.PLAT == null)
                    {
                        collection.Add(CommandHelper.GetCommand("Раскассировать", EconomistCashiering), null, null);
                    }
                }
            }
        }


    }

}
