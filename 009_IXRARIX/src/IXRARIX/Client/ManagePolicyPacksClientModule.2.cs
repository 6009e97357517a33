/*
 * Builds the policy-pack menu and handles its commands on the client. InitCommands adds two list
 * views of POLICY_PACK rows, split by the finished flag. When the first company-settings entry has
 * company type 0, it also adds a creation action and a file-load action. GetKeys declares the
 * process names that OnProcessExecute switches on; each case shows dialogs and then calls a stored
 * procedure, adds a child form-opening process, runs an HL7 request or saves the stored report
 * XML. Most cases set SendOnServer to false; only a confirmed LoadSMOPolicyPack file is passed on
 * with its content. LoadForm adds per-object commands when a POLICY_PACK form opens.
 */
namespace IXRARIX.Client
{
    using CommonModule;
    using GEst.UI.Common;
    using IXRARIX.Entities;
    using IXRARIX.Processes;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;
    using RaldaVia.WinForms.Controls;

    public partial class ManagePolicyPacksClientModule : ClientModuleBase, IBusinessObjectFormCommands
    {
        public override void InitCommands(UICommandCollection commands, Hashtable features)
        {
            // Only the two list views go under this root node; the action commands go on a
            // separate "Действия" node taken from the top-level collection.
            UICommandCollection c = commands.AddRootCommand("Регистр полисов/Пакеты полисов");
            // Action commands appear only when the company type of the first settings entry
            // converts to 0. OnProcessExecute repeats the same test to compute isPsoType.
            if (IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetValues()[0].Company.CompanyType.ToInt32() == 0)
            {
                UICommandCollection b = commands.AddCommand("Действия");
                b.AppendChild(new UICommand("Создать пакеты полисов на даты", "CreateAllPolicyPacks"));

                // Running this command produces a process named LoadSMOPolicyPack, which
                // OnProcessExecute handles in the case of that name.
                Process process2 = new Process(LoadSMOPolicyPack);
                b.AppendChild(new UICommand("Загрузка пакета полисов от СМО", process2));
            }


            // List of unfinished packs. Its OpenContext name is what LoadForm later compares
            // against when deciding to offer the resend commands.
            TNOpenEntitiesFormCommand command1 = new TNOpenEntitiesFormCommand();
            command1.Title = "Открытые";
            ((IEntitiesFormCommand)command1).TableName = "IES.POLICY_PACK";
            ((IEntitiesFormCommand)command1).ContextName = OpenContext;
            command1.ReloadOnDataModeChanged = false;
            command1.Predicate = new EqualExpression(POLICY_PACK.siaIsFinished, new ConstantExpression(false));
            c.Add(UICommandFactory.Create(UICommand.FromCommand(command1)));

            TNOpenEntitiesFormCommand command2 = new TNOpenEntitiesFormCommand();
            command2.Title = "Закрытые";
            ((IEntitiesFormCommand)command2).TableName = "IES.POLICY_PACK";
            ((IEntitiesFormCommand)command2).ContextName = ClosedContext;
            command2.ReloadOnDataModeChanged = false;
            // Same table with the opposite filter, so every pack appears in exactly one of the two
            // lists according to its finished flag.
            command2.Predicate = new EqualExpression(POLICY_PACK.siaIsFinished, new ConstantExpression(true));
            c.Add(UICommandFactory.Create(UICommand.FromCommand(command2)));
        }

        public override List<CommandKey> GetKeys()
        {
            // Each key pairs a process name with its table, or with null for table-independent
            // actions. The names must match the switch cases in OnProcessExecute.
            List<CommandKey> keys = base.GetKeys();
            keys.Add(new CommandKey("COMMAND_OPEN_FORM", "IES.POLICY_PACK"));
            keys.Add(new CommandKey("CreateAllPolicyPacks", null));
            keys.Add(new CommandKey("A08ByHand", "IES.POLICY_PACK"));
            keys.Add(new CommandKey("ZP1ByHand", "IES.POLICY_PACK"));
            keys.Add(new CommandKey("ReplistByHand", "IES.POLICY_PACK"));
            keys.Add(new CommandKey(LoadSMOPolicyPack, null));
            return keys;
        }

        public override void OnProcessExecute(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");

            BusinessObject
                thiss = null;
            // thiss stays null when the process object is not a BusinessObject, and only the
            // COMMAND_OPEN_FORM path reads it.
            if (process.Object is BusinessObject)
            {
                thiss = (BusinessObject)process.Object;
            }

            switch (process.Name)
            {
                case "CreateAllPolicyPacks":
                    {
                        using (GetBeginEndDateForm dialog = new GetBeginEndDateForm())
                        {
                            dialog.Title = "Укажите даты";

                            if (dialog.ShowDialog() == DialogResult.OK)
                            {
                                Dictionary<string, object> parameterss = new Dictionary<string, object>();
                                parameterss.Add("DateBegin", dialog.DateBegin);
                                parameterss.Add("DateEnd", dialog.DateEnd);
                                // The stored procedure also receives the current time from the
                                // local configuration, next to the two dates the user picked.
                                parameterss.Add("date", LocalConfiguration.GetDateTime());

                                DataAccess.ExecuteNonQueryProcedure("sp_CreateAllPolicyPacks", parameterss);
                            }

                            // Set whether the dialog was confirmed or cancelled, because the
                            // procedure has already run through DataAccess and nothing is left for
                            // the server.
                            process.SendOnServer = false;
                        }
                    }
                    break;
                // The two names share one block, but the LoadSMOPolicyPack branch ends with break,
                // so the code after it runs only for COMMAND_OPEN_FORM.
                case LoadSMOPolicyPack:
                case "COMMAND_OPEN_FORM":
                    {
                        if (process.Name == LoadSMOPolicyPack)
                        {
                            using (OpenFileDialog dialog = new OpenFileDialog())
                            {
                                dialog.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml";
                                dialog.Multiselect = false;

                                // On OK the raw bytes and the bare file name become process
                                // parameters, and SendOnServer is left unchanged so the process
                                // goes on with them. On cancel it is stopped.
                                if (dialog.ShowDialog() == DialogResult.OK)
                                {
                                    byte[] content = File.ReadAllBytes(dialog.FileName);

                                    process.SetParameterValue("Content", content);
                                    process.SetParameterValue("FileName", Path.GetFileName(dialog.FileName));
                                }
                                else
                                    process.SendOnServer = false;
                            }
                            break;
                        }

                        object data = null;

                        if (thiss != null
                            && thiss.GetTableInfo().GetTableName() == "IES.POLICY_PACK")
                        {
                            bool isPsoType = IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetValues()[0].Company.CompanyType.ToInt32() == 0;
                            // A new pack opens an empty form for company type 0. For other types
                            // the user picks an XML or zip file, LoadPP.Run processes it here and
                            // no form is opened.
                            if (thiss.IsNew())
                            {
                                if (isPsoType)
                                {
                                    data = null;
                                    process.Add(new Process("COMMAND_OPEN_FORM", new PolicyPackForm(isPsoType) { Data = data }));
                                }
                                else
                                {
                                    using (OpenFileDialog dialog = new OpenFileDialog())
                                    {
                                        dialog.Filter = "Xml файл (Пакет полисов) (I*.xml)|I*.xml| Zip файл (Пакет полисов) (I*.zip)|I*.zip";
                                        dialog.Multiselect = false;

                                        if (dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            data = LoadPP.Run(File.ReadAllBytes(dialog.FileName), Path.GetFileName(dialog.FileName), LoadPP.From.OnServerStandAlone);

                                            // The result is handled by its runtime type: an
                                            // Exception is rethrown, and a string is saved as a
                                            // text file in a folder the user picks. For example,
                                            // "I123.xml" yields "FLK_I123.txt" in code page 1251.
                                            // A bool shows the success message, and any other
                                            // value, including null, shows nothing.
                                            if (data is Exception)
                                                throw ((Exception)data);
                                            else if (data is string)
                                            {
                                                using (FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
                                                {
                                                    fbd.ShowNewFolderButton = true;
                                                    fbd.SelectedPath = Path.GetDirectoryName(dialog.FileName);

                                                    if (fbd.ShowDialog() == DialogResult.OK)
                                                        File.WriteAllText(Path.Combine(fbd.SelectedPath, "FLK_" + Path.GetFileNameWithoutExtension(dialog.FileName)) + ".txt", (string)data, Encoding.GetEncoding(1251));
                                                }
                                            }
                                            else if (data is bool)
                                                MessageBox.Show("Загрузка завершена успешно");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An existing pack opens the form with the object itself as its
                                // data.
                                data = thiss;
                                process.Add(new Process("COMMAND_OPEN_FORM", new PolicyPackForm(isPsoType) { Data = data }));
                            }

                        }

                        // The form is opened through the child process added above, so the
                        // original request is never sent to the server.
                        process.SendOnServer = false;
                    }
                    break;
                case "A08ByHand":
                    {

                        // The "as" cast makes a non-pack object a no-op, though SendOnServer is
                        // still cleared below.
                        POLICY_PACK pp = process.Object as POLICY_PACK;

                        if (pp != null)
                        {
                            SelectFlagForm form = new SelectFlagForm();

                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // Only A08 is sent with the flag mask chosen in SelectFlagForm.
                                // The ZP1 case below calls the same runner without a mask.
                                FOMS_HL7_ZP1_Process.Run(pp, FOMS_HL7_ZP1_Process.PPRequestType.A08, form.Mask);
                            }
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "ZP1ByHand":
                    {
                        POLICY_PACK pp = process.Object as POLICY_PACK;

                        if (pp != null)
                        {
                            FOMS_HL7_ZP1_Process.Run(pp, FOMS_HL7_ZP1_Process.PPRequestType.ZP1);
                        }

                        process.SendOnServer = false;
                    }
                    break;
                case "ReplistByHand":
                    {
                        POLICY_PACK pp = process.Object as POLICY_PACK;

                        if (pp != null)
                        {
                            // RepXml is loaded explicitly before it is read. LoadXml throws if the
                            // stored value is not well-formed XML.
                            pp.LoadProperty(new PropertySelector(POLICY_PACK.siaRepXml));
                            pp.EnsureDataLoaded();
                            XmlDocument xRepl = new XmlDocument();
                            xRepl.LoadXml(pp.RepXml.GetValue());

                            // The REPLIST/FILENAME element has to exist, because its text is read
                            // without a null check to become the default save name.
                            XmlNode node = xRepl.SelectSingleNode("REPLIST/FILENAME");

                            MemoryStream protocolStream = new MemoryStream();
                            // The document is re-serialized with indentation in code page 1251
                            // into memory. Disposing the writer flushes it before ToArray reads
                            // the bytes.
                            using (XmlWriter writer = XmlWriter.Create(protocolStream, new XmlWriterSettings() { Indent = true, Encoding = Encoding.GetEncoding(1251) }))
                                xRepl.WriteTo(writer);

                            SaveFileDialog sfd = new SaveFileDialog();
                            sfd.FileName = node.InnerText;
                            sfd.Title = "Сохранение файла протокола";
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                // Nothing is written when the save dialog is cancelled, and the
                                // in-memory copy is then discarded.
                                File.WriteAllBytes(sfd.FileName, protocolStream.ToArray());
                            }
                        }

                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        //Открытие объекта
        public void LoadForm(UICommandCollection collection, BusinessObject bo, string context, DataMode requestType)
        {
            if (bo is POLICY_PACK)
            {
                //открытый
                if (context == OpenContext)
                {
                    // The resend commands are offered only for packs opened from the open-list
                    // context. Exporting the report protocol is offered in every context.
                    collection.AddChildCommand(UICommand.Create("Отправить повторный A08", "A08ByHand"));
                    collection.AddChildCommand(UICommand.Create("Отправить повторный ZP1", "ZP1ByHand"));
                }

                collection.AddChildCommand(UICommand.Create("Выгрузить протокол обработки", "ReplistByHand"));

                // The administration command group is added here only when the administration
                // module is not loaded.
                if (!AdministrationClientModule.IsLoaded())
                    collection.AddCommandGroup(BusinessObject.AdministrationCommandTitle);
            }
        }
    }
}
