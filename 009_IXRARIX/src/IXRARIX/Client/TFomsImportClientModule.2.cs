/*
 * Adds client-side commands for importing stop lists and processing protocols, and handles the
 * open-form and stop-list unload callbacks for them. LoadCommands puts two edit commands under one
 * category, and GetCallbackRequests registers the entity and process pairs that ProcessCallback
 * then dispatches on. When a new STOP_LIST or REP_LIST object is opened, ProcessCallback asks for
 * a file and queues an import process instead of showing a form. Existing objects get their own
 * form. For STOP_LIST objects, AddPropertyEditCommands adds an unload command that reaches the
 * default branch, which looks up an output folder and writes the generated file there.
 */
namespace IXRARIX.Client
{
    using ComponentsLibrary;
    using Expressions;
    using GEst.UI.Common;
    using IXRARIX.Entities;
    using IXRARIX.Processes;
    using System;
    using System.Windows.Forms;
    using RaldaVia.Client;
    using RaldaVia.Client.ModuleSystem;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    public class TFomsImportClientModule : ClientModuleBase, IEntitiesClientModule
    {

        public override void LoadCommands(ClientModuleCommandCollection commands, System.Collections.Hashtable features)
        {

            // Both commands below go into this one category, created by name on the collection
            // passed in.
            ClientModuleCommandCollection typeSharingPart1 = commands.AddCommandCategory("Загрузка данных из ФОМС");

            // EntityName picks the entity the command targets; the same names are matched by the
            // inner switch of ProcessCallback.
            var comm = new EntityEditCommand()
            {
                Title = "Загрузка стоп-листов",
                EntityName = "IES.STOP_LIST",
                LeadToEntityInEditMode = true
            };
            typeSharingPart1.Add(ClientModuleCommandRefAdapter.ConvertCommand(comm));

            comm = new EntityEditCommand()
            {
                Title = "Загрузка протоколов",
                EntityName = "IES.REP_LIST",
                LeadToEntityInEditMode = true
            };
            typeSharingPart1.Add(ClientModuleCommandRefAdapter.ConvertCommand(comm));


        }
        public override System.Collections.Generic.List<ModuleCallbackRequest> GetCallbackRequests()
        {
            // Starts from the base list so base-class requests are kept. The four open-form pairs
            // match the cases of the inner switch in ProcessCallback, and the last pair routes
            // StopListUnLoad for stop lists to its default branch.
            var requests = base.GetCallbackRequests();
            requests.Add(new ModuleCallbackRequest("COMMAND_OPEN_FORM","IES.STOP_LIST"));
            requests.Add(new ModuleCallbackRequest("COMMAND_OPEN_FORM","IES.REP_LIST"));
            requests.Add(new ModuleCallbackRequest("COMMAND_OPEN_FORM", "IES.REP_LIST_ITEM"));
            requests.Add(new ModuleCallbackRequest("COMMAND_OPEN_FORM", "IES.PACKED_POLICY_LINK"));
            requests.Add(new ModuleCallbackRequest(StopListUnLoad, "IES.STOP_LIST"));
            return requests;
        }
        public override void ProcessCallback(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Stays null when the process carries something other than a BusinessObject, and the
            // open-form case then adds no process or form.
            BusinessObject currentBo = null;
            if (process.Object is BusinessObject)
            {
                currentBo = (BusinessObject)process.Object;
            }


            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    GEst.UI.Common.IForm form = null;
                    if (currentBo!=null)
                    {
                        // Upper-casing makes the entity-name match independent of case, so
                        // "ies.stop_list" still lands in the first case.
                        switch (currentBo.GetCommonEntityType().EntName.ToUpper())
                        {
                            case "IES.STOP_LIST":
                                // A new, unsaved stop list is filled by importing a file, while an
                                // existing one is shown in StopListForm.
                                if (currentBo.IsNewObject())
                                {
                                    using (var dialog = new OpenFileDialog())
                                    {
                                        dialog.Filter = "Xml файл (STOP_LIST) (*.xml)|*.xml";
                                        dialog.Multiselect = false;
                                        if (dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            var fileData = System.IO.File.ReadAllBytes(dialog.FileName);
                                            // The whole file is read into memory and passed with
                                            // isZip false, since only XML is offered in this
                                            // dialog.
                                            process.Add(ImportTFOMSXmlFilesProcess.Create(currentBo, fileData, false, dialog.FileName));
                                        }
                                    }
                                }
                                else
                                {
                                    form = new StopListForm();
                                }
                                break;

                            case "IES.REP_LIST":
                                if (currentBo.IsNewObject())
                                {
                                    using (var dialog = new OpenFileDialog())
                                    {
                                        dialog.Filter = "Xml файл (Протокол обработки) (*.xml)|*.xml|Zip файл (FLK) (*.zip)|*.zip";
                                        dialog.Multiselect = false;
                                        if (dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            var fileData = System.IO.File.ReadAllBytes(dialog.FileName);
                                            // The extension is lower-cased before it is compared,
                                            // so "FLK.ZIP" gives ".zip" and isZip true. Any other
                                            // extension is passed as XML.
                                            var ext = System.IO.Path.GetExtension(dialog.FileName).ToLower();
                                            var isZip = ext == ".zip";
                                            process.Add(ImportTFOMSXmlFilesProcess.Create(currentBo, fileData, isZip, dialog.FileName));
                                        }
                                    }
                                }
                                else
                                {
                                    form = new RepListForm();
                                }
                                break;

                            case "IES.REP_LIST_ITEM":
                                form = new RepListItemForm();
                                break;

                            case "IES.PACKED_POLICY_LINK":
                                // The cast assumes objects of this entity are PACKED_POLICY_LINK
                                // instances. The subquery filter is applied so that InsuredPolicy
                                // can be read, and no edit process is added when it stays null.
                                var li = (PACKED_POLICY_LINK)currentBo;
                                li.AddFilter(new SubEntityInFilter(PACKED_POLICY_LINK.sipInsuredPolicy));
                                li.ApplyForQuery();

                                if (li.InsuredPolicy != null)
                                {
                                    process.Add(ClientProcesses.EntityEdit(li.InsuredPolicy,true));
                                }
                                break;
                        }
                    }
                    // Only the existing-object branches and REP_LIST_ITEM set a form; the
                    // file-import branches add their own process instead.
                    if (form != null)
                    {
                        form.Data = currentBo;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                    // Set on every path through this case, including when currentBo is null or the
                    // dialog was cancelled.
                    process.SendOnServer = false;
                    break;

                default:
                    if (process.Name == StopListUnLoad)
                    {
                        // Takes the first value of the company settings and stops at the first
                        // queue whose entity type is IES.POLICY_PACK. Its trimmed Output becomes
                        // the StopListUnLoadPath parameter on the head process, and nothing is set
                        // when no queue matches.
                        foreach (INTEGRATION_QUEUE queue in CompanySettingsHolder.CurrentHolder.GetValues()[0].IntegrationQueues)
                        {
                            if (queue.EntityType != null && queue.EntityType.EntName.TrimSafe() == "IES.POLICY_PACK")
                            {
                                process.GetHeadProcess().SetParameterValue("StopListUnLoadPath", queue.Output.TrimSafe());
                                break;
                            }
                        }

                        var stopList = (STOP_LIST)currentBo;
                        int count;
                        // The helper returns count alongside the path, and remaining is
                        // decremented once for the file written below.
                        var path = Utils.GetPathParamFromProcess(process, "StopListUnLoadPath", out count);
                        var remaining = count;
                        if (path != string.Empty)
                        {
                            remaining--;
                            var stopListFile = StopListProcess.CreateStopListFile(stopList);
                            // CreateStopListFile returns a pair: its Key is the file name under
                            // path and its Value holds the bytes written. WriteAllBytes overwrites
                            // any file of the same name.
                            System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, stopListFile.Key), stopListFile.Value);
                            // Traced: count 1 gives remaining 0 and the message with the count,
                            // count 0 gives -1 and the single-list message, and count 2 gives 1
                            // and no message.
                            if (remaining == 0)
                            {
                                MessageBox.Show("Успешно выгружено " + count + " стоп-листов!", "Выгрузка стоп-листов");
                            }
                            if (remaining == -1)
                            {
                                MessageBox.Show("Стоп-лист выгружен успешно!", "Выгрузка стоп-листа");
                            }
                        }
                        process.SendOnServer = false;
                    }
                    break;

            }
        }

        public void AddPropertyEditCommands(ClientModuleCommandCollection collection, BusinessObject bo, string context, UserRequestType requestType)
        {
            // Limits the unload command to STOP_LIST objects, matching the cast to STOP_LIST in
            // the unload branch of ProcessCallback.
            if (bo is STOP_LIST)
            {
                collection.Add(ClientModuleCommandRefAdapter.ConvertCommand(ClientModuleCommand.InfoClient("Выгрузить стоп-лист", StopListUnLoad)));
            }

        }
    }
}
