/*
 * Client side of policy packs: builds the menu of pack lists and actions, names the processes it
 * serves, and in Prepare runs the client part of each of them through dialogs. InitializeModule
 * adds open and closed lists, split on the finished flag. When the first company settings record
 * has company type _0, it also adds actions to create packs for a date range and to load a pack
 * file. Prepare dispatches on the process name: most branches finish locally and clear
 * SendOnServer, while a pack load attaches the file as parameters. DefineCommands adds per-pack
 * commands whose process names must match the cases in Prepare.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.UI.Common;

namespace IXRARIX.Client
{
    /// <summary>
    /// Serves as both a client module and a provider of context commands for POLICY_PACK objects
    /// shown in lists and forms.
    /// </summary>
    public class ManagePolicyPacksClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Process name shared by the action command, GetProcessKeys and the default branch of
        /// Prepare; all three must agree.
        /// </summary>
        const string LoadSMOPolicyPack = "LoadSMOPolicyPack";
        /// <summary>
        /// Compared with the context passed to DefineCommands; only packs shown in this context get
        /// the resend commands.
        /// </summary>
        const string OpenContext = "Open";
        const string ClosedContext = "Closed";

        /// <summary>
        /// Only the first record from the company settings holder is checked, so the result depends
        /// on its order.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            RaldaVia.Commands.Commands policyPacks = commands.AddCommand("Регистр полисов/Пакеты полисов");

            // The same company type test is repeated in Prepare as isSMO when a form is opened.
            if (CompanySettingsHolder.CurrentHolder.GetValues()[0].Company.CompanyType.Value == COMPANY._CompanyType._0)
            {
                RaldaVia.Commands.Commands actionsExp = commands.AddCommand("Действия");

                actionsExp.Add(new CustomCommand("Создать пакеты полисов на даты", "CreateAllPolicyPacks"));

                // The process object is created here only to take its name for the command.
                var processLoadFromSMO = new Process(LoadSMOPolicyPack);
                actionsExp.Add(new CustomCommand("Загрузка пакета полисов от СМО", processLoadFromSMO.Name));
            }

            OpenListCommand newExpression;

            // Both lists show the same data, IES.POLICY_PACK; only the criterion on siaIsFinished
            // differs (false here, true below).
            newExpression = new OpenListCommand("Открытые", "IES.POLICY_PACK");
            newExpression.Condition = new GEst.Expression.Criterion(POLICY_PACK.siaIsFinished, new GEst.Expression.ConstOperand(false));

            policyPacks.Add(newExpression);

            newExpression = new OpenListCommand("Закрытые", "IES.POLICY_PACK");
            newExpression.Condition = new GEst.Expression.Criterion(POLICY_PACK.siaIsFinished, new GEst.Expression.ConstOperand(true));

            policyPacks.Add(newExpression);
        }

        /// <summary>
        /// Adds to the base keys the process names that Prepare handles. The keys paired with
        /// IES.POLICY_PACK are bound to that data type.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> dropDownList = base.GetProcessKeys();
            dropDownList.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.POLICY_PACK"));
            dropDownList.Add(new ProcessKey("CreateAllPolicyPacks"));
            dropDownList.Add(new ProcessKey("A08ByHand", "IES.POLICY_PACK"));
            dropDownList.Add(new ProcessKey("ZP1ByHand", "IES.POLICY_PACK"));
            dropDownList.Add(new ProcessKey("ReplistByHand", "IES.POLICY_PACK"));
            dropDownList.Add(new ProcessKey(LoadSMOPolicyPack));
            return dropDownList;
        }

        /// <summary>
        /// Runs on the client before a process goes on; each case reads its input from dialogs and
        /// sets either process parameters or SendOnServer.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            var contextString = process.GetParameter("Context");
            var bo = process.Object as BaseObject;

            // The default label sits in the middle, but C# matches the named cases first. So
            // default receives LoadSMOPolicyPack and any other unlisted name.
            switch(process.Name)
            {
                case "CreateAllPolicyPacks":
                    GetBeginEndDateForm getBeginEndDateForm;
                    getBeginEndDateForm = new GetBeginEndDateForm();
                    getBeginEndDateForm.Title = "Укажите даты";
                    if (getBeginEndDateForm.ShowDialog() == DialogResult.OK)
                    {
                        var dict = new Dictionary<string, object>();
                        dict.Add("DateBegin", getBeginEndDateForm.DateBegin);
                        dict.Add("DateEnd", getBeginEndDateForm.DateEnd);
                        dict.Add("date", DateTime.Today);
                        GEst.Processes.ExecStoredProcedureProcess.Run("sp_CreateAllPolicyPacks", dict);
                    }
                    process.SendOnServer = false;
                    break;
                // Names other than LoadSMOPolicyPack leave here with the process unchanged.
                default:
                    if (process.Name != LoadSMOPolicyPack)
                        break;
                    using (var ofd = new OpenFileDialog())
                    {
                        ofd.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml";
                        ofd.Multiselect = false;
                        if (ofd.ShowDialog() == DialogResult.OK)
                        {
                            // The whole file is read into memory and passed as the Content
                            // parameter, with only its bare name (no folder) in FileName.
                            // SendOnServer stays as it was, so the process carries on with these
                            // values.
                            var content = File.ReadAllBytes(ofd.FileName);
                            process.SetParameterValue("Content", content);
                            process.SetParameterValue("FileName", Path.GetFileName(ofd.FileName));
                        }
                        else
                        {
                            process.SendOnServer = false;
                        }                            
                    }
                    break;

                // Handles new and existing IES.POLICY_PACK objects differently; other objects open
                // no form here.
                case "COMMAND_OPEN_FORM":
                    IForm form = null;
                    if (bo != null && bo.DataName == "IES.POLICY_PACK")
                    {
                        var isSMO = CompanySettingsHolder.CurrentHolder.GetValues()[0].Company.CompanyType.Value == COMPANY._CompanyType._0;

                        // A new pack opens an empty form when isSMO is true, because bo is set to
                        // null before form.Data is assigned. Otherwise a pack file is loaded and
                        // no form opens.
                        if (bo.IsNew)
                        {
                            if (isSMO)
                            {
                                bo = null;
                                form = new PolicyPackForm(isSMO);
                            }
                            else //Заводим файл в TFOMSFLK на основе загружаемого пакета
                            {
                                // This filter allows both xml and zip files starting with I,
                                // unlike the xml-only load in the default branch.
                                using (var ofd = new OpenFileDialog())
                                {
                                    ofd.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml| Zip файл (Пакет полисов) (I*.zip)|I*.zip";
                                    ofd.Multiselect = false;
                                    if (ofd.ShowDialog() == DialogResult.OK)
                                    {
                                        // The result's type decides the outcome: an Exception is
                                        // rethrown, a string is a protocol text to save, a Boolean
                                        // means success. Any other value is ignored silently.
                                        var response = IXRARIX.Processes.LoadPP.Run(File.ReadAllBytes(ofd.FileName), Path.GetFileName(ofd.FileName), IXRARIX.Processes.LoadPP.From.FOMS);
                                        if (response is Exception)
                                        {
                                            throw (Exception)response;
                                        }
                                        else if (response is String)
                                        {
                                            // The folder dialog starts in the folder of the loaded
                                            // file.
                                            var fbd = new FolderBrowserDialog();
                                            fbd.ShowNewFolderButton = true;
                                            fbd.SelectedPath = Path.GetDirectoryName(ofd.FileName);
                                            if (fbd.ShowDialog() == DialogResult.OK)
                                            {
                                                // For a chosen file I123.xml saved to folder C:\in,
                                                // the text is written to C:\in\FLK_I123.txt in code
                                                // page 1251, overwriting any file of that name.
                                                File.WriteAllText(String.Concat(Path.Combine(fbd.SelectedPath, "FLK_" + Path.GetFileNameWithoutExtension(ofd.FileName)), ".txt"), (string)response, Encoding.GetEncoding(1251));

                                            }
                                        }
                                        else if (response is Boolean)
                                        {
                                            MessageBox.Show("Загрузка завершена успешно");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            form = new PolicyPackForm(isSMO);
                        }


                    }


                    // The form is opened by a child COMMAND_OPEN_FORM process carrying the form.
                    // The current process itself is never sent on.
                    if (form != null)
                    {
                        form.Data = bo;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;

                // process.Object is the pack the context command ran on. If it is not a
                // POLICY_PACK, nothing is sent.
                case "A08ByHand":
                    var packKeyToA08 = process.Object as POLICY_PACK;
                    if(packKeyToA08 != null)
                    {
                        SelectFlagForm selectFlagAHand = new SelectFlagForm();
                        if (selectFlagAHand.ShowDialog() == DialogResult.OK)
                        {
                            // The mask picked in the flag form goes with the A08 request;
                            // cancelling the form sends nothing.
                            PolicyPackTasks.SendRequestByHand(packKeyToA08, PolicyPackTasks.RequestType.A08, selectFlagAHand.Mask);
                        }
                        
                    }
                    process.SendOnServer = false;
                    break;
                // Unlike A08, the ZP1 resend takes no mask and asks nothing of the user.
                case "ZP1ByHand":
                    var packKeyToZP1 = process.Object as POLICY_PACK;
                    if (packKeyToZP1 != null)
                    {
                        PolicyPackTasks.SendRequestByHand(packKeyToZP1, PolicyPackTasks.RequestType.ZP1);
                    }
                    process.SendOnServer = false;
                    break;
                case "ReplistByHand":
                    var packKeyRP = process.Object as POLICY_PACK;
                    if (packKeyRP != null)
                    {
                        // RepXml is added to the fetched attributes and the pack is fetched again,
                        // so the protocol text is loaded before it is read.
                        packKeyRP.FetchAttributes.Add(new GEst.Expression.Path(POLICY_PACK.siaRepXml));
                        packKeyRP.Fetch(true);
                        var xmlDoc = new XmlDocument();
                        // With no resolver, the XmlDocument resolves no external resources while
                        // loading the stored text.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(packKeyRP.RepXml.Value);

                        // The save dialog's default name comes from the FILENAME element under the
                        // REPLIST root.
                        var fileNameNode = xmlDoc.SelectSingleNode("REPLIST/FILENAME");
                        var stringBuilderM = new MemoryStream();
                        // The document is rewritten with indentation. The writer encodes it and
                        // marks its declaration in code page 1251, the encoding the file is
                        // saved in.
                        using (var writer = XmlWriter.Create(stringBuilderM, new XmlWriterSettings { Indent = true, Encoding = Encoding.GetEncoding(1251) }))
                        {
                            xmlDoc.WriteTo(writer);
                        }
                        var sfd = new SaveFileDialog();
                        // The XML is written to memory first, so cancelling this dialog discards
                        // it without touching disk.
                        sfd.FileName = fileNameNode.InnerText;
                        sfd.Title = "Сохранение файла протокола";
                        if (sfd.ShowDialog() == DialogResult.OK)
                            File.WriteAllBytes(sfd.FileName, stringBuilderM.ToArray());
                    }
                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// Called for each pack shown; it only adds or removes commands and leaves other objects
        /// untouched.
        /// </summary>
        public void   DefineCommands(CommandCollection collection, BaseObject bo, String context, GEst.CommandsRequestType requestType)
        {
            if (bo is POLICY_PACK)
            {
                if (context == OpenContext)
                {
                    // The resend commands run the A08ByHand and ZP1ByHand processes handled in
                    // Prepare.
                    collection.AddToAll(ProcessCommand.CreateForObject("Отправить повторный A08", "A08ByHand"), null, null);
                    collection.AddToAll(ProcessCommand.CreateForObject("Отправить повторный ZP1", "ZP1ByHand"), null, null);
                }
                // The protocol export is offered in every context, open or not.
                collection.AddToAll(ProcessCommand.CreateForObject("Выгрузить протокол обработки", "ReplistByHand"), null, null);

                // Without the administration module, the Print command is removed from the
                // collection for policy packs.
                if (!AdministrationClientModule.IsLoaded()) {
                    collection.RemoveByName("Print");

                }

            }
        }
    }
}
