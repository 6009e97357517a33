/*
 * Registers menu entries and command bindings for loading stop lists and protocols from files and
 * for saving stop lists to a folder, and then handles those commands in Run. Run reads the command
 * name and the process data. For COMMAND_OPEN_FORM it either imports a chosen file into a new
 * object, opens a form bound to an existing one, or opens a linked policy pack. For StopListByHand
 * it writes each stop list into one output folder. That folder and the choice to cancel are stored
 * on the root process, so the several child runs of one batch share them and the stopListCounter
 * field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using GEst.UI.Common;
using OperationModels;

namespace StopList
{
    public partial class StopListClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Adds one section with two list-view entries, one for stop lists and one for protocols;
        /// both go through CorrectHref before being added.
        /// </summary>
        public override void InitializeModule(MenuNode obj, Hashtable initializeInfo)
        {
            MenuNode sct = CreateSection(obj, "Загрузка данных из ФОМС");

            MenuEntry stop = new MenuEntry();
            stop.Title = "Загрузка стоп-листов";
            stop.FormName = "IES.STOP_LIST";
            stop.NeedListNView = true;
           
            sct.Add(CorrectHref(new GEst.UI.Library.Href(stop)));

            MenuEntry rep = new MenuEntry();
            rep.Title = "Загрузка протоколов";
            rep.FormName = "IES.REP_LIST";
            rep.NeedListNView = true;
           
            sct.Add(CorrectHref(new GEst.UI.Library.Href(rep)));
        }

        /// <summary>
        /// Keeps the base bindings and appends COMMAND_OPEN_FORM for four entity types.
        /// StopListByHand is bound to the stop-list type, and Run handles it only under that
        /// command name.
        /// </summary>
        public override List<CommandBinding> GetCommandMappings()
        {
            List<CommandBinding> result = base.GetCommandMappings();
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.STOP_LIST"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.REP_LIST"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.REP_LIST_ITEM"));
            result.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.PACKED_POLICY_LINK"));
            result.Add(new CommandBinding("StopListByHand", "IES.STOP_LIST"));
            return result;
        }

        public override void Run(Process r, ProcessOutput o)
        {
            // The removed Context value is discarded; the branches below read only the remaining
            // process data, which is used only when it is a BusinessObject.
            r.GetAndRemoveData("Context");

            BusinessObject ctx = null;
            if (r.GetData() is BusinessObject)
            {
                ctx = (BusinessObject)r.GetData();
            }

            string cmd = r.GetCommand();

            if (cmd == "COMMAND_OPEN_FORM")
            {
                IForm f = null;
                if (ctx != null)
                {
                    string name = ctx.EntityTypeKey.Name;

                    if (name == "IES.STOP_LIST")
                    {
                        // A new stop-list object is filled by importing a user-chosen file instead
                        // of opening a form. If the dialog is cancelled, nothing is added and f
                        // stays null.
                        if (ctx.IsNew)
                        {
                            OpenFileDialog fileDialog = new OpenFileDialog();
                            try
                            {
                                fileDialog.Filter = "";
                                fileDialog.CheckFileExists = false;
                                if (fileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    byte[] file = System.IO.File.ReadAllBytes(fileDialog.FileName);
                                    r.Add(ClientObjectConverter.LoadXml(ctx, file, false, fileDialog.FileName));
                                }
                            }
                            finally
                            {
                                if (fileDialog != null) ((IDisposable)fileDialog).Dispose();
                            }
                        }
                        else f = new STOP_LIST();
                    }

                    if (name == "IES.REP_LIST")
                    {
                        if (ctx.IsNew)
                        {
                            OpenFileDialog fileDialog = new OpenFileDialog();
                            try
                            {
                                fileDialog.Filter = "";
                                fileDialog.CheckFileExists = false;
                                if (fileDialog.ShowDialog() == DialogResult.OK)
                                {
                                    byte[] file = System.IO.File.ReadAllBytes(fileDialog.FileName);
                                    string ext = Path.GetExtension(fileDialog.FileName).ToLower();
                                    // Only the protocol import passes the zip flag, and it is true
                                    // only for a .zip extension. ToLower makes ".ZIP" count too;
                                    // the stop-list import above always passes false.
                                    r.Add(ClientObjectConverter.LoadXml(ctx, file, ext == ".zip", fileDialog.FileName));
                                }
                            }
                            finally
                            {
                                if (fileDialog != null) ((IDisposable)fileDialog).Dispose();
                            }
                        }
                        else f = new REP_LIST();
                    }

                    if (name == "IES.REP_LIST_ITEM")
                    {
                        f = new REP_LIST_ITEM();
                    }

                    if (name == "IES.PACKED_POLICY_LINK")
                    {
                        // The cast throws if an object typed IES.PACKED_POLICY_LINK does not
                        // implement IPackedPolicyLink. The object is refreshed twice, first with a
                        // rule naming PackedPolicyRelation and then plainly, before its reference
                        // is read. A null target opens nothing.
                        var ppl = (IXRARIX.Entities.IPackedPolicyLink)ctx;
                        IXRARIX.Entities.ObjectEx.Refresh(ppl, new ActAttributeRule(IXRARIX.Entities.PACKED_POLICY_LINK.PackedPolicyRelation));
                        IXRARIX.Entities.ObjectEx.Refresh(ppl);

                        if (ppl.PackedPolicyRef.Target != null)
                            r.Add(ClientServices.CreateOpenProcess(ppl.PackedPolicyRef.Target, true));
                    }

                }

                // Only the stop-list, protocol and protocol-item branches set f. The form gets ctx
                // as its context before the open-form child process is queued.
                if (f != null)
                {
                    GEst.UI.Common.UIHelper.SetContext(f, ctx);
                    r.Add(new Process("COMMAND_OPEN_FORM", f));
                }
                // Both handled commands end with this call; any other command does nothing.
                RaldaVia.Client.ClientServices.SetProcessFinish(r, false);
            }
            else if (cmd == "StopListByHand")
            {
                foreach (BusinessObject item in FolderIndex.Handlers.GetValues()[0].SelectedObjects)
                {
                    IFolderEntry entry = (IFolderEntry)item;
                    // When a selected folder entry is owned by a policy pack, its output path is
                    // used with no dialog. The counter starts from the root's child count.
                    if (entry.Owner != null && entry.Owner.EntityTypeKey.ToString() == "IES.POLICY_PACK")
                    {
                        r.Root.SetData("CreateStopListOutPath", entry.OutputPath.ToString());
                        stopListCounter = r.Root.ChildCount;
                        break;
                    }
                }

                // The cast throws if ctx is set but is not an IRepListItem. The menu button in
                // AddManualStopListItem is offered only for that type.
                IXRARIX.Entities.IRepListItem stopList = (IXRARIX.Entities.IRepListItem)ctx;
                string outPath = r.Root.GetData("CreateStopListOutPath") as string;
                // The first run of a batch asks for the folder, starting from the path saved in
                // user settings. A cancel stores an empty string on the root, so later runs of the
                // same batch skip both the dialog and the export.
                if (outPath == null)
                {
                    stopListCounter = r.Root.ChildCount;
                    FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                    NameValueCollection settings = ClientServices.UserSettings;
                    string savedPath = settings == null ? null : settings["StopListUnLoadPath"];
                    if (savedPath != null && !string.IsNullOrEmpty(savedPath))
                    {
                        folderDialog.SelectedPath = savedPath;
                    }
                    folderDialog.ShowNewFolderButton = true;
                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (settings != null)
                            settings["StopListUnLoadPath"] = folderDialog.SelectedPath;
                        outPath = folderDialog.SelectedPath;
                    }
                    else
                    {
                        outPath = string.Empty;
                    }
                    r.Root.SetData("CreateStopListOutPath", outPath);
                }

                if (outPath != string.Empty)
                {
                    // Each export counts down. With three root children the counter starts at 3
                    // and the third export reaches 0, which shows the batch total. With no
                    // children it goes from 0 to -1, which shows the single-file message.
                    stopListCounter--;
                    KeyValuePair<string, byte[]> file = ClientObjectConverter.SaveStopList(stopList);
                    // The file name comes from SaveStopList, and an existing file with that name
                    // in the folder is overwritten.
                    File.WriteAllBytes(Path.Combine(outPath, file.Key), file.Value);
                    if (stopListCounter == 0)
                    {
                        MessageBox.Show("Успешно выгружено " + r.Root.ChildCount.ToString() + " стоп-листов!", "Выгрузка стоп-листов");
                    }
                    if (stopListCounter == -1)
                    {
                        MessageBox.Show("Стоп-лист выгружен успешно!", "Выгрузка стоп-листа");
                    }
                }
                RaldaVia.Client.ClientServices.SetProcessFinish(r, false);
            }
        }

        #region IClientModule2 Members

        /// <summary>
        /// The manual export button is added only when the context is an IRepListItem; for any
        /// other context the section is left unchanged.
        /// </summary>
        public void AddManualStopListItem(MenuNode fSection, BusinessObject context, string commandName, ActionContext model)
        {
            if (context is IXRARIX.Entities.IRepListItem)
            {
                AddMenuButtonToSection(fSection, new GEst.UI.Library.Href("Выгрузить стоп-лист", "StopListByHand"), null, null);
            }

        }
        #endregion
    }
}
