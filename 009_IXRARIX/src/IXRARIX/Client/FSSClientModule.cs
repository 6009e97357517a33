/*
 * Lets the user load FSS data files and link FSS case records to treatment cases on the client.
 * InitializeModule puts the FSS file list under an import group, and GetProcessKeys declares the
 * process names this module takes part in. Prepare does the work for each process name. For
 * FSS_FILE objects it opens or imports files and sets the open or closed status, held in Status as
 * 0 or 1. For FSS_SLUCH objects it assigns a treatment case, either from the stored likely
 * candidates or by manual choice. DefineCommands offers the OpenFss, CloseFss and SetFss commands
 * that start those processes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using GEst.Client.ClientModules;
using GEst.UI.Common;
using GEst.Client.Configuration;
using GEst.Expression;
using GEst.Processes.UI;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Client
{
    class FSSClientModule : RaldaVia.Client.ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Creates the import command group and puts in it a command that opens the IES.FSS_FILE
        /// list.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            RaldaVia.Commands.Commands groupCommand = commands.AddCommand(@"Импорт");

            groupCommand.Add(new OpenListCommand("Данные от ФСС", "IES.FSS_FILE"));
        }

        /// <summary>
        /// Each added pair matches a case in Prepare: form opening for both FSS entities, plus the
        /// three object commands offered by DefineCommands.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> modules = base.GetProcessKeys();
            modules.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FSS_FILE"));
            modules.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FSS_SLUCH"));
            modules.Add(new ProcessKey("OpenFss", "IES.FSS_FILE"));
            modules.Add(new ProcessKey("CloseFss", "IES.FSS_FILE"));
            modules.Add(new ProcessKey("SetFss", "IES.FSS_SLUCH"));
            return modules;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // proxy stays null when the process object is not a BaseObject, and COMMAND_OPEN_FORM
            // then opens nothing.
            BaseObject proxy = null;
            if (process.Object is BaseObject)
                proxy = process.Object as BaseObject;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    IForm formToOpen = null;
                    if (proxy != null)
                    {
                        switch (proxy.DataName)
                        {
                            case FSS_FILE._Entity:
                                // A new FSS_FILE opens no editor; the user picks a file from disk
                                // instead. Both the cancel break and the break after loading leave
                                // formToOpen null, so no form is shown either way.
                                if (proxy.IsNew)
                                {
                                    System.Windows.Forms.OpenFileDialog op = new System.Windows.Forms.OpenFileDialog();
                                    op.Filter = "XML файл (*.xml)|*.xml|Все файлы (*.*)|*.*";
                                    if (op.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                        break;

                                    // The import fills a fresh instance, not the proxy. It stores
                                    // the raw bytes and only the file name, so C:\in\a.xml is
                                    // named a.xml.
                                    FSS_FILE ffile = (FSS_FILE)BaseObject.GetInstance("IES.FSS_FILE", true);
                                    ffile.SetContent(System.IO.File.ReadAllBytes(op.FileName));
                                    ffile.Name.Value = System.IO.Path.GetFileName(op.FileName);

                                    ImportOuterInfoProcess.LoadFss(ffile);
                                    break;
                                }

                                // An existing file opens in FssFileForm; its data is attached
                                // further down, where formToOpen is checked.
                                formToOpen = new FssFileForm();
                                break;
                            case FSS_SLUCH._Entity:
                                FSS_SLUCH sluch = (FSS_SLUCH)proxy;
                                // Loads the candidate list and the case, record and account chain
                                // in one fetch, so the tests below work on loaded data.
                                sluch.FetchAttributes.Add(new Path(FSS_SLUCH.sicFssPotentialSluchs));
                                sluch.FetchAttributes.Add(new Path(FSS_SLUCH.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                                sluch.Fetch(true);

                                // The picker is shown only when candidates exist and either no
                                // case is assigned yet or the user agrees to replace it. With 3
                                // candidates and no case it opens at once; with 0 candidates
                                // control goes straight to the open-account question.
                                if (sluch.FssPotentialSluchs.Count > 0 && (sluch.SchetSluch == null || System.Windows.Forms.MessageBox.Show("У этой записи есть точно определенный случай лечения, хотите изменить его?", "Внимание", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes))
                                {
                                    // A modal list of FSS_POTENTIAL_SLUCH, filtered to the
                                    // candidates of this FSS_SLUCH.
                                    FormDescriptor item = new FormDescriptor();
                                    ((INamedFormItem)item).PlainListName = "IES.FSS_POTENTIAL_SLUCH";
                                    item.OpenInModalMode = true;
                                    item.ListTitle = "Наиболее вероятные случаи";
                                    Criterion f = new Criterion(FSS_POTENTIAL_SLUCH.sipFssSluch, new BaseObjectOperand(sluch));
                                    item.Condition = f;

                                    FSS_POTENTIAL_SLUCH potSluch = (FSS_POTENTIAL_SLUCH)GEst.Client.CommonClient.UIHelper.CreateObject(item);
                                    // Null when the user closes the picker without a choice;
                                    // nothing is changed or saved.
                                    if (potSluch == null)
                                        break;

                                    // Fetches the chosen candidate's case and, through its record,
                                    // the policy, because both are copied onto the FSS case below.
                                    potSluch.FetchAttributes.Add(new Path(FSS_POTENTIAL_SLUCH.sipSchetSluch));
                                    potSluch.FetchAttributes.Add(new Path(FSS_POTENTIAL_SLUCH.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipPolicy));
                                    potSluch.Fetch(true);

                                    // Case and insured policy are both taken from the chosen
                                    // candidate and saved together. The break skips the
                                    // open-account question.
                                    sluch.SchetSluch = (SCHET_SLUCH)potSluch.SchetSluch.Clone();
                                    sluch.InsuredPolicy = (INSURED_POLICY)potSluch.SchetSluch.SchetZap.Policy.Clone();
                                    sluch.Save();
                                    break;
                                }

                                // Reached when there are no candidates or the user declined to
                                // replace the case. A Yes adds an open-form subprocess for the
                                // assigned case.
                                if (sluch.SchetSluch != null && System.Windows.Forms.MessageBox.Show("Открыть счет в котором находится этот случай?", "Информация", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    process.Add(RaldaVia.Processes.UI.OpenFormProcess.Create(sluch.SchetSluch.Clone()));
                                }

                                break;
                        }
                    }
                    
                    // Only the existing-FSS_FILE branch sets formToOpen.
                    if (formToOpen != null)
                    {
                        formToOpen.Data = proxy;

                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", formToOpen));
                    }
                    // The whole open-form command is handled on the client.
                    process.SendOnServer = false;
                    break;
                // Stamps the current user and the client's current date, sets Status to 0 and
                // saves. CloseFss does the same with Status 1.
                case "OpenFss":
                    FSS_FILE fss = (FSS_FILE)proxy;
                    fss.Users = (USERS)LocalConfiguration.CurrentUser.Clone();
                    fss.CloseDate.Value = LocalConfiguration.GetDateTime().Date;
                    fss.Status.Value = 0;
                    fss.Save();
                    break;
                case "CloseFss":
                    FSS_FILE fss2 = (FSS_FILE)proxy;
                    fss2.Users = (USERS)LocalConfiguration.CurrentUser.Clone();
                    fss2.CloseDate.Value = LocalConfiguration.GetDateTime().Date;
                    fss2.Status.Value = 1;
                    fss2.Save();
                    process.SendOnServer = false;
                    break;
                // The manual choice lists all SCHET_SLUCH records, not only the candidates.
                case "SetFss": // указание случая лечения вручную
                    FSS_SLUCH sl = (FSS_SLUCH)proxy;
                    sl.FetchAttributes.Add(new Path(FSS_SLUCH.sicFssPotentialSluchs));
                    sl.FetchAttributes.Add(new Path(FSS_SLUCH.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                    sl.Fetch(true);

                    FormDescriptor item2 = new FormDescriptor();
                    ((INamedFormItem)item2).PlainListName = "IES.SCHET_SLUCH";
                    item2.OpenInModalMode = true;
                    item2.ListTitle = "Укажите случай лечения";
                    // Keeps cases whose DATE_2 is on or after 30 days before the client date: a
                    // case 30 days back is listed, one 31 days back is not.
                    Criterion f2 = new Criterion(SCHET_SLUCH.siaDATE_2,
                        new ConstOperand(LocalConfiguration.GetDateTime().Date.AddDays(-30)), CriterionOperator.GreaterEqual);
                    item2.Condition = f2;

                    SCHET_SLUCH result = (SCHET_SLUCH)GEst.Client.CommonClient.UIHelper.CreateObject(item2);
                    // Cancelling the picker keeps the current case unchanged.
                    if (result != null)
                    {
                        sl.SchetSluch = (SCHET_SLUCH)result.Clone();
                        sl.Save();
                    }
                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// On the toolbar both commands are inserted at index 0, so Close ends up before Open.
        /// Other request types get only the command that switches the current Status: 0 gives
        /// Close, and any other value gives Open.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            if (bo is FSS_FILE)
            {
                if (requestType == GEst.CommandsRequestType.Toolbar)
                {
                    collection.InsertIntoAll(0, ProcessCommand.CreateForObject("Открыть", "OpenFss"), "IES.Client", "IES.Client.Resources.unlock.ico");
                    collection.InsertIntoAll(0, ProcessCommand.CreateForObject("Закрыть ФСС", "CloseFss"), "IES.Client", "IES.Client.Resources.lock.ico");
                }
                else
                    if (((FSS_FILE)bo).Status.Value == 0)
                    collection.InsertIntoAll(0, ProcessCommand.CreateForObject("Закрыть ФСС", "CloseFss"), "IES.Client", "IES.Client.Resources.lock.ico");
                else
                    collection.InsertIntoAll(0, ProcessCommand.CreateForObject("Открыть", "OpenFss"), "IES.Client", "IES.Client.Resources.unlock.ico");
            }

            // Every FSS_SLUCH gets the manual case command, with no icon.
            if (bo is FSS_SLUCH)
            {
                collection.InsertIntoAll(0, ProcessCommand.CreateForObject("Указать случай вручную", "SetFss"), null, null);
            }
        }
    }
}
