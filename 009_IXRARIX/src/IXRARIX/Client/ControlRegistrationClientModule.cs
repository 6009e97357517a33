/*
 * Defines a client module for control registration cards and their related objects. DefineMenu
 * turns feature keys into flags and may add a toolbar command that starts "OpenForm".
 * NeedForProcess handles "OpenForm" by placing a new or existing card in a ControlRegistrationForm
 * that gets three of those flags. It then adds a nested "COMMAND_OPEN_FORM" process that carries
 * the form. Its "COMMAND_OPEN_FORM" branch picks a form by the object's description name, or opens
 * a file object's content directly. Flags that reach the form are read only as DefineMenu last set
 * them.
 */
namespace IXRARIX.Client
{
    using System;
    using System.Collections.Generic;
    using GEst.UI.Common;
    using GEst.Client;
    using RaldaVia.Client;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using IXRARIX.Entities;
    using RaldaVia.Expressions;


    internal class ControlRegistrationClientModule:  ClientModuleBase, GEst.Common.Interfaces.Schemas.IClientSchema
    {
        public override void DefineMenu( RaldaVia.Client.CommandCollection commands, System.Collections.Hashtable features)
        {
            // A flag is true whenever its key is present with any non-null value, even a boxed
            // false; a missing key gives null and so false.
            this.AddMoAttribute = features["addMoAttribute"] != null;
            this.OpenSecondTab = features["openSecondTab"] != null;
            this.AddAnotherButton = features["addAnotherButton"] != null;
            this.CsRequestButton = features["CsRequestButton"] != null;
            ForSPSecondLevel= features["ForSPSecondLevelCheckBox"] != null;
            ComplaintSixtyDays= features["ComplaintSixtyDays"] != null;

            // The command goes into the "ТулбарДляОператоров" group with Order 3 and starts
            // "OpenForm" with no object, which the handler below treats as a new card.
            if (features["OpenControlCardForm"] != null)
                commands.AddCommand("ТулбарДляОператоров").AddCommand(new RaldaVia.Client.Command("Регистрация обращения", new RaldaVia.Common.Process("OpenForm")), typeof(RaldaVia.Client.FormProcessButtonDescriptor), new RaldaVia.Common.ParameterCollection() { { "Icon", @"IES.Client/IES.Client.Resources.document_revert.ico" }, { "Order", 3 } });
        }

        public override System.Collections.Generic.List<RaldaVia.Client.DefaultProcessUpdateRule> GetDefaultUpdateRules()
        {
            var rules = base.GetDefaultUpdateRules();
            rules.Add(new DefaultProcessUpdateRule("OpenForm"));

            // These COMMAND_OPEN_FORM rules are added here only while InsuredRightsClientModule
            // reports that it is not loaded; when it is loaded, this module registers only the
            // base rules and "OpenForm".
            if (!InsuredRightsClientModule.IsLoaded)
            {
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.COMPLAINT_ITEM"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.COMPLAINT_ORGANIZATION"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.IRP_WAY"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.HANDLING_REASON"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.COMPLAINT_REASON"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.COMPLAINT_INITIATOR"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.IRP_ORIGIN_ORGANIZATION"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.INSURED_RIGTH_PROTECT_FILE"));
                rules.Add(new DefaultProcessUpdateRule("COMMAND_OPEN_FORM", "IES.STATEMENT_REASON"));
            }

            return rules;
        }

        public override void NeedForProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var name=process.Name;

            if (name=="OpenForm")
            {
                //Создание карточки при добавлении или открытие карточки
                var form = new ControlRegistrationForm(this.ForSPSecondLevel,this.AddMoAttribute,this.OpenSecondTab);
                // A null object means the command was started without a selected card, so a new
                // card is created instead.
                var bo = (BusinessObject)process.Object;

                if (bo == null)
                {
                    var controlRegCard=BusinessObject.CreateBusinessObject<IXRARIX.Entities.CONTROL_REGISTRATION_CARD>(true);
                    // Each new card starts with Source set to 1 before the form sees it.
                    controlRegCard.Source.SetValue(1);


                    form.Data = controlRegCard;
                }
                else
                {
                    form.Data = bo;
                }

                form.SchemaComponent = this;
                // The form is not shown here; it is handed on inside a nested COMMAND_OPEN_FORM
                // process. SendOnServer is false so the process is not sent to the server.
                process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                process.SendOnServer = false;
            }
            else
            if (name == "COMMAND_OPEN_FORM")
            {
                var context = process.GetParameter<string>("Context");
                var bo = (BusinessObject)process.Object;

                IForm form = null;
                // process.Object must be a non-null BusinessObject here; a null would fail when
                // Description is read.
                switch (bo.Description.Name)
                {
                    case "IES.STATEMENT": form = new StatementForm(); break;
                    case "IES.HANDLING": form = new HandlingForm(); break;
                    case "IES.OTHER": form = new OtherForm(); break;
                    case "IES.COMPLAINT": form = new ComplaintForm(); break;
                    case "IES.PROPOSITION": form = new PropositionForm(); break;
                    case "IES.GRATITUDE": form = new GratitudeForm(); break;
                    case "IES.COMPLAINT_ORGANIZATION": form = new ComplaintOrganizationForm(); break;
                    case "IES.COMPLAINT_ITEM": form = new ComplaintItemForm(); break;

                    // These types get a generic AutoDataForm rather than a dedicated form.
                    case "IES.IRP_WAY":
                    case "IES.STATEMENT_REASON":
                    case "IES.HANDLING_REASON":
                    case "IES.COMPLAINT_INITIATOR":
                    case "IES.COMPLAINT_REASON":
                    case "IES.IRP_ORIGIN_ORGANIZATION":
                        form = new RaldaVia.Client.AutoDataForm();
                        break;

                    // File objects get no form: the content is made visible, downloaded and opened
                    // through ClientFile under the file's name. form stays null, so no nested
                    // process is added.
                    case "IES.INSURED_RIGTH_PROTECT_FILE":
                        IXRARIX.Entities.INSURED_RIGTH_PROTECT_FILE rpFile = (IXRARIX.Entities.INSURED_RIGTH_PROTECT_FILE)bo;
                        rpFile.__SetContentVisible(RaldaVia.Entities.FILE.siaName);
                        rpFile.__DownloadFile(false);
                        ClientFile.OpenFileSimple(
                            rpFile.Name.ParseString(),
                            rpFile.Content.Value,
                            null,
                            false);
                        break;
                }

                // Description names not listed above also leave form null, so nothing opens,
                // though SendOnServer is still cleared.
                if (form != null)
                {
                    form.Data = bo;
                    form.SchemaComponent = this;
                    process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                }

                process.SendOnServer = false;
            }
        }



        /// <summary>
        /// Adds no commands for any object, context or request type.
        /// </summary>
        public void DefineCommands( CommandCollection collection, BusinessObject bo, string context, CompareType requestType)
            {
            }

    }
}
