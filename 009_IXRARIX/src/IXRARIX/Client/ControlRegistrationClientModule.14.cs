/*
 * Registers and serves client-side processes that open the control registration card and, when
 * InsuredRightsClientModule is not loaded, a set of IES reference and file objects.
 * InitializeModule reads feature flags into fields and may add a toolbar command that starts the
 * OpenForm process. GetProcessKeys declares which process names and data types this module
 * answers. Prepare then turns each matching process into a child COMMAND_OPEN_FORM process
 * carrying a ready form, or opens a stored file directly. InitializeModule must run before Prepare
 * builds the card form, since the form takes three of the flags in its constructor.
 */
#region
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;

#endregion

namespace IXRARIX.Client
{
    internal partial class ControlRegistrationClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Each flag is true when its key is present in the features table given to
        /// InitializeModule, and false until that call runs.
        /// </summary>
        bool AddMoAttribute, OpenSecondTab, AddAnotherButton, CsRequestButton, ForSPSecondLevel, ComplaintSixtyDays;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // Only presence counts: any non-null value, whatever it holds, sets the flag, and a
            // missing key leaves it false.
            AddMoAttribute = features[ "addMoAttribute"] != null;
            OpenSecondTab = features[ "openSecondTab"] != null;
            AddAnotherButton = features[ "addAnotherButton"] != null;
            CsRequestButton = features[ "CsRequestButton"] != null;
            // The feature key here is ForSPSecondLevelCheckBox, while the field is
            // ForSPSecondLevel.
            ForSPSecondLevel = features[ "ForSPSecondLevelCheckBox"] != null;
            ComplaintSixtyDays = features[ "ComplaintSixtyDays"] != null;
            // The toolbar command is added only when the OpenControlCardForm feature is present.
            // It starts an OpenForm process with no object, so Prepare creates a fresh card.
            if(features[ "OpenControlCardForm"] != null)
            {
                commands[ "ТулбарДляОператоров" ].AddCommand(
                    RaldaVia.Client.UI.Command.CreateProcess("Регистрация обращения", "OpenForm"), "IES.Client"
                  , "IES.Client.Resources.document_revert.ico", RaldaVia.Client.UI.CommandDisplayMode.ImageAndText);
            }
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            var list = base.GetProcessKeys();
            // OpenForm is registered with a null data type, so it is claimed by name alone.
            list.Add( new ProcessKey( "OpenForm", null));
            // The ten COMMAND_OPEN_FORM keys below are claimed only while
            // InsuredRightsClientModule is not loaded.
            if(!InsuredRightsClientModule.IsLoaded)
            {
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.IRP_WAY"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT_FILE"));
                list.Add( new ProcessKey( "COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            }
            return list;
        }

        public override void Prepare( RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var name = process.Name;
            if(name == "OpenForm")
            {
                GEst.UI.Common.IForm form = new ControlRegistrationForm( ForSPSecondLevel,
                                                                            AddMoAttribute, OpenSecondTab);
                // A process started from the toolbar carries no object, so a new card instance is
                // requested and the form always gets data.
                var inst = (BaseObject)process.Object;
                if(inst == null)
                {
                    inst = BaseObject.GetInstance( "IES.CONTROL_REGISTRATION_CARD", true);
                }
                form.Data = inst;
                // The form travels as the object of a child COMMAND_OPEN_FORM process, and
                // SendOnServer is cleared so handling stays on the client.
                process.Add( new RaldaVia.Common.Process( "COMMAND_OPEN_FORM", form));
                process.SendOnServer = false;
            }
            else if(name == "COMMAND_OPEN_FORM")
            {
                process.GetParameter( "Context");
                var bo = (BaseObject)process.Object;
                GEst.UI.Common.IForm form = null;
                // The form is chosen by the object's DataName, and six reference types share
                // AutoDataForm.
                switch(bo.DataName)
                {
                    case "IES.STATEMENT":
                        form = new StatementForm();
                        break;
                    case "IES.HANDLING":
                        form = new HandlingForm();
                        break;
                    case "IES.OTHER":
                        form = new OtherForm();
                        break;
                    case "IES.COMPLAINT":
                        form = new ComplaintForm();
                        break;
                    case "IES.PROPOSITION":
                        form = new PropositionForm();
                        break;
                    case "IES.COMPLAINT_ORGANIZATION":
                        form = new ComplaintOrganizationForm();
                        break;
                    case "IES.COMPLAINT_ITEM":
                        form = new ComplaintItemForm();
                        break;
                    case "IES.IRP_WAY":
                    case "IES.STATEMENT_REASON":
                    case "IES.HANDLING_REASON":
                    case "IES.COMPLAINT_INITIATOR":
                    case "IES.COMPLAINT_REASON":
                    case "IES.IRP_ORIGIN_ORGANIZATION":
                        form = new AutoDataForm();
                        break;
                    // A file object opens its stored content under its Name through the client
                    // file helper. Form stays null, so no child process is added for it.
                    case "IES.INSURED_RIGTH_PROTECT_FILE":
                        var file = (IXRARIX.Entities.INSURED_RIGTH_PROTECT_FILE)bo;
                        GEst.Client.ClientFile.OpenFileSimple( file.Name.Value, file.GetContent(), null, false,
                            null, null);
                        break;
                }
                // A type matched by no case leaves form null and adds nothing, but SendOnServer is
                // still cleared below.
                if(form != null)
                {
                    form.Data = bo;
                    process.Add( new RaldaVia.Common.Process( "COMMAND_OPEN_FORM", form));
                }
                process.SendOnServer = false;
            }
        }

        /// <summary>
        /// Adds no context commands for any object.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {}

    }
}
