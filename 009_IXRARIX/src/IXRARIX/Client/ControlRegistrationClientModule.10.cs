/*
 * Registers the citizen-appeal registration client module and routes its requests to forms.
 * CreateMenuCommands reads feature flags and may add an "OpenForm" toolbar command. ClientRequests
 * declares which requests the module claims. ProcessClientCommand answers "OpenForm" by building
 * ControlRegistrationForm around a new or supplied card, and answers "COMMAND_OPEN_FORM" by
 * choosing a form from the business object's entity type. The flags set in CreateMenuCommands are
 * stored on the module and later passed to ControlRegistrationForm, so that call decides how the
 * form is configured.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RaldaVia.Common;
using RaldaVia.Client;
using GEst.Client.ClientModules;
using IXRARIX.Client.Resources;
using System.Collections;
using IXRARIX.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Entities;
using RaldaVia.Utility;
using IXRARIX.Processes;
using Department = IXRARIX.Entities.Department;
using GEst.BLL.Services;
using GEst.Client;
using IXRARIX.Server;
using GEst.BLL.Accounting;
using GEst.BLL.Contracts;
using GEst.UI.Common.Actions;
using StatusType = IXRARIX.Entities.StatusType;

namespace IXRARIX.Client
{
    class ControlRegistrationClientModule : ClientModuleBase, IClientModule
    {

        public override void CreateMenuCommands(Collection<GEst.UI.Common.Commands.MenuCommand> commands, Hashtable features)
        {
            // Each flag is true when its key is present in the hashtable with a non-null value,
            // whatever that value is; a missing key gives null from the Hashtable indexer and so
            // false.
            AddMoAttribute = features["addMoAttribute"] != null;
            OpenSecondTab = features["openSecondTab"] != null;
            AddAnotherButton = features["addAnotherButton"] != null;
            CsRequestButton = features["CsRequestButton"] != null;
            ForSPSecondLevel = features["ForSPSecondLevelCheckBox"] != null;
            ComplaintSixtyDays = features["ComplaintSixtyDays"] != null;

            // The toolbar entry appears only when this feature is configured; its process name
            // "OpenForm" matches the request claimed in ClientRequests and the case handled in
            // ProcessClientCommand.
            if (features["OpenControlCardForm"] != null)
            {
                commands["ТулбарДляОператоров"].AddGroup(new MenuCommand("Регистрация обращения", "OpenForm"), "IES.Client", "IES.Client.Resources.document_revert.ico", 3);
            }
        }

        public override List<ClientRequest> ClientRequests
        {
            get
            {
                // The "OpenForm" request is claimed in every case; Add is chained, so each call
                // returns the list that the next one extends.
                var requests = base.ClientRequests
                    .Add(new ClientRequest("OpenForm"));
                // These ten COMMAND_OPEN_FORM requests are claimed here only when
                // InsuredRightsClientModule is not loaded; when it is loaded, this module does not
                // claim those entity types.
                if (!InsuredRightsClientModule.IsLoaded)
                {
                    requests
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.IRP_WAY"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT_FILE"))
                        .Add(new ClientRequest("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
                }
                return requests;
            }
        }


        public override void ProcessClientCommand(Process process, ProcessOutput processOutput)
        {
            string processName = process.Name;
            switch (processName)
            {
                case "OpenForm":
                    // The form takes the flags captured in CreateMenuCommands, so their values at
                    // this point depend on that earlier call.
                    IForm controlCardForm = new ControlRegistrationForm(ForSPSecondLevel, AddMoAttribute, OpenSecondTab);

                    var controlCard = (BusinessObject)process.Object;
                    // With no object on the process a fresh card is created and its
                    // Source.NumberKind is set to 1; otherwise the supplied object becomes the
                    // form data unchanged.
                    if (controlCard == null)
                    {
                        var newControlCard = (CONTROL_REGISTRATION_CARD)BusinessObject.CreateObject("IES.CONTROL_REGISTRATION_CARD", true);
                        newControlCard.Source.NumberKind = 1;

                        controlCardForm.Data = newControlCard;
                    }
                    else
                    {
                        controlCardForm.Data = controlCard;
                    }
                    
                    // The form is not opened here; it is passed as the object of a child
                    // COMMAND_OPEN_FORM process, and SendOnServer is cleared so this request is
                    // handled on the client only.
                    process.Add(new Process("COMMAND_OPEN_FORM", controlCardForm));
                    process.SendOnServer = false;
                    break;
                case "COMMAND_OPEN_FORM":
                    {
                        var processContext = process.GetParameter(VCProcessParameter.Context);
                        var bo = process.Object as BusinessObject;

                        IForm form = null;

                        // The entity type name selects the form; any name not listed leaves form
                        // null, so nothing is opened, though SendOnServer is still cleared below.
                        switch ((bo as BusinessObject).EntityType.EntityTypeName)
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
                            // These six entity types share the generic AutoDataForm rather than a
                            // dedicated form.
                            case "IES.IRP_WAY":
                            case "IES.STATEMENT_REASON":
                            case "IES.HANDLING_REASON":
                            case "IES.COMPLAINT_INITIATOR":
                            case "IES.COMPLAINT_REASON":
                            case "IES.IRP_ORIGIN_ORGANIZATION":
                                form = new AutoDataForm();
                                break;
                            // File entries skip the form path entirely: the filter is set to
                            // FILE.siaName, HaveDataLoad(false) is called, and the name and
                            // content are passed to ClientFile.OpenFileSimple, leaving form null.
                            case "IES.INSURED_RIGTH_PROTECT_FILE":
                                var file = (INSURED_RIGTH_PROTECT_FILE)bo;
                                file.SetFilter(new FilterCollection(FILE.siaName));
                                file.HaveDataLoad(false);
                                ClientFile.OpenFileSimple(file.Name, file.Content.Content, null, false, null, null);
                                break;
                        }
                        // Data is assigned before the RequestOpenForm child process is queued, so
                        // the form already holds its object when the child process reaches it.
                        if (form != null)
                        {
                            form.Data = bo;
                            process.Add(new Process(VCProcessCommand.RequestOpenForm, form));
                        }
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        public void Execute(ContractorActions collection, BusinessObject bo, string context, MassRequestType requestType)
        {
        }

    }

}
