/*
 * Opens edit forms for invoice-related data objects on the client, and removes the history
 * navigation panels from every command collection it is asked to define. GetProcessKeys declares
 * the five data names handled under COMMAND_OPEN_FORM. Prepare maps each object's data name to a
 * form, gives the form the object and queues a follow-up open process. InitializeModule registers
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;


namespace IXRARIX.Client
{
    class ViewForForeignSMOClientModule : ClientModuleBase, IClientModule, IContextCommandProvider
    {

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }

        #region IClientModule Members

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET"));
            result.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.TEMP_SCHET"));

            return result;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            Hashtable context = process.GetParameter("Context") as Hashtable;
            GEst.Common.BaseObject bo = null;
            // A process object that is not a BaseObject leaves bo null, so no form is opened but
            // SendOnServer is still cleared.
            if(process.Object is GEst.Common.BaseObject)
                bo = process.Object as GEst.Common.BaseObject;

            // Other process names pass through untouched, and their SendOnServer value is left as
            // it was.
            if (process.Name == "COMMAND_OPEN_FORM")
            {
                GEst.UI.Common.IForm form = null;
                if (bo != null)
                {
                    switch (bo.DataName)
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
                        // Temporary and regular invoices fall through to the same SchetForm.
                        case "IES.TEMP_SCHET":                            
                        case "IES.OMS_SCHET":
                            form = new SchetForm();
                            break;
                    }
                }

                if (form != null)
                {
                    form.Data = bo;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }

                process.SendOnServer = false;
            }
            
        }

        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // There is no type check here, unlike the patient module, so the panels are removed
            // for any object, including null.
            collection.RemoveByName(TablePanels.HistoryForwardPanel);
            collection.RemoveByName(TablePanels.HistoryBackPanel);
        }

        #endregion
    }
}
