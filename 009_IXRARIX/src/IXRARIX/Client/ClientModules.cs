/*
 * Two client modules add commands to the host UI's ribbon and command routing: one for policy
 * tasks, one for FSS files and FSS cases. Each module adds a ribbon tab with a command-group
 * element in InitializeModule. GetCommand lists the command names it handles for each object type,
 * AddCommand offers buttons for the selected object, and ProcessCommand runs the chosen command.
 * Most handlers work on the client by clearing SendOnServer and persist through MetaDataRepository
 * or the objects' own Save. The FSS module loads an XML file as a new record, opens or closes a
 * file, and links an FSS case to an account case, either from stored candidates or by hand.
 */
#region Using Directives

using GEst.UI.Common;

using IXRARIX.Client.Expert.FSS;
using IXRARIX.Client.Expert.PolicyTaskManage;
using IXRARIX.Client.Expert.Registry;
using IXRARIX.Entities.Expert.FSS;
using IXRARIX.Entities.Expert.Registry;
using IXRARIX.Entities.Expert.SchetManage;

using MetaData;

using Prism.Modularity;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using RaldaVia;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Common.FilterPresets;
using RaldaVia.SDProcessing;
#endregion

namespace IXRARIX.Client
{
    /// <summary>
    /// Links objects of type IXRARIX.POLICY_TASK to an ExecuteTask command that collects
    /// policy-number IDs and passes them to MetaDataRepository.UpdateObjects.
    /// </summary>
    class PolicyTaskManageClintModule : ClientModuleBase, IModule
    {
        public override void InitializeModule(sdKryptonRibbonGroupTriple commands, Hashtable features)
        {
            // The group element is bound to IXRARIX.POLICY_TASK and has OpenPanel set, so the tab
            // shows the task list for that type.
            var root = commands.AddTab("Регистр полисов");
            var mmMenu = new sdCommandGroupElement() { Caption = "Задачи регистра полисов" };
            mmMenu.TypeName = "IXRARIX.POLICY_TASK";
            mmMenu.OpenPanel = true;
            root.Add(mmMenu.GetItemFromTree());
        }
        public override List<DbCommand> GetCommand()
        {
            // Starts from the base list so the base commands stay routed, then adds ExecuteTask
            // for POLICY_TASK; without that entry ProcessCommand would not receive it.
            List<DbCommand> list = base.GetCommand();

            list.Add(new DbCommand("ExecuteTask", "IXRARIX.POLICY_TASK"));

            return list;
        }
        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            BusinessObject bo = null;
            // When process.Object is not a BusinessObject, bo stays null, the PolicyTask check
            // below fails and ExecuteTask does nothing.
            if (process.Object is BusinessObject)
                bo = (BusinessObject)process.Object;

            switch (process.Name)
            {
                case "ExecuteTask":
                    process.SendOnServer = false;
                    if (bo is Entities.Expert.Registry.PolicyTask)
                    {
                        // The ID list lives on the head process. When several tasks run as a
                        // group, the first child builds and sends the list. Later children find it
                        // non-null and skip, so a group makes one UpdateObjects call.
                        var objects = process.GetHeadProcess().GetParameterValue("Objects")
                            as List<Guid>;

                        if (objects == null)
                        {
                            objects = new List<Guid>();
                            process.GetHeadProcess().SetParameterValue("Objects", objects);

                            // Under a GROUP parent, every child process must carry a PolicyTask,
                            // because the cast throws otherwise. Three grouped tasks give three
                            // IDs, and IDs are not de-duplicated, so two tasks on the same policy
                            // add that ID twice.
                            if (process.ParentProcess != null
                                && process.ParentProcess.Name == "GROUP")
                            {
                                foreach (Process pr in process.ParentProcess)
                                {
                                    objects.Add(((IXRARIX.Entities.Expert.Registry.PolicyTask)pr.Object).GetPolicy().PolicyNumber.ID);
                                }
                            }
                            else
                            {
                                objects.Add((((Entities.Expert.Registry.PolicyTask)bo).GetPolicy()).PolicyNumber.ID);
                            }

                            // One batch call for all collected IDs. It runs only on the pass that
                            // created the list.
                            MetaDataRepository.UpdateObjects(objects.ToArray());
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Delete, Copy and Paste are offered for any PolicyTask. On a PostRequest the execute
        /// button is always added; otherwise it is added only when Status equals 3.
        /// </summary>
        public void AddCommand(sdKryptonRibbonGroupTriple collection,
            BusinessObject bo, string context, RequestType requestType)
        {
            if (bo is Entities.Expert.Registry.PolicyTask)
            {
                collection.AddCommand(Commands.Delete);
                collection.AddCommand(Commands.Copy);
                collection.AddCommand(Commands.Paste);
                if (requestType == RequestType.PostRequest)
                    collection.Add(new sdCommandElement(new DbCommand("Выполнить", "ExecuteTask"))
                    { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.next2.ico" });
                else
                {
                    if (((Entities.Expert.Registry.PolicyTask)bo).Status == 3)
                    {
                        collection.Add(new sdCommandElement(new DbCommand("Выполнить", "ExecuteTask"))
                        { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.next2.ico" });
                    }
                }
            }
        }
    }
    /// <summary>
    /// Routes FSS file and FSS case commands: importing and opening files, toggling a file's
    /// status, and linking a case to an account case.
    /// </summary>
    class FSSClientModule : ClientModuleBase, IModule
    {
        public override void InitializeModule(sdKryptonRibbonGroupTriple commands, Hashtable features)
        {
            var root = commands.AddTab("Импорт");

            // OpenPanel and Expand are false, unlike the policy-task module, so the group is added
            // collapsed and no panel opens.
            var mmMenu = new sdCommandGroupElement() { Caption = "Данные от ФСС" };
            mmMenu.TypeName = "IXRARIX.FSS_FILE";
            mmMenu.ParametrName = Context;
            mmMenu.ControlFontColorProperty = "COLOR_TYPE";
            mmMenu.OpenPanel = false;
            mmMenu.Expand = false;
            root.Add(mmMenu.GetItemFromTree());
        }
        public override List<DbCommand> GetCommand()
        {
            List<DbCommand> output = base.GetCommand();
            // Both types route COMMAND_OPEN_FORM here. OpenFss and CloseFss apply to files and
            // SetFss to cases, matching the buttons offered in AddCommand.
            output.Add(new DbCommand("COMMAND_OPEN_FORM", "IXRARIX.FSS_FILE"));
            output.Add(new DbCommand("COMMAND_OPEN_FORM", "IXRARIX.FSS_SLUCH"));
            output.Add(new DbCommand("OpenFss", "IXRARIX.FSS_FILE"));
            output.Add(new DbCommand("CloseFss", "IXRARIX.FSS_FILE"));
            output.Add(new DbCommand("SetFss", "IXRARIX.FSS_SLUCH"));
            return output;
        }
        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            BusinessObject bo = null;
            if (process.Object is BusinessObject)
                bo = (BusinessObject)process.Object;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    var frm = default(IForm);
                    // A null bo makes the switch value null, so no case matches, frm stays null
                    // and only SendOnServer is cleared.
                    switch (bo?.GetObjectType().UID)
                    {
                        case "IXRARIX.FSS_FILE":

                            // A new FSS_FILE does not open a form. The user picks a file, and a
                            // separate object from BusinessObject.Create is filled and saved. If
                            // the dialog is cancelled, nothing is created.
                            if (bo.GetIsNew())
                            {
                                var f = new OpenFileDialog();
                                f.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                if (f.ShowDialog() == DialogResult.OK)
                                {
                                    // The whole file is read into memory. FileName keeps only the
                                    // name part, so a path such as C:\data\in.xml is stored as
                                    // in.xml.
                                    var file = ((Entities.Expert.FSS.FSS_FILE)BusinessObject.Create("IXRARIX.FSS_FILE", true));
                                    ((Entities.Expert.FSS.FSS_FILE)file).FileData = File.ReadAllBytes(f.FileName);
                                    ((Entities.Expert.FSS.FSS_FILE)file).FileName = Path.GetFileName(f.FileName);
                                    MetaDataRepository.UpdateObject(file);
                                }
                                process.SendOnServer = false;
                                // This break leaves only the inner switch with frm still null, so
                                // no form opens.
                                break;
                            }
                            // An existing file opens in FssFileForm, and its Data is set to bo
                            // further down.
                            frm = new FssFileForm();
                            break;
                        case "IXRARIX.FSS_SLUCH":
                            // An FSS case opens no form. The ShowChilds filter and the PERSON_NAME
                            // preset path are added before UpdateDataSourceCollection, so the
                            // reload uses them.
                            var s1 = (Entities.Expert.FSS.FSS_SLUCH)bo;
                            ((BusinessObject)s1).GetFilters().AddFilter(Entities.Expert.FSS.FSS_SLUCH.GS.ShowChilds);
                            ((BusinessObject)s1).GetFilters().AddFilter(new PresetFilter(Entities.Expert.FSS.FSS_SLUCH.DS.PERSON_NAME,
                                Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_SERIA, Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_NUMBER));

                            ((BusinessObject)s1).UpdateDataSourceCollection();

                            // With candidates and no AccountCase, selection starts at once. With
                            // an AccountCase already set, the user must confirm first. Answering
                            // No, or having no candidates, falls through to the open-account
                            // prompt below.
                            if (s1.GetPOTENTIAL_SLUCH().Count > 0)
                            {
                                if (s1.AccountCase == null || MessageBox.Show("У этой записи есть точно определенный случай лечения, хотите изменить его?",
                                    "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    var spec = new sdCommandGroupElement();
                                    spec.TypeName = "IXRARIX.FSS_POTENTIAL_SLUCH";
                                    spec.SortByLastRecord = true;
                                    spec.Caption = "Наиболее вероятные случаи";
                                    // Restricts the picker to candidates whose FSS_SLUCH is s1.
                                    spec.Filter = new FilterByValue(new PresetFilter(Entities.Expert.FSS.FSS_POTENTIAL_SLUCH.DS.FSS_SLUCH), new FilterCustom(s1, null));

                                    // SelectObject returns null when nothing is chosen, and then
                                    // nothing is changed.
                                    var select = (Entities.Expert.FSS.FSS_POTENTIAL_SLUCH)DOPage.SelectObject(spec);
                                    if (select != null)
                                    {
                                        select.GetFilters().AddFilter(Entities.Expert.FSS.FSS_POTENTIAL_SLUCH.DS.SCHET_SLUCH);

                                        select.GetFilters().AddFilter(new PresetFilter(Entities.Expert.FSS.FSS_POTENTIAL_SLUCH.DS.SCHET_SLUCH,
                                            Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_SERIA, Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_NUMBER));

                                        select.UpdateDataSourceCollection();

                                        // Both references are stored via GetOriginal. The patient
                                        // is reached through the chosen account case's ZAP.
                                        s1.AccountCase = (Entities.Expert.SchetManage.SCHET_SLUCH)select.SchetSluch.GetOriginal();
                                        s1.Pacient = (Entities.Expert.SchetManage.PACIENT)select.SchetSluch.GetZAP().GetPACIENT().GetOriginal();

                                        s1.Save();
                                    }
                                    // Ends the inner switch whether or not a candidate was chosen,
                                    // so the open-account prompt is skipped on this path.
                                    break;
                                }
                            }

                            if (s1.AccountCase != null)
                                if (MessageBox.Show("Открыть счет в котором находится этот случай?",
                                    "Информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    // Queues an OPEN_FORM child process for the linked account
                                    // case.
                                    process.Add(ProcessHelper.OPEN_FORM(s1.AccountCase.GetOriginal()));
                                }
                            
                            break;
                    }

                    // Only an existing FSS_FILE sets frm. The form is opened through a child
                    // COMMAND_OPEN_FORM process that carries it.
                    if (frm != null)
                    {
                        frm.Data = bo;
                        process.Add(new Process("COMMAND_OPEN_FORM", frm));
                    }
                    process.SendOnServer = false;
                    break;
                // Calls Open with the current user, sets OpenDate to the date part of Session.Now
                // and Status to 0, then saves.
                case "OpenFss":
                    var f1 = (Entities.Expert.FSS.FSS_FILE)bo;
                    f1.Open((User)Session.CurrentUser.GetOriginal());
                    var d = Session.Now;
                    f1.File.OpenDate = d.Date;
                    f1.Status.Status = 0;
                    f1.Save();
                    break;
                case "CloseFss":
                    var f2 = (Entities.Expert.FSS.FSS_FILE)bo;
                    f2.Open((User)Session.CurrentUser.GetOriginal());
                    // The variable d declared in the OpenFss section is reused, because all switch
                    // sections share one scope. Same steps as OpenFss, except Status becomes 1.
                    d = Session.Now;
                    f2.File.OpenDate = d.Date;
                    f2.Status.Status = 1;
                    f2.Save();
                    process.SendOnServer = false;
                    break;
                // Manual link: refreshes the case with the same filters as the open-form path,
                // then lets the user pick an account case.
                case "SetFss":
                    var fssSluch = (Entities.Expert.FSS.FSS_SLUCH)bo;
                    fssSluch.GetFilters().AddFilter(Entities.Expert.FSS.FSS_SLUCH.GS.ShowChilds);
                    fssSluch.GetFilters().AddFilter(new PresetFilter(Entities.Expert.FSS.FSS_SLUCH.DS.PERSON_NAME,
                        Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_SERIA, Entities.Expert.SchetManage.SCHET_SLUCH.DS.A_POLICY_NUMBER));

                    fssSluch.UpdateDataSourceCollection();
                    var specSC = new sdCommandGroupElement();
                    specSC.TypeName = "IXRARIX.SCHET_SLUCH";
                    specSC.SortByLastRecord = true;
                    specSC.Caption = "Укажите случай лечения";
                    var filter = new PresetFilter(Entities.Expert.SchetManage.SCHET_SLUCH.DS.DATE_2);
                    var d2 = Session.Now;
                    // The time part is dropped first, so the DATE_2 cutoff is midnight thirty days
                    // back whatever the time of day.
                    d2 = d2.Date;
                    var dateFilter = new FilterByValue(filter, new FilterConstant(d2.AddDays(-30D)), ComparisonType.GreaterOrEqual);
                    specSC.FilterGroup = dateFilter;
                    // A null result (no choice) leaves the case unsaved.
                    var s2 = (Entities.Expert.SchetManage.SCHET_SLUCH)DOPage.SelectObject(specSC);
                    if (s2 != null)
                    {
                        fssSluch.AccountCase = (Entities.Expert.SchetManage.SCHET_SLUCH)s2.GetOriginal();
                        fssSluch.Save();
                    }
                    process.SendOnServer = false;
                    break;
            }
        }
        /// <summary>
        /// For an FSS file, a PostRequest offers both Open and Close. Otherwise Status 0, which
        /// OpenFss sets, offers only Close, and any other status offers only Open.
        /// </summary>
        public void AddCommand(sdKryptonRibbonGroupTriple collection, BusinessObject bo, string context, RequestType requestType)
        {
            if (bo is Entities.Expert.FSS.FSS_FILE)
            {
                if (requestType == RequestType.PostRequest)
                {
                    collection.AddCommand(new DbCommand("Открыть", "OpenFss") { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.unlock.ico" });
                    collection.AddCommand(new DbCommand("Закрыть ФСС", "CloseFss") { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.lock.ico" });
                }
                else
                {
                    if (((Entities.Expert.FSS.FSS_FILE)bo).Status.Status == 0)
                        collection.AddCommand(new DbCommand("Закрыть ФСС", "CloseFss") { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.lock.ico" });
                    else
                        collection.AddCommand(new DbCommand("Открыть", "OpenFss") { ResourceName = "IXRARIX.Client", IconFile = "IXRARIX.Client.Resources.unlock.ico" });
                }
            }
            if (bo is Entities.Expert.FSS.FSS_SLUCH)
            {
                // Every FSS case gets the manual-link button, which runs SetFss.
                collection.AddCommand(new DbCommand("Указать случай вручную", "SetFss"));
            }
        }
    }
}
