/*
 * Registers menu commands and processes for stop-list and protocol entities, then handles those
 * processes on the client. For a new stop list or protocol, opening the form asks the user to pick
 * a file instead, reads its bytes and queues an import process. Existing objects get their own
 * forms, and a packed policy link opens its linked insured policy. The unload process finds an
 * output folder in the company's integration queues, writes the generated stop-list file there and
 * reports success. The form-opening and unload branches set SendOnServer to false so the process
 * is not sent on to the server.
 */
using PriteTra.Entities;
using PriteTra.UI.Common;
using PriteTra.Utils.DataAccess;
using PriteTra.Utils.Metadata;
using IXRARIX.Client.Services.SmartCardsReader;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RaldaVia.Client;
using RaldaVia.Client.Processes;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms;

namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль для загрузки данных ЗЛ и СП из ФОМС посредством файлов
    /// </summary>
    public partial class TFomsImportClientModule : ClientModuleBase, IDefineCommand
    {
        /// <summary>
        /// Adds two commands under the "Загрузка данных из ФОМС" menu, one for IES.STOP_LIST and
        /// one for IES.REP_LIST, both with UniteObjectsCtx set.
        /// </summary>
        public override void DefineCommands(RaldaVia.Client.CommandDeclaration.Text.CommandsList commands, Hashtable features)
        {
            RaldaVia.Client.CommandDeclaration.Text.Edit edit = commands.Edit("Загрузка данных из ФОМС");
            edit.Add(new RaldaVia.Client.CommandDeclaration.CloneCommand()
            {
                CommandName = "Загрузка стоп-листов",
                EntityName = "IES.STOP_LIST",
                UniteObjectsCtx = true
            });
            edit.Add(new RaldaVia.Client.CommandDeclaration.CloneCommand()
            {
                CommandName = "Загрузка протоколов",
                EntityName = "IES.REP_LIST",
                UniteObjectsCtx = true
            });
        }

        /// <summary>
        /// Extends the base list so this module is registered for COMMAND_OPEN_FORM on four
        /// entities and for StopListUnLoad on IES.STOP_LIST; ProcessServerProcess below has a case
        /// for each of these.
        /// </summary>
        public override System.Collections.Generic.List<ClientModuleOwnerProcessDescription> GetProcesses()
        {
            System.Collections.Generic.List<ClientModuleOwnerProcessDescription> theList = base.GetProcesses();
            theList.Add(new ClientModuleOwnerProcessDescription("COMMAND_OPEN_FORM", "IES.STOP_LIST"));
            theList.Add(new ClientModuleOwnerProcessDescription("COMMAND_OPEN_FORM", "IES.REP_LIST"));
            theList.Add(new ClientModuleOwnerProcessDescription("COMMAND_OPEN_FORM", "IES.REP_LIST_ITEM"));
            theList.Add(new ClientModuleOwnerProcessDescription("COMMAND_OPEN_FORM", "IES.PACKED_POLICY_LINK"));
            theList.Add(new ClientModuleOwnerProcessDescription(StopListUnLoad, "IES.STOP_LIST"));
            return theList;
        }
        public override void ProcessServerProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            var context = process.GetParameter("Context");
            // bo stays null when process.Object is not a BusinessObject, and then the open-form
            // branch opens nothing.
            RaldaVia.Common.BusinessObject bo = null;
            if (process.Object is RaldaVia.Common.BusinessObject)
            {
                bo = (RaldaVia.Common.BusinessObject)process.Object;
            }

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        IForm form = null;
                        if (bo != null)
                        {
                            switch (bo.Description.Name)
                            {
                                case "IES.STOP_LIST":
                                    {
                                        // For a new stop list no form is opened: the user picks an
                                        // XML file, and its bytes are queued for import with the
                                        // zip flag false.
                                        if (bo.IsNew)
                                        {
                                            using (System.Windows.Forms.OpenFileDialog theFileDialog = new System.Windows.Forms.OpenFileDialog())
                                            {
                                                theFileDialog.Filter = "Xml файл (STOP_LIST) (*.xml)|*.xml";
                                                theFileDialog.Multiselect = false;
                                                if (theFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                                {
                                                    byte[] byteArrayFile = null;
                                                    // The whole file is read into memory, and a read
                                                    // error throws out of this method.
                                                    byteArrayFile = File.ReadAllBytes(theFileDialog.FileName);
                                                    process.Add(ImportTFOMSXmlFilesProcess.Create(bo, byteArrayFile, false, theFileDialog.FileName));
                                                }
                                            }
                                            // Leaving here keeps form null, so no form opens
                                            // afterwards, whether or not a file was chosen.
                                            break;
                                        }
                                        form = new StopListForm();
                                        break;
                                    }
                                case "IES.REP_LIST":

                                    // Existing protocols open RepListForm; new ones go through the
                                    // file dialog below.
                                    if (!bo.IsNew)
                                    {
                                        form = new RepListForm();
                                        break;
                                    }
                                    using (System.Windows.Forms.OpenFileDialog theFileDialog = new System.Windows.Forms.OpenFileDialog())
                                    {
                                        theFileDialog.Filter = "Xml файл (Протокол обработки) (*.xml)|*.xml|Zip файл (FLK) (*.zip)|*.zip";
                                        theFileDialog.Multiselect = false;
                                        if (theFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                        {
                                            byte[] byteArrayFile;
                                            byteArrayFile = File.ReadAllBytes(theFileDialog.FileName);
                                            // The extension is lower-cased before comparing, so
                                            // "flk.ZIP" gives ".zip" and the import is told the
                                            // bytes are an archive, while "report.xml" gives
                                            // false.
                                            var extension = Path.GetExtension(theFileDialog.FileName).ToLower();
                                            process.Add(ImportTFOMSXmlFilesProcess.Create(bo, byteArrayFile, extension == ".zip", theFileDialog.FileName));
                                        }

                                    }
                                    break;
                                case "IES.REP_LIST_ITEM":
                                    form = new RepListItemForm();
                                    break;

                                case "IES.PACKED_POLICY_LINK":
                                    {
                                        var packedPolicyLink = (PACKED_POLICY_LINK)bo;
                                        // The InsuredPolicy property is resolved and the link
                                        // refreshed before it is read; if the policy is still null
                                        // nothing is opened, and form stays null, so no second
                                        // open-form process is added.
                                        packedPolicyLink.ResolveObjectProperty(new ObjectPropertyList(PACKED_POLICY_LINK.sipInsuredPolicy));

                                        packedPolicyLink.Refresh();
                                        if (packedPolicyLink.InsuredPolicy != null)
                                        {
                                            process.Add(PriteTra.Processes.UI.OpenFormProcess.Create(packedPolicyLink.InsuredPolicy, true));
                                        }
                                    }
                                    break;
                            }

                        }
                        // form is only set for existing stop lists, existing protocols and
                        // protocol items; the form is bound to the object and to this module, then
                        // queued as a COMMAND_OPEN_FORM process.
                        if (form != null)
                        {
                            form.Data = bo;
                            form.SchemaComponent = this;
                            process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));


                        }
                        process.SendOnServer = false;
                        break;
                    }
                case "COMMAND_OPEN_LIST":
                    {
                        break;
                    }
                case StopListUnLoad:
                    {

                        // The first company settings value is scanned, and the first queue whose
                        // entity type name is IES.POLICY_PACK supplies its Output as
                        // StopListUnLoadPath on the head process; if none matches, the parameter
                        // keeps whatever value it already had.
                        foreach (INTEGRATION_QUEUE item in CompanySettingsHolder.CurrentHolder.GetValues()[0].IntegrationQueues)
                        {
                            if (item.EntityType != null && item.EntityType.EntName.NormalizeValue() == "IES.POLICY_PACK")
                            {
                                process.GetHeadProcess().SetParameterValue("StopListUnLoadPath", item.Output.NormalizeValue());
                                break;
                            }
                        }
                        STOP_LIST theStopList = (STOP_LIST)bo;
                        int amount;
                        // Reads the folder and an amount back from the process parameters; an
                        // empty path skips writing and shows no message.
                        string path = Utils.GetPathParamFromProcess(process, "StopListUnLoadPath", out amount);
                        int count = amount;
                        if (path != string.Empty)
                        {
                            // count is amount minus one, which picks the message: with amount 1,
                            // count is 0 and "Успешно выгружено 1 стоп-листов!" is shown; with
                            // amount 0, count is -1 and the single stop-list message is shown; any
                            // other amount shows nothing.
                            count--;
                            KeyValuePair<string, byte[]> theStopListFile = StopListProcess.CreateStopListFile(theStopList);
                            // The file name comes from the key returned by CreateStopListFile, and
                            // File.WriteAllBytes replaces a file of the same name in the folder.
                            File.WriteAllBytes(Path.Combine(path, theStopListFile.Key), theStopListFile.Value);
                            if (count == 0)
                                System.Windows.Forms.MessageBox.Show("Успешно выгружено " + amount + " стоп-листов!", "Выгрузка стоп-листов");
                            if (count == -1)
                                System.Windows.Forms.MessageBox.Show("Стоп-лист выгружен успешно!", "Выгрузка стоп-листа");
                        }
                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Offers "Выгрузить стоп-лист", which starts StopListUnLoad, only when the object is a
        /// STOP_LIST; for a null or other object nothing is added.
        /// </summary>
        public void DefineCommands(RaldaVia.Client.CommandDeclaration.Text.CommandsList collection, RaldaVia.Common.BusinessObject bo, string context, RaldaVia.Client.IApplicationRequestType requestType)
        {
            if (bo is STOP_LIST)
            {
                collection.Add(new CloneCommand("Выгрузить стоп-лист", StopListUnLoad));
            }
        }
    }
}
