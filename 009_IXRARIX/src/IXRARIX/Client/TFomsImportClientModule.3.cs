/*
 * Adds a client-side menu group for loading stop lists and processing protocols, and handles form
 * opening and stop-list export for those entities on the client alone. InitializeModule builds the
 * menu, GetProcessKeys declares which process name and data name pairs reach Prepare, and
 * DefineCommands offers the export command on stop lists. For a new entity, Prepare asks for an
 * import file; for an existing one, it opens a form; for a packed policy link, it opens the linked
 * insured policy instead. The export branch reads its target folder from the head process, which
 * it first fills from the company integration queue settings.
 */
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Entities;
using GEst.UI.Common;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    public class TFomsImportClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Process name shared by the key in GetProcessKeys, the command in DefineCommands and the
        /// branch in Prepare; all three must match for the export to run.
        /// </summary>
        const string StopListUnLoad = "StopListUnLoad";

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            RaldaVia.Commands.Commands rpGroup = commands.AddCommand("Загрузка данных из ФОМС");

            rpGroup.Add(new OpenListCommand("Загрузка стоп-листов", "IES.STOP_LIST"));

            rpGroup.Add(new OpenListCommand("Загрузка протоколов", "IES.REP_LIST"));
        }

        /// <summary>
        /// Each key pairs a process name with a data name. The four open-form keys match the cases
        /// in Prepare's switch, and the export key is limited to stop lists, which the cast in
        /// Prepare relies on.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();

            keys.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.STOP_LIST"));
            keys.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REP_LIST"));
            keys.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REP_LIST_ITEM"));
            keys.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PACKED_POLICY_LINK"));

            keys.Add(new ProcessKey(StopListUnLoad, "IES.STOP_LIST"));


            return keys;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            BaseObject entity = null;
            // A non-entity object leaves entity null, so the open-form branch only marks the
            // process client-side and returns.
            if (process.Object is BaseObject)
                entity = (BaseObject)process.Object;

            if (process.Name == "COMMAND_OPEN_FORM")
            {
                IForm form = null;
                if (entity != null)
                {
                    switch (entity.DataName)
                    {
                        case "IES.STOP_LIST":
                            // A new stop list has no data to show yet, so its content comes from a
                            // chosen XML file handed to an import process. Cancelling the dialog
                            // adds no process.
                            if (entity.IsNew)
                            {
                                using (OpenFileDialog dlg = new OpenFileDialog())
                                {
                                    dlg.Filter = "Xml файл (STOP_LIST) (*.xml)|*.xml";
                                    dlg.Multiselect = false;

                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        byte[] inFile = File.ReadAllBytes(dlg.FileName);
                                        process.Add(ImportFileHelper.CreateProcess(entity, inFile, false, dlg.FileName));
                                    }
                                }
                            }
                            else
                                form = new StopListForm();
                            break;
                        case "IES.REP_LIST":
                            if (entity.IsNew)
                            {
                                using (OpenFileDialog dlg = new OpenFileDialog())
                                {
                                    dlg.Filter = "Xml файл (Протокол обработки) (*.xml)|*.xml|Zip файл (FLK) (*.zip)|*.zip";
                                    dlg.Multiselect = false;

                                    if (dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        byte[] inFile = File.ReadAllBytes(dlg.FileName);
                                        string ext = Path.GetExtension(dlg.FileName).ToLower();
                                        // The third argument flags an archive: report.ZIP
                                        // lowercases to .zip and passes true, while an .xml file
                                        // passes false.
                                        process.Add(ImportFileHelper.CreateProcess(entity, inFile, ext == ".zip", dlg.FileName));
                                    }
                                }
                            }
                            else
                                form = new RepListForm();
                            break;
                        case "IES.REP_LIST_ITEM":
                            form = new RepListItemForm();
                            break;
                        // A policy link opens no form of its own. Its insured policy is fetched
                        // and opened through a nested open-form process, and nothing opens when
                        // the link has none.
                        case PACKED_POLICY_LINK._Entity:
                            PACKED_POLICY_LINK link = (PACKED_POLICY_LINK)entity;
                            link.FetchAttributes.Add(new GEst.Expression.Path(PACKED_POLICY_LINK.sipInsuredPolicy));
                            link.Fetch(true);
                            if (link.InsuredPolicy != null)
                                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", link.InsuredPolicy));
                            break;
                    }
                }
                if (form != null)
                {
                    form.Data = entity;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
                // Every open-form case is handled on the client, so the process is kept from the
                // server.
                process.SendOnServer = false;
                return;
            }

            if (process.Name == StopListUnLoad)
            {
                string filePath;
                int processCount;
                // Takes the first integration queue for the policy pack type and stores its output
                // location on the head process, so all exports in one run share the folder. If no
                // queue matches, the parameter keeps whatever value it already had.
                foreach (INTEGRATION_QUEUE item in CompanySettingsHolder.CurrentHolder.GetValues()[0].IntegrationQueues)
                    if (item.EntityType != null && item.EntityType.FullName == "IES.POLICY_PACK")
                    {
                        process.GetHeadProcess().SetParameterValue("StopListUnLoadPath", item.Output.Value);
                        break;
                    }

                STOP_LIST item2 = (STOP_LIST)entity;
                // The helper returns the folder and a process count; an empty folder skips writing
                // and shows no message.
                filePath = Utils.GetPathParamFromProcess(process, "StopListUnLoadPath", out processCount);
                // Tracing the count: processCount 1 drops remaining to 0 and shows the summary
                // message, 0 drops it to -1 and shows the single-item message, and 3 leaves 2 with
                // no message.
                int remaining = processCount;
                if (filePath != string.Empty)
                {
                    remaining -= 1;
                    KeyValuePair<string, byte[]> res = StopListSerializer.Serialize(item2);
                    // The serializer supplies both the file name and the bytes, so the name comes
                    // from the stop list rather than the user, and an existing file with that name
                    // is overwritten.
                    File.WriteAllBytes(Path.Combine(filePath, res.Key), res.Value);
                    if (remaining == 0)
                    {
                        MessageBox.Show($"Успешно выгружено {processCount} стоп-листов!", "Выгрузка стоп-листов");
                    }
                    if (remaining == -1)
                    {
                        MessageBox.Show("Стоп-лист выгружен успешно!", "Выгрузка стоп-листа");
                    }
                }
                process.SendOnServer = false;
                return;
            }
        }

        public void DefineCommands(CommandCollection collection, BaseObject entity, string context, GEst.CommandsRequestType requestType)
        {
            // Only stop-list entities get the export command, which matches the single export key.
            if (entity is STOP_LIST)
            {
                collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить стоп-лист", StopListUnLoad), null, null);
            }
        }
    }
}
