/*
 * Wires the insured-policy client module into the desktop client. UpdateFeatureValue turns enabled
 * features into toolbar commands and builds registry views filtered by policy state.
 * CreateClientModuleFeatureBases declares those features, including one form-opening feature per
 * entity type. AppendProcess then routes processes by name: file loading, report printing and
 * insured search are handled locally, and COMMAND_OPEN_FORM picks a form from the object's entity
 * description and queues a child process to show it. OpenDocument saves a stored file to the
 * user's temp folder and hands it to the shell to open.
 */
namespace IXRARIX.Client
{
    using GDiag.Processing.Client;
    using GEst.Client.ClientModules;
    using GEst.Entities;
    using GEst.Entities.MetadataExpanding;
    using GEst.Expression;
    using GEst.Processes.UI;
    using GEst.UI.Common;
    using IXRARIX.Entities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Processes;

    public class PolicyClientModule : ClientModuleBase, IClientModuleActivating, ICommandsLoading
    {
        /// <summary>
        /// The features table is keyed by feature name, and a non-null entry means the feature is
        /// enabled, so the matching toolbar command is added. The process names given to these
        /// commands are the ones AppendProcess handles.
        /// </summary>
        public override void UpdateFeatureValue(ICommandFactory commands, Hashtable features)
        {
            // Both toolbar commands go into the same resolved factory and the same group.
            ICommandFactory factory = commands.ResolveCommand("ТулбарДляОператоров");
            if (features["SearchPolicyProcess"] != null)
            {
                factory.AddNetCommand(new NetCommand("Регистр полисов", "SearchPolicyProcess"), "IXRARIX.Client", "IXRARIX.Client.Resources.ActualSizeHS.ico", NetCommand.GroupNames.G4);
            }
            if (features[LoadKFiles] != null)
            {
                factory.AddNetCommand(new NetCommand("Загрузка K файлов", LoadKFiles), "IXRARIX.Client", 
                    "IXRARIX.Client.Resources.ActualSizeHS.ico", NetCommand.GroupNames.G4);
            }
            ICommandFactory factory2 = commands.ResolveCommand("Регистр полисов");
            // Each registry shows INSURED_POLICY rows whose CurrentState equals one state value,
            // here 1.
            ReestrDefinition item = new ReestrDefinition {
                Name = "В обработке",
                FilterTableName = "IXRARIX.INSURED_POLICY",
                FilterExpression = new EqualExpression(INSURED_POLICY.sichCurrentState, new SimpleState(1, "IXRARIX.INSURED_POLICY", "CurrentState")),
                IsNew = false
            };
            ((Collection<CommandBase>) factory2).Add(CommandWrapper.Wrap(NetCommand.FromReestr(item)));
            // Same registry shape, filtered on state value 2.
            item = new ReestrDefinition
            {
                Name = "Приняты",
                FilterTableName = "IXRARIX.INSURED_POLICY",
                FilterExpression = new EqualExpression(INSURED_POLICY.sichCurrentState, new SimpleState(2, "IXRARIX.INSURED_POLICY", "CurrentState")),
                IsNew = false
            };
            ((Collection<CommandBase>) factory2).Add(CommandWrapper.Wrap(NetCommand.FromReestr(item)));
            // Same registry shape, filtered on state value 3.
            item = new ReestrDefinition
            {
                Name = "Отклонены",
                FilterTableName = "IXRARIX.INSURED_POLICY",
                FilterExpression = new EqualExpression(INSURED_POLICY.sichCurrentState, new SimpleState(3, "IXRARIX.INSURED_POLICY", "CurrentState")),
                IsNew = false
            };
            ((Collection<CommandBase>) factory2).Add(CommandWrapper.Wrap(NetCommand.FromReestr(item)));
            // Resolves a nested factory by two names in turn. This registry has no filter
            // expression and leaves IsNew unset, so it lists every TEMP_POLICY_PERIOD row.
            ICommandFactory factory3 = commands.ResolveCommand("Справочники").ResolveCommand("Региональные справочники");
            item = new ReestrDefinition {
                Name = "Сроки действия временного свидетельства",
                FilterTableName = "IXRARIX.TEMP_POLICY_PERIOD"
            };
            ((Collection<CommandBase>) factory3).Add(CommandWrapper.Wrap(NetCommand.FromReestr(item)));
        }

        /// <summary>
        /// Extends the base list. Each COMMAND_OPEN_FORM entry names an entity that has a matching
        /// case in AppendProcess. The three print features are bound to INSURED_POLICY.
        /// </summary>
        public override List<ClientModuleFeatureBase> CreateClientModuleFeatureBases()
        {
            List<ClientModuleFeatureBase> list = base.CreateClientModuleFeatureBases();
            list.Add(new ClientModuleFeatureBase("SearchPolicyProcess", null));
            list.Add(new ClientModuleFeatureBase(LoadKFiles, null));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.INSURED_POLICY"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.INSURED"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.INSURED_CONTACT"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.OLD_PERSON"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.POLICY_PERSONB"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.PERSONB_TYPE"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.DOCUMENT"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.ISSUE_TYPE"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.TEMP_POLICY_PERIOD"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.ATTACHMENT_INFO"));
            list.Add(new ClientModuleFeatureBase("COMMAND_OPEN_FORM", "IXRARIX.CONTACT_TYPE"));
            list.Add(new ClientModuleFeatureBase("PrintPolicy", "IXRARIX.INSURED_POLICY"));
            list.Add(new ClientModuleFeatureBase("PrintDeclaration", "IXRARIX.INSURED_POLICY"));
            list.Add(new ClientModuleFeatureBase("PrintDeclarationLost", "IXRARIX.INSURED_POLICY"));
            return list;
        }

        public override void AppendProcess(Process process, ProcessOutput processOutput)
        {
            // A Context parameter that is missing or not a string becomes null.
            string s = process.GetParameter("Context") as string;
            BaseObject un = null;
            // un stays null for objects that are not BaseObject, such as the ReestrDefinition
            // carried by registry commands.
            if (process.Object is BaseObject)
            {
                un = (BaseObject) process.Object;
            }
            string name = process.Name;
            // This name is compared before the switch, and after loading the process is kept on
            // the client.
            if (name == LoadKFiles)
            {
                // The file dialog filter offers only K*.xml files. The remaining arguments are
                // passed as literals.
                Utils.LoadSelectedFile("К файл (K*.xml)|K*.xml", 0, 21, false, false, null, null);
                process.SendOnServer = false;
                return;
            }
            // Handled cases mark the process client-only. Unknown names return without setting
            // SendOnServer at all.
            switch (name)
            {
                case "PrintPolicy":
                    // POLICY_FORM is the only report shown with the fourth argument set to true.
                    Utils.Show(process.Object, "POLICY_FORM", false, true, null);
                    process.SendOnServer = false;
                    return;

                case "PrintDeclaration":
                    Utils.Show(process.Object, "POLICY_DECLARATION", false, false, null);
                    process.SendOnServer = false;
                    return;

                case "PrintDeclarationLost":
                    Utils.Show(process.Object, "POLICY_DECLARATION_LOST", false, false, null);
                    process.SendOnServer = false;
                    return;

                case "SearchPolicyProcess":
                    // Runs a modal insured search. Its result is read from the returned map using
                    // the search process itself as the key.
                    Process findProcess = OpenFormProcess.Create(new FindInsuredForm(), true);
                    BaseObject insured = findProcess.Run()[findProcess] as BaseObject;
                    if (insured != null)
                    {
                        // The actual policy relation is loaded before the cast and the property
                        // read. The cast assumes the search returned an INSURED.
                        insured.GetIncludings().AddRelation(INSURED.sipActualInsuredPolicy);
                        insured.SuppressEvents(false);
                        // ForceModal is set on the outer process, and the policy opens in a child
                        // process with the "registry" argument.
                        process.SetParameterValue("ForceModal", true);
                        process.Add(OpenFormProcess.Create(((INSURED) insured).ActualInsuredPolicy, true, "registry"));
                    }
                    // If the search is cancelled and returns null, nothing is opened, but the
                    // process still stays on the client.
                    process.SendOnServer = false;
                    return;

                case "COMMAND_OPEN_FORM":
                    break;

                default:
                    return;
            }

            IForm form = null;
            if (un != null)
            {
                switch (un.Description.Name)
                {
                    case "IXRARIX.TEMP_INSURED_POLICY":
                    case "IXRARIX.INSURED_POLICY":
                        // Only the exact context PrInfo selects PrInsuredForm. Any other context,
                        // including null, gets CustomInsuredPolicyForm, for both the temporary and
                        // the regular policy entity.
                        if (s == "PrInfo")
                        {
                            form = new PrInsuredForm();
                        }
                        else
                        {
                            form = new CustomInsuredPolicyForm();
                        }
                        break;

                    case "IXRARIX.INSURED":
                        // Only the exact context WorkWithAttachments selects the attachments
                        // search. Both variants force modal display.
                        if (string.IsNullOrEmpty(s) || !s.Equals("WorkWithAttachments"))
                        {
                            form = new FindInsuredForm();
                        }
                        else
                        {
                            form = new FindAttachmentsInsuredForm();
                        }
                        process.SetParameterValue("ForceModal", true);
                        break;

                    case "IXRARIX.INSURED_CONTACT":
                        form = new InsuredContactForm();
                        break;

                    case "IXRARIX.POLICY_PERSONB":
                        // A saved record is opened as an external document rather than a form, and
                        // StopProcessing is set. Because form stays null, no child process is
                        // queued. A new record gets the edit form.
                        if (!un.IsNew)
                        {
                            POLICY_PERSONB policyb = un as POLICY_PERSONB;
                            // Loads the related record and FILE.Name before OpenDocument reads the
                            // name.
                            policyb.AddIncluding(new SingleRelationIncluding());
                            policyb.GetIncludings().AddField(new GEst.Expression.Path(FILE.siaName));
                            policyb.SuppressEvents(false);
                            OpenDocument(policyb);
                            process.StopProcessing = true;
                        }
                        else
                        {
                            form = new PolicyPersonbForm();
                        }
                        break;

                    case "IXRARIX.PERSONB_TYPE":
                    case "IXRARIX.ISSUE_TYPE":
                    case "IXRARIX.CONTACT_TYPE":
                    case "IXRARIX.TEMP_POLICY_PERIOD":
                        // All four lookup entities share the generic data form.
                        form = new AutoDataForm();
                        break;

                    case "IXRARIX.OLD_PERSON":
                        form = new OldPersonForm();
                        break;

                    case "IXRARIX.DOCUMENT":
                        form = new DocumentForm();
                        break;

                    case "IXRARIX.ATTACHMENT_INFO":
                        form = new AttachmentInfoForm();
                        break;
                }
            }
            else
            {
                // Without a BaseObject, only a ReestrDefinition, such as those built in
                // UpdateFeatureValue, gets a list form. Any other object opens nothing.
                ReestrDefinition definition2 = process.Object as ReestrDefinition;
                if (definition2 != null)
                {
                    form = new ReestrListForm(definition2);
                }
            }
            // The form receives the object as its data (null for registry lists) and this module
            // as its schema component. It is then shown through a queued child process of the same
            // name.
            if (form != null)
            {
                ((IFormOwner) form).Data = un;
                ((IComponentContainer) form).SchemaComponent = this;
                process.Add(new Process("COMMAND_OPEN_FORM", form));
            }
            // Reached by every COMMAND_OPEN_FORM path, so form opening never goes to the server.
            process.SendOnServer = false;
        }

        /// <summary>
        /// Null stays null, and a whitespace-only string becomes null. Any other value is trimmed
        /// and upper-cased with invariant culture, for example "  abc " becomes "ABC".
        /// </summary>
        public static string ImproveName(string name)
        {
            if (name != null)
            {
                name = name.Trim();
                if (name.Length == 0)
                {
                    return null;
                }
                name = name.ToUpperInvariant();
            }
            return name;
        }

        /// <summary>
        /// Only the extension of the decoded stored name is kept and appended to a random name. For
        /// example, "scan.pdf" could become "k2j4x0qa.b1c.pdf", so the shell still picks the viewer
        /// by the .pdf suffix. A name with no extension produces a file with only the random name.
        /// </summary>
        private void OpenDocument(POLICY_PERSONB ppb)
        {
            string extension = System.IO.Path.GetExtension(ppb.Name.ToDecodedString());
            string fileName = System.IO.Path.GetRandomFileName() + extension;
            string path = System.IO.Path.Combine(RaldaVia.Client.Utils.UserTempDirectory, fileName);
            // The content is fetched through a process call and written to the temp file before
            // the file is launched.
            byte[] fileContent = GetFileContentProcess.Run(ppb);
            System.IO.File.WriteAllBytes(path, fileContent);
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(path);
            startInfo.CreateNoWindow = false;
            // UseShellExecute lets the operating system open the file with its associated
            // application instead of running it as an executable.
            startInfo.UseShellExecute = true;
            process.StartInfo = startInfo;
            process.Start();
        }

        /// <summary>
        /// Activation and command loading share the same access check.
        /// </summary>
        bool IClientModuleActivating.CanActivating() => 
            Utils.TryClientModuleAccess();

        bool ICommandsLoading.CanLoadingCommands() => 
            Utils.TryClientModuleAccess();

        /// <summary>
        /// Looks the module up by its module key and class name.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new NameKey("IXRARIX", "PolicyClientModule"));
        }
    }
}
