/*
 * Administrator client module for five WELTELIN entity types. It adds a load command and one
 * class-wizard node per entity to the navigation tree, and lists the same commands for startup and
 * the toolbar. ProcessOpenFormRequest turns an open-form request into an auto data form for the
 * classifier, and OnCommand handles the load. The command names and entity strings must match
 * across these methods for a node or button to reach its handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.OperationContextEntities;
using RaldaVia.Common.ClientStructureTypes;
using RaldaVia.Client;
using RaldaVia.Client.Operations;
using RaldaVia.Client.UserInterface;
using RaldaVia.Client.UserInterface.DataViews;
using GEst.UI.Common;

using DataForm = RaldaVia.Client.AutoDataForm;
using GEst.Client.BL;

namespace WeltelinModules
{
    partial class AdministratorClientModule : RaldaVia.Client.ClientModuleBase, GEst.Client.ClientModules.IClientModule
    {
        static AdministratorClientModule()
        {
            moduleKey = new ModuleKey("WELTELIN", "AdministratorClientModule");
        }

        #region IClientModule
        internal static bool IsAdministratorAvailable
        {
            get { return moduleKey.IsAvailable(); }
        }

        #region Public Instance Methods
        public override void InitializeModule(MenuItem navTree, Hashtable properties)
        {
            // The load node's command name must equal the LoadWELTELIN case in OnCommand.
            MenuItem adminGroup = MainForm.GetSubGroupNavTreeNode(navTree, "Модуль Администратора/Сервис");
            adminGroup.Add(new NavigationTreeCommandNode("Загрузить ФИАС", "LoadWELTELIN"));
            MenuItem adminTreeGroup = MainForm.GetOrCreateTreeViewNode(navTree, "Мастера");
            // The wizard nodes go one level further down, under a child with an empty name beneath
            // the second group.
            adminTreeGroup = MainForm.GetOrCreateTreeViewNode(adminTreeGroup, "");

            // Each descriptor pairs a caption with the entity type that ProcessOpenFormRequest
            // later matches against context.Classifier. InitInTag is set on every descriptor
            // before its node is wrapped for the class wizard.
            FormDescriptor node = new FormDescriptor { Caption = "Реестр образующих элементов" };
			((INamedFormItem)node).EntityType = "WELTELIN.ADDROBJ";
			node.InitInTag = true;
			adminTreeGroup.Add(MainForm.CreateNavigationTreeForClassWizard(MainForm.CreateNavigationTreeNodeForClass(node)));

            node = new FormDescriptor { Caption = "Сведения по отдельным зданиям, сооружениям" };
			((INamedFormItem)node).EntityType = "WELTELIN.HOUSE";
			node.InitInTag = true;
			adminTreeGroup.Add(MainForm.CreateNavigationTreeForClassWizard(MainForm.CreateNavigationTreeNodeForClass(node)));

            node = new FormDescriptor { Caption = "Сведения по нормативному документу" };
			((INamedFormItem)node).EntityType = "WELTELIN.NORMDOC";
			node.InitInTag = true;
			adminTreeGroup.Add(MainForm.CreateNavigationTreeForClassWizard(MainForm.CreateNavigationTreeNodeForClass(node)));

            node = new FormDescriptor { Caption = "Сведения по помещениям" };
			((INamedFormItem)node).EntityType = "WELTELIN.ROOM";
			node.InitInTag = true;
			adminTreeGroup.Add(MainForm.CreateNavigationTreeForClassWizard(MainForm.CreateNavigationTreeNodeForClass(node)));
			
			node = new FormDescriptor { Caption = "Сведения по земельным участкам" };
			((INamedFormItem)node).EntityType = "WELTELIN.STEAD";
			node.InitInTag = true;
			adminTreeGroup.Add(MainForm.CreateNavigationTreeForClassWizard(MainForm.CreateNavigationTreeNodeForClass(node)));
        }

        /// <summary>
        /// Extends the list from GetUICommand with the load command and one open-form command per
        /// entity type. The toolbar list below starts from GetSingleUICommand instead and leaves
        /// out the load command.
        /// </summary>
        public override List<CommandItem> GetStartupCommands()
        {
            List<CommandItem> commands = OperationsSupplier.GetUICommand(this);
			commands.Add(new CommandItem("LoadWELTELIN", null));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return commands;
        }

        public override List<CommandItem> GetToolbarCommands()
        {
            List<CommandItem> commands = OperationsSupplier.GetSingleUICommand(this);
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.ADDROBJ"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.HOUSE"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.NORMDOC"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.ROOM"));
			commands.Add(new CommandItem("COMMAND_OPEN_FORM", "WELTELIN.STEAD"));
            return commands;
        }

        #region OnCommand
        /// <summary>
        /// Acts only in the Execute phase, and only for an open-form command whose single context
        /// is a ClassifierContext; the as-cast turns any other context into null, so nothing is
        /// output.
        /// </summary>
        public override void ProcessOpenFormRequest(ProcessKind phase, Process p, ProcessOutput output)
        {
            if (phase == ProcessKind.Execute)
            {
                ClassifierContext context = null;
                if (p.CommandName == "COMMAND_OPEN_FORM")
                {
                    context = OperationsSupplier.GetSingleContextFromProcess(p) as ClassifierContext;
                }
                if (context != null)
                {
                    // The selected command is reset as soon as a classifier context is found, even
                    // when no form is produced below.
                    OperationsSupplier.ResetSelectedCommand(p, false);

                    GEst.UI.Common.IForm form = null;
                    string pName = p.Parameters["Context"] as string;
                    // A form is built only when the process carries a Context parameter that is a
                    // string passing StringUtils.IsSet; a missing or non-string parameter gives
                    // null here.
                    if (StringUtils.IsSet(pName))
                    {
                        // Every listed classifier gets an auto data form initialized with
                        // Init(true). An unlisted classifier leaves form null, and the request
                        // ends without output.
                        switch (context.Classifier)
                        {
                            case "WELTELIN.ADDROBJ":
                                form = new DataForm();
                                ((DataForm)form).Init(true);
                                break;
                            case "WELTELIN.HOUSE":
                                form = new DataForm();
                                ((DataForm)form).Init(true);
                                break;
                            case "WELTELIN.NORMDOC":
                                form = new DataForm();
                                ((DataForm)form).Init(true);
                                break;
                            case "WELTELIN.ROOM":
                                form = new DataForm();
                                ((DataForm)form).Init(true);
                                break;
                            case "WELTELIN.STEAD":
                                form = new DataForm();
                                ((DataForm)form).Init(true);
                                break;
                        }

                        if (form != null)
                        {
                            // A context already set on the form is kept; otherwise the request's
                            // context is attached before the form is returned as the output
                            // process's object.
                            if (form.SingleContext == null)
                            {
                                form.SingleContext = context;
                            }
                            p.OutputParameters.Add(new Process("COMMAND_OPEN_FORM", form as Object));
                        }
                    }
                }
                return;
            }
        }
        #endregion

        #region OnCommand
        /// <summary>
        /// Обработка команд приложения.
        /// </summary>
        public override void OnCommand(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput output)
        {
            // The context is cast before the command is examined, so any non-null context that is
            // not a ClassifierContext throws for every command.
            ClassifierContext context = (ClassifierContext)OperationsSupplier.GetSingleContextFromProcess(p);
            switch (p.CommandName)
            {
                case "LoadWELTELIN":
                    {
                        System.Windows.Forms.FolderBrowserDialog p_impl_test = new System.Windows.Forms.FolderBrowserDialog();
                        // Only a confirmed dialog passes the selected folder to the loader. On
                        // cancel nothing is loaded, but the command is reset in both cases.
                        if (p_impl_test.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
							WELTELIN_Classes.LoadWELTELIN(p_impl_test.SelectedPath);
                        }
                        OperationsSupplier.ResetSelectedCommand(p, false);
                        break;
                    }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
