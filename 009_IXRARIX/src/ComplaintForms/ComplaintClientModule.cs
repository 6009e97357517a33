/*
 * Reads the module's options from its registration parameters, binds the commands it handles and
 * opens the matching form for each command it receives. InitializeModule runs first and stores six
 * boolean flags; three of them are later handed to ComplaintFormBuilder. BuildCommandList tells
 * the host which command and card-type pairs to route here. ProcessCommand then does the work for
 * "OpenForm" and "COMMAND_OPEN_FORM". It does not show a form directly: it wraps the form in a
 * nested COMMAND_OPEN_FORM process and inserts that into the process output.
 */
namespace ComplaintForms
{
    using System.Collections;
    using System.Collections.Generic;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using GEst.UI.Common;
    using RaldaVia.Expressions;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using OperationModels;
    
    internal partial class ComplaintClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Инициализация модуля (регистрация и инициализация элементов интерфейса)
        /// </summary>
        /// <param name="menu">Главное меню</param>
        /// <param name="ctxMenus">Параметры регистрации модуля</param>
        public override void InitializeModule(MenuNode menu, Hashtable ctxMenus)
        {
            // Each flag is true when the registration parameters contain the named key at all.
            // Only a null check is made, so the string value itself never decides the flag.
            this.AddMoAttribute = ModuleHelper.GetRegistrationInfoString(ctxMenus, "addMoAttribute") != null;
            this.OpenSecondTab = ModuleHelper.GetRegistrationInfoString(ctxMenus, "openSecondTab") != null;
            this.AddAnotherButton = ModuleHelper.GetRegistrationInfoString(ctxMenus, "addAnotherButton") != null;
            this.CsRequestButton = ModuleHelper.GetRegistrationInfoString(ctxMenus, "CsRequestButton") != null;
            this.ForSPSecondLevelCheckBox = ModuleHelper.GetRegistrationInfoString(ctxMenus, "ForSPSecondLevelCheckBox") != null;
            this.IsComplaintSixtyDays = ModuleHelper.GetRegistrationInfoString(ctxMenus, "ComplaintSixtyDays") != null;

            // The toolbar entry is added only when this key is present. It issues the "OpenForm"
            // command handled in ProcessCommand, and the form opens inside a tab.
            if (ModuleHelper.GetRegistrationInfoString(ctxMenus, "OpenControlCardForm") != null)
                Navigatior.AddCommandToContextMenu(MenuHelper.GetSubMenuItem(menu, "ТулбарДляОператоров"), new MenuCommand("Регистрация обращения", "OpenForm"), "IES.Client", @"IES.Client.Resources.document_revert.ico", ActionOpenFormType.openFormInsideTab);
        }

        /// <summary>
        /// Коллекция команд, обрабатываемых модулем.
        /// </summary>
        public override List<CommandBinding> BuildCommandList()
        {
            // Starts from the help items the operation registry returns for this module and
            // appends the module's own bindings to that same list.
            List<CommandBinding> items = AppServices.OperationRegistry.GetHelpItems(this);
            // "OpenForm" is bound with no card type and is added whatever the IsFlk check below
            // decides.
            items.Add(new CommandBinding("OpenForm", null));

            // When IsFlk is true, only the help items and "OpenForm" are returned, so none of the
            // ten card types below are bound to COMMAND_OPEN_FORM by this module.
            if (!ExpressionHelper.IsFlk)
            {
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_WAY"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT_FILE"));
                items.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            }
            return items;
        }

        /// <summary>
        /// Обработка процесса модуля: открытие форм.
        /// </summary>
        /// <param name="process">Обрабатываемый процесс</param>
        /// <param name="output">Результаты обработки</param>
        public override void ProcessCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            string processName = CommandHelper.GetCommandName(process);

            switch (processName) //название процесса
            {
                case "OpenForm": //регистрация обращения
                    {
                        #region открытие формы регистрации
                        // The builder receives ForSPSecondLevelCheckBox, AddMoAttribute and
                        // OpenSecondTab from InitializeModule, in that order.
                        IForm form = new ComplaintFormBuilder(ForSPSecondLevelCheckBox, AddMoAttribute, OpenSecondTab);
                        BusinessObject schetData = (BusinessObject)CommandHelper.GetCommandInputParameter(process);
                        // With no business object as input, a new IES.CONTROL_REGISTRATION_CARD is
                        // created and its state code is set to 1 before binding. Otherwise the
                        // passed object is bound to the form as it is.
                        if (schetData == null)
                        {
                            var registrationCard = (Appeal)QSConfiguration.CreateValueObject("IES.CONTROL_REGISTRATION_CARD", true);
                            registrationCard.State.Code = 1;
                            DialogHelper.SetFormData(form, registrationCard);
                        }
                        else
                        {
                            DialogHelper.SetFormData(form, schetData);
                        }
                        // The form goes into the output as a nested COMMAND_OPEN_FORM process
                        // rather than being shown here, and only then is the wait cursor turned
                        // off.
                        ProcessHelper.InsertOutput(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                        Navigatior.ShowWaitCursor(process, false);
                        break;
                        #endregion
                    }
                case "COMMAND_OPEN_FORM":
                    {
                        #region открытие формы
                        Navigatior.GetProcessParameter(process, "Context");

                        var data = (BusinessObject)CommandHelper.GetCommandInputParameter(process);
                        IForm openform = null;
                        // The form class is chosen by the full path of the card type, and six
                        // reference types share AutoDataForm. A path that matches no case leaves
                        // openform null, so no output is inserted, but the wait cursor is still
                        // reset below.
                        switch (DataObjectHelper.GetFullPath(data.DataCardType))
                        {
                            case "IES.STATEMENT"://заявление
                                openform = new StatementForm();
                                break;
                            case "IES.HANDLING"://решение
                                openform = new HandlingForm();
                                break;
                            case "IES.OTHER"://прочее обращение
                                openform = new OtherForm();
                                break;
                            case "IES.COMPLAINT"://жалоба
                                openform = new ComplaintForm();
                                break;
                            case "IES.PROPOSITION"://предложение
                                openform = new PropositionForm();
                                break;
                            case "IES.COMPLAINT_ORGANIZATION": //жалоба в контролируемую организацию
                                openform = new ComplaintOrganizationForm();
                                break;
                            case "IES.COMPLAINT_ITEM": //пункт жалобы
                                openform = new ComplaintItemForm();
                                break;
                            case "IES.IRP_WAY"://способ доставки
                                openform = new AutoDataForm();
                                break;
                            case "IES.STATEMENT_REASON"://причина обращений
                                openform = new AutoDataForm();
                                break;
                            case "IES.HANDLING_REASON"://причина решения
                                openform = new AutoDataForm();
                                break;
                            case "IES.COMPLAINT_INITIATOR"://инициатор жалобы
                                openform = new AutoDataForm();
                                break;
                            case "IES.COMPLAINT_REASON"://причина жалобы
                                openform = new AutoDataForm();
                                break;
                            case "IES.IRP_ORIGIN_ORGANIZATION"://вышестоящая организация
                                openform = new AutoDataForm();
                                break;
                            case "IES.INSURED_RIGTH_PROTECT_FILE"://файл записи о защите прав
                                // A file record is not opened in a form. It gets a read-only rule
                                // and is marked unchanged, then its FileName and raw byte Content
                                // go to FileViewer. openform stays null, so no form process
                                // follows.
                                ProtectFileRecord fileRecord = (ProtectFileRecord)data;
                                AttributeRuleHelper.ApplyRule(fileRecord, new ActAttributeRule((AccessLevel)PathKind.ReadOnly));
                                StateHelper.SetIsChanged(fileRecord, false);
                                FileViewer.OpenFile(fileRecord.FileName.ToString(), (byte[])fileRecord.Content.Value, null, false, null, null);
                                break;
                        }
                        if (openform != null)
                        {
                            DialogHelper.SetFormData(openform, data);
                            ProcessHelper.InsertOutput(process, new RaldaVia.Common.Process("COMMAND_OPEN_FORM", openform));
                        }
                        Navigatior.ShowWaitCursor(process, false);
                        break;
                        #endregion
                    }

            }
        }

        /// <summary>
        /// The body is empty, so notifications add nothing to menus for this module.
        /// </summary>
        public void HandleNotification(MenuNode menu, BusinessObject data, string tag, ActionContext context)
        {
        }

    }
}
