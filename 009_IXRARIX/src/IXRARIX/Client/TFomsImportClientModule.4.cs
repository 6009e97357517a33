/*
 * Registers and handles the client-side actions for loading stop lists and processing protocols
 * from XML or ZIP files, and for unloading a stop list to disk. InitializeModule puts two list
 * commands under an existing menu folder. GetBoActionsList declares the entity types this module
 * answers for, and ProcessBoAction dispatches on the process name. Opening a new stop list or
 * protocol asks for a file and queues an import process with its bytes, while opening an existing
 * one shows its form. ProcessContextMenu adds the unload command for stop lists, which
 * ProcessBoAction handles under the StopListUnLoad name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using IXRARIX.Client;
using IXRARIX.Common;
using IES.UI;
using RaldaVia.Common;
using RaldaVia.Common.Meta;
using IXRARIX.Entities;
using RaldaVia.Entities;
using RaldaVia.Entities.Common;

namespace IXRARIX.Client
{
    public partial class TFomsImportClientModule : ClientModuleBase, IClientModule
    {
        public override void InitializeModule(BoActionsCollection commands, Hashtable features)
        {
            // Both list commands below are added inside this existing folder, which is found by
            // its menu path.
            var _folderCmd = commands.GetCommand("Загрузка данных из ФОМС");
            
            var _catCmd = new ListOpenCommand
            {
                CmdName = "Загрузка стоп-листов",
                BoType = "IES.STOP_LIST",
                ShowCmd = true
            };
            _folderCmd.Add(new RaldaVia.Common.Command(_catCmd));

            _catCmd = new ListOpenCommand
            {
                CmdName = "Загрузка протоколов",
                BoType = "IES.REP_LIST",
                ShowCmd = true
            };
            _folderCmd.Add(new RaldaVia.Common.Command(_catCmd));

        }

        public override List<BoAction> GetBoActionsList()
        {
            var res = base.GetBoActionsList();
            // Each entry ties a process name to an entity type. The four open-form entries match
            // the entity types handled in the COMMAND_OPEN_FORM switch below, and the last entry
            // routes the context-menu unload command for stop lists.
            res.Add(new BoAction("COMMAND_OPEN_FORM", "IES.STOP_LIST"));
            res.Add(new BoAction("COMMAND_OPEN_FORM", "IES.REP_LIST"));
            res.Add(new BoAction("COMMAND_OPEN_FORM", "IES.REP_LIST_ITEM"));
            res.Add(new BoAction("COMMAND_OPEN_FORM", "IES.PACKED_POLICY_LINK"));
            res.Add(new BoAction(StopListUnLoad, "IES.STOP_LIST"));
            return res;
        }

        public override void ProcessBoAction(Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // bo is null when the process object is not a business object, and the open-form
            // branch then opens nothing.
            var bo = process.Object as RaldaVia.Entities.Common.BusinessObject;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    GEst.UI.Common.IForm frm = null;
                    if (bo != null)
                    {
                        string entType = bo.Entity.FullName();
                        switch (entType)
                        {
                            case "IES.STOP_LIST":
                                // A new stop list has no data yet, so instead of a form the user
                                // picks one XML file and its bytes are passed to an import
                                // process. An existing stop list opens StopListForm.
                                if (bo.IsNew())
                                {
                                    using (var fd = new System.Windows.Forms.OpenFileDialog())
                                    {
                                        fd.Filter = "Xml файл (STOP_LIST) (*.xml)|*.xml";
                                        fd.Multiselect = false;
                                        if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                        {
                                            byte[] fileData = System.IO.File.ReadAllBytes(fd.FileName);
                                            // The false argument marks the data as not zipped,
                                            // matching this dialog's filter, which offers only
                                            // XML.
                                            process.Add(IXRARIX.Processes.ImportTFOMSXmlFilesProcess.Create(bo, fileData, false, fd.FileName));
                                        }
                                    }
                                }
                                else frm = new StopListForm();
                                break;
                            case "IES.REP_LIST":
                                if (bo.IsNew())
                                {
                                    using (var fd = new System.Windows.Forms.OpenFileDialog())
                                    {
                                        fd.Filter = "Xml файл (Протокол обработки) (*.xml)|*.xml|Zip файл (FLK) (*.zip)|*.zip";
                                        fd.Multiselect = false;
                                        if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                        {
                                            byte[] fileData = System.IO.File.ReadAllBytes(fd.FileName);
                                            // Lowering the extension makes "FILE.ZIP" count as an
                                            // archive too. The import receives true only for
                                            // ".zip", so an XML protocol is passed as false.
                                            string extent = System.IO.Path.GetExtension(fd.FileName).ToLower();
                                            process.Add(IXRARIX.Processes.ImportTFOMSXmlFilesProcess.Create(bo, fileData, extent == ".zip", fd.FileName));
                                        }
                                    }
                                }
                                else frm = new RepListForm();
                                break;
                            case "IES.REP_LIST_ITEM":
                                frm = new RepListItemForm();
                                break;
                            case "IES.PACKED_POLICY_LINK":
                                // The cast relies on the entity full name just matched. The link
                                // has no form of its own: its insured policy is loaded as a child
                                // data set and, when present, that policy's form is opened
                                // instead. frm stays null, so no second form is queued.
                                PACKED_POLICY_LINK p = (PACKED_POLICY_LINK)bo;
                                p.SetDataSet(new DataSetDefinition(PACKED_POLICY_LINK.sipInsuredPolicy));
                                p.LoadChildrenData();
                                if (p.InsuredPolicy != null)
                                {
                                    process.Add(ObjectOpener.OpenForm(p.InsuredPolicy, true));
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Only the stop list, protocol and protocol item branches set frm. The form
                    // receives the business object as its data before it is queued as a nested
                    // open-form process.
                    if (frm != null)
                    {
                        frm.Data = bo;
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
                    }
                    // This is set for every open-form call, including calls where only a file was
                    // chosen or nothing was opened.
                    process.SendOnServer = false;
                    break;
                
                case "COMMAND_OPEN_LIST":
                    break;
                case StopListUnLoad:
                    foreach (IXRARIX.Entities.INTEGRATION_QUEUE qItem in IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.Items()[0].IntegrationQueues)
                    {
                        if (qItem.EntityType != null && qItem.EntityType.EntName.AsString() == "IES.POLICY_PACK")
                        {
                            // The output path of the first integration queue for IES.POLICY_PACK
                            // is stored on the head process so that the path lookup below can read
                            // it. If no queue matches, nothing is stored here.
                            process.GetHeadProcess().SetParameterValue("StopListUnLoadPath", qItem.Output.AsString());
                            break;
                        }
                    }
                    IXRARIX.Entities.STOP_LIST sl = (IXRARIX.Entities.STOP_LIST)bo;
                    int allSLcount;
                    // This reads that path back together with a count returned through allSLcount.
                    // An empty path skips writing and messages entirely.
                    var path = Utils.GetPathParamFromProcess(process, "StopListUnLoadPath", out allSLcount);
                    var slCount = allSLcount;
                    if (path != String.Empty)
                    {
                        // The count is decreased once per call and only selects the message. With
                        // allSLcount 1, slCount becomes 0 and the total message shows. With 0, it
                        // becomes -1 and the single-list message shows. With 3, it becomes 2 and
                        // no message appears.
                        slCount--;
                        var stopListFile = IXRARIX.Processes.StopListProcess.CreateStopListFile(sl);
                        // The file name comes from the pair's Key and the contents from its Value.
                        // An existing file of that name in the folder is overwritten.
                        System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, stopListFile.Key), stopListFile.Value);
                        if (slCount == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Успешно выгружено " + allSLcount.ToString() + " стоп-листов!", "Выгрузка стоп-листов");
                        }
                        if (slCount ==-1)
                        {
                            System.Windows.Forms.MessageBox.Show("Стоп-лист выгружен успешно!", "Выгрузка стоп-листа");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                default:
                    break;
            }
        }

        public void ProcessContextMenu(BoActionsCollection collection, RaldaVia.Entities.Common.BusinessObject bo, string context, RequestType requestType)
        {
            // The unload command is offered for every stop list, whatever the context or request
            // type.
            if (bo is STOP_LIST)
            {
                collection.Add(new GEst.UI.Common.Command("Выгрузить стоп-лист", StopListUnLoad));
            }
        }
    }
}
