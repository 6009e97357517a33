/*
 * Sets up a client module from the presence of named parameters, optionally adds a toolbar button,
 * and handles two commands that open forms. InitializeModule stores flags in fields, and DoCommand
 * later passes three of them to the registration form it builds for "OpenForm". GetCommands offers
 * "OpenForm" to every user, and one "COMMAND_OPEN_FORM" entry per entity type only to non-admin
 * users. DoCommand either wraps the edited card, or a freshly created one, in a registration form,
 * or picks a form class by the edited entity's type name. In both cases it binds the entity to the
 * form and queues a process that opens it.
 */
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Client.UI.ControlCardNS;
using IXRARIX.Client.UI.StatementNS;
using IXRARIX.Common;
using IXRARIX.Entities;
using GEst.Entities;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace ComplaintRegistration
{
    /// <summary>
    /// Клиентский модуль для типа объекта контрольной карты
    /// </summary>
    internal class ComplaintRegistrationModule : ClientModuleBase, IActionProviderModule
    {
        /// <summary>
        /// Each flag is set once in InitializeModule and is true whenever its key is present in the
        /// parameters, whatever the value. The first, second and fifth flags are passed to
        /// ControlRegistrationCardForm in DoCommand.
        /// </summary>
        bool addMoAttribute;
        bool openSecondTab;
        bool addAnotherButton;
        bool addCsRequestButton;
        bool forSPSecondLevel;
        bool complaintSixtyDays;

        public override void InitializeModule(ModuleDescriptor moduleDescriptor, Hashtable parameters)
        {
            // Only presence is tested, so a parameter whose value is "false" or "0" still switches
            // the flag on.
            addMoAttribute = parameters.GetParameterValue("addMoAttribute") != null;
            openSecondTab = parameters.GetParameterValue("openSecondTab") != null;
            addAnotherButton = parameters.GetParameterValue("addAnotherButton") != null;
            addCsRequestButton = parameters.GetParameterValue("CsRequestButton") != null;
            forSPSecondLevel = parameters.GetParameterValue("ForSPSecondLevelCheckBox") != null;
            complaintSixtyDays = parameters.GetParameterValue("ComplaintSixtyDays") != null;

            // The button is bound to the "OpenForm" command under a descriptor derived from this
            // module's own descriptor, so it appears only when this parameter is supplied.
            if (parameters.GetParameterValue("OpenControlCardForm") != null)
            {
                ClientModuleHelper.AddToolBarCommand(ModuleHelper.CreateModuleDescriptor(moduleDescriptor, "ТулбарДляОператоров"), 
                    new DisplayInfo("Регистрация обращения", "OpenForm"), "IES.Client", "IES.Client.Resources.document_revert.ico",ToolBarItemSpace.NotAlign);
            }
        }

        public override List<CommandItem> GetCommands()
        {
            List<CommandItem> _commandDescriptors = base.GetCommands();
            _commandDescriptors.Add(new CommandItem("OpenForm", null));

            // Admin users get only "OpenForm". For other users each entry pairs
            // "COMMAND_OPEN_FORM" with a type name. IES.INSURED_RIGTH_PROTECT has no case in
            // DoCommand's switch, so for that type no form is produced.
            if (!Security.CurrentUserIsAdmin())
            {
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.IRP_WAY"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT_FILE"));
                _commandDescriptors.Add(new CommandItem("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            }
            return _commandDescriptors;
        }

        /// <summary>
        /// Общий обработчик команд
        /// </summary>
        /// <param name="process">Командный объект</param>
        /// <param name="processOutput">объект, содержащий результат выполнения команды</param>
        public override void DoCommand(global::RaldaVia.Common.Process process, global::RaldaVia.Common.ProcessOutput processOutput)
        {
            string commandName = process.GetCommand();

            // Any other command returns here, before SetPreventDisplaying at the end of the method
            // is reached.
            if (!(commandName == "OpenForm" || commandName == "COMMAND_OPEN_FORM"))
                return;

            if (commandName == "OpenForm")
            {
                IForm registrationForm = new ControlRegistrationCardForm(forSPSecondLevel, addMoAttribute, openSecondTab);
                ProcessEntity cc = (ProcessEntity)process.GetEditingObject();
                // A null editing object means a new registration: a card is created through the
                // factory instead of editing an existing one.
                if (cc == null)
                {
                    ControlRegistrationCard newCard = (ControlRegistrationCard)EntityFactory.CreateEntity("IES.CONTROL_REGISTRATION_CARD", true);
                    // The status is set before the card is bound, so the form opens on a card
                    // whose header status is already 1.
                    newCard.Header.Status = 1;
                    AssociateEntityWithForm(registrationForm, newCard);
                }
                else
                {
                    AssociateEntityWithForm(registrationForm, cc);
                }
                // The form is not shown here; it is handed back as a "COMMAND_OPEN_FORM" process
                // in the output list.
                process.ProcessOutput.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", registrationForm));
            }
            else
            {
                process.GetClientContext("Context");
                ProcessEntity cardEntity = (ProcessEntity)process.GetEditingObject();

                // Открыть форму редактирования контрольных карт:
                IForm form = null;
                // The entity's metadata type name picks the form. A name with no matching case
                // leaves form null, and nothing is queued.
                string typeName = cardEntity.MType.Name;

                switch (typeName)
                {
                    case "IES.STATEMENT":
                        form = new StatementFormClient();
                        break;
                    case "IES.HANDLING":
                        form = new StatementHandlingFormClient();
                        break;
                    case "IES.OTHER":
                        form = new StatementOtherFormClient();
                        break;
                    case "IES.COMPLAINT":
                        form = new C_STMT_COMPL_FormClient();
                        break;
                    case "IES.PROPOSITION":
                        form = new StatementPropositionFormClient();
                        break;
                    case "IES.COMPLAINT_ORGANIZATION":
                        form = new C_STMT_COMPL_ORG_Form();
                        break;
                    case "IES.COMPLAINT_ITEM":
                        form = new COMPLAINT_ITEM_Form();
                        break;
                    // These six reference types all share the generic AutoDataForm.
                    case "IES.IRP_WAY":
                    case "IES.STATEMENT_REASON":
                    case "IES.HANDLING_REASON":
                    case "IES.COMPLAINT_INITIATOR":
                    case "IES.COMPLAINT_REASON":
                    case "IES.IRP_ORIGIN_ORGANIZATION":
                        form = new AutoDataForm();
                        break;
                    case "IES.INSURED_RIGTH_PROTECT_FILE":
                        // No form is opened for a file entity. It is set read-only and passed to
                        // MarkObjectAsTemp with false. Its stored content is then cast to a byte
                        // array and opened through FileHelper under the attachment's file name.
                        // Because form stays null, nothing is added to the output.
                        IRPNPN_File fileEntity = (IRPNPN_File)cardEntity;
                        fileEntity.SetObjectContext(new ObjectContext(ObjectContextType.ReadOnly));
                        UIHelper.MarkObjectAsTemp(fileEntity, false);
                        FileHelper.OpenFile(fileEntity.GetAttachField().FileName, (byte[])fileEntity.Content.FileStore, null, false, null, null);
                        break;
                }
                if (form != null)
                {
                    // сохранение карты в контекст формы
                    AssociateEntityWithForm(form, cardEntity);
                    process.ProcessOutput.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }
            }

            // Both branches reach this line, including the case where no form was produced.
            process.ProcessOutput.SetPreventDisplaying(false);
        }

        /// <summary>
        /// This method is required by IActionProviderModule; this module adds no context-menu
        /// entries.
        /// </summary>
        public void ExtendContextMenu(ModuleDescriptor descriptor, ProcessEntity card, string toolBarTab, ControlCardMaterialObjectProcessFlag processFlag)
        {

        }

    }
}
