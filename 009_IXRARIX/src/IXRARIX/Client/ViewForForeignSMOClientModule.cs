/*
 * Opens client forms for the OMS_SCHET family of entities and for TEMP_SCHET.
 * GetProcessDescriptions declares five entity names under COMMAND_OPEN_FORM. DoProc maps each of
 * those names to its form class and passes the form back in a child process. DefineCommands gives
 * copy and delete group commands to any business object. DefineUICommands adds nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AccessModel;
using CommandModel;
using EntityModel;
using ModuleContracts;
using ProcessModel;

namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : RaldaVia.Client.ClientModuleBase, IDefinitionCustomUICommandsModule
    {
        public override void DefineUICommands(ClientCommandCollection commands, Hashtable features)
        {
        }

        public override List<ProcessDescription> GetProcessDescriptions()
        {
            List<ProcessDescription> descriptions = base.GetProcessDescriptions();

            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.OMS_SCHET"));
            descriptions.Add(new ProcessDescription("COMMAND_OPEN_FORM", "IES.TEMP_SCHET"));

            return descriptions;
        }

        public override void DoProc(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            BusinessObject context = process.GetParameter("Context") as BusinessObject;
            BusinessObject entity = null;

            // When the process object is not a BusinessObject, entity stays null, so no form
            // opens, and the request is still kept on the client.
            if (process.Object is BusinessObject)
            {
                entity = (BusinessObject)process.Object;
            }

            // For any other process name, nothing is done and SendOnServer is left as it was.
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                GEst.UI.Common.IForm form = null;

                if (entity != null)
                {
                    switch (entity.Description.Name)
                    {
                        case "IES.OMS_SCHET_ZAP":
                            form = new SchetZapForm();
                            break;
                        case "IES.OMS_SCHET_SLUCH":
                            form = new OmsSchetSluchForm();
                            break;
                        case "IES.OMS_SCHET_USL":
                            form = new SchetUslForm();
                            break;
                        // TEMP_SCHET and OMS_SCHET share one form class.
                        case "IES.TEMP_SCHET":
                        case "IES.OMS_SCHET":
                            form = new SchetForm();
                            break;
                    }
                }

                if (form != null)
                {
                    form.Data = entity;
                    form.SchemaComponent = this;

                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }

                // This is set for every open-form request, even one whose entity name matched no
                // case.
                process.SendOnServer = false;
            }
        }

        public void DefineCommands(ClientCommandCollection collection, BusinessObject bo, string context, AccessRight requestType)
        {
            // These are added without checking the object type, context or requested right, unlike
            // the patient module, which limits them to its own entities.
            collection.Add(BusinessObject.GroupCommandCreateCopy);
            collection.Add(BusinessObject.GroupCommandDelete);

        }
    }
}
