/*
 * Registers a set of journal commands for exchange messages under one command category, and
 * handles what happens when one of them, or a message, is opened. Each command is built from a
 * ReestrCommandHelper that gets a display name, a bound entity type, an optional filter on the
 * message type, a context and sometimes a form type. When the open-form process runs,
 * ClientProcessOnAction swaps a ZP or A message for its temporary insured policy and opens an
 * analysis form on the client, or opens a list form for a helper object. DefineCommands adds edit
 * and create commands in two named contexts, and a send command for FOMS_MESSAGE objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GEst;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Client;
using RaldaVia.Common;
using RaldaVia.Entities.Description;

namespace IXRARIX.Client
{
    /// <summary>
    /// Acts both as a client module, through its base overrides, and as an ICommandsDefiner, so it
    /// supplies the journal list and also the commands offered for a given object and context.
    /// </summary>
    public class FOMSPolicyPacketsClientModule : ClientModuleBase, ICommandsDefiner
    {
        /// <summary>
        /// Each journal entry follows the same steps: create a helper, set its name and bound type,
        /// optionally set a filter, choose a context and a form, then build the command and add it
        /// to the category.
        /// </summary>
        public override void DefineCommandsCategories(Commands commands, Hashtable features)
        {
            // Every command added in this method goes into the category object returned here.
            Commands journals = commands.GetCategory("Журналы/Обмен с ЕРП");

            ReestrCommandHelper zpHelper =
                new ReestrCommandHelper();
            zpHelper.CommandName = "ZA7-Заявка в Госзнак на выдачу полиса";
            zpHelper.CommandBoundTypeName = FOMS_MESSAGE.Type.Name;
            // The filter compares the message-type property with one enum value, cast to int. The
            // constant also carries an entity type name and a property name, and these differ
            // between entries (FOMS_MESSAGE here, FOMS_MESSAGE_TYPE_ZP for ZP1–ZP6).
            zpHelper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZP, FOMS_MESSAGE.Type.Name, "MessageType"));
            zpHelper.ToNotCreateNewContext();
            zpHelper.FormType = typeof(FomsMessageTypeZPForm);
            journals.Add(zpHelper.CreateCommand());

            ReestrCommandHelper aHelper =
                new ReestrCommandHelper();
            aHelper.CommandName = "A08-Изменение информации о застрахованном лице и страховке";
            aHelper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_A.Type.Name;
            aHelper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_A, FOMS_MESSAGE.Type.Name, "MessageType"));
            aHelper.ToNotCreateNewContext();
            aHelper.FormType = typeof(FomsMessageTypeAForm);
            journals.Add(aHelper.CreateCommand());

            ReestrCommandHelper a03Helper =
                new ReestrCommandHelper();
            a03Helper.CommandName = "A03-Сообщения о смерти застрахованного лица на другой территории страхования";
            a03Helper.CommandBoundTypeName = INSURED_POLICY.Type.Name;
            a03Helper.ToAnalisationContext();

            ReestrCommandHelper a13Helper =
                new ReestrCommandHelper();
            a13Helper.CommandName = "A13-Отмена сообщений о смерти застрахованного лица на другой территории страхования";
            a13Helper.CommandBoundTypeName = INSURED_POLICY.Type.Name;
            a13Helper.ToAnalisationContext();

            ReestrCommandHelper a24Helper =
                new ReestrCommandHelper();
            a24Helper.CommandName = "A24-Разрешение дубликатов застрахованного лица";
            a24Helper.CommandBoundTypeName = INSURED_POLICY.Type.Name;
            a24Helper.ToAnalisationContext();

            ReestrCommandHelper a37Helper =
                new ReestrCommandHelper();
            a37Helper.CommandName = "A37-Разрешение коллизии застрахованных лиц";
            a37Helper.CommandBoundTypeName = INSURED_POLICY.Type.Name;
            a37Helper.ToAnalisationContext();

            ReestrCommandHelper zp1Helper =
                new ReestrCommandHelper();
            zp1Helper.CommandName = "ZP1-Запросы страховой принадлежности ЗЛ";
            // ZP1, ZP2, ZP3, ZP4 and ZP6 share this bound type and differ only in the message-type
            // constant, their context and whether a form type is set.
            zp1Helper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZP.Type.Name;
            zp1Helper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZPCONFIRM, FOMS_MESSAGE_TYPE_ZP.Type.Name, "MessageType"));
            zp1Helper.ToNotCreateNewContext();
            zp1Helper.FormType = typeof(FomsMessageTypeZPForm);
            journals.Add(zp1Helper.CreateCommand());

            ReestrCommandHelper zp2Helper =
                new ReestrCommandHelper();
            zp2Helper.CommandName = "ZP2-Запросы списка лиц, восстанавливаемых на учёте";
            zp2Helper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZP.Type.Name;
            zp2Helper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZPBACK, FOMS_MESSAGE_TYPE_ZP.Type.Name, "MessageType"));
            // ZP2 and ZP3 use the analysis context rather than the not-create-new context and set
            // no form type.
            zp2Helper.ToAnalisationContext();
            journals.Add(zp2Helper.CreateCommand());

            ReestrCommandHelper zp3Helper =
                new ReestrCommandHelper();
            zp3Helper.CommandName = "ZP3-Запросы списка лиц, снимаемых с учёта";
            zp3Helper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZP.Type.Name;
            zp3Helper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZPFORWARD, FOMS_MESSAGE_TYPE_ZP.Type.Name, "MessageType"));
            zp3Helper.ToAnalisationContext();
            journals.Add(zp3Helper.CreateCommand());

            ReestrCommandHelper zp4Helper =
                new ReestrCommandHelper();
            zp4Helper.CommandName = "ZP4-Запросы списка лиц, умерших на другой территории";
            zp4Helper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZP.Type.Name;
            zp4Helper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZPREMOTEDEAD, FOMS_MESSAGE_TYPE_ZP.Type.Name, "MessageType"));
            zp4Helper.ToNotCreateNewContext();
            journals.Add(zp4Helper.CreateCommand());

            ReestrCommandHelper zp6Helper =
                new ReestrCommandHelper();
            zp6Helper.CommandName = "ZP6-Запросы списка работающих застрахованных лиц";
            zp6Helper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZP.Type.Name;
            zp6Helper.FilterExpression =
                new LogicalExpression(
                    new Path(FOMS_MESSAGE.sichMessageType),
                    new ConstantExpression((int)FOMSMessageType.TP_ZPEMPLOYED, FOMS_MESSAGE_TYPE_ZP.Type.Name, "MessageType"));
            zp6Helper.ToNotCreateNewContext();
            zp6Helper.FormType = typeof(FomsMessageTypeZPForm);
            journals.Add(zp6Helper.CreateCommand());

            ReestrCommandHelper zwiHelper =
                new ReestrCommandHelper();
            zwiHelper.CommandName = "ZWI-Информационные сообщения в ЦС с работающими застрахованными";
            zwiHelper.CommandBoundTypeName = FOMS_MESSAGE_TYPE_ZWI.Type.Name;
            // ZWI sets no filter expression, so its journal is not narrowed by message type.
            zwiHelper.ToNotCreateNewContext();
            zwiHelper.FormType = typeof(FomsMessageTypeZPForm);
            journals.Add(zwiHelper.CreateCommand());
        }

        /// <summary>
        /// The module is looked up by a name written as literal strings, so the result does not
        /// follow a rename of the class or namespace.
        /// </summary>
        public static bool IsLoaded()
        {
            var loaded = ClientModulesProcessor
                .IsModuleLoaded(new FullyQualifiedClientModuleName(
                    "IXRARIX",
                    "FOMSPolicyPacketsClientModule"));

            return loaded;
        }

        /// <summary>
        /// Adds a description that pairs the COMMAND_OPEN_FORM name with the FOMS_MESSAGE entity.
        /// ClientProcessOnAction handles a process with that same name, so the two strings must
        /// stay in step.
        /// </summary>
        public override List<EntityFormDescription> GetAdditionalFormDescriptions()
        {
            List<EntityFormDescription> forms = base.GetAdditionalFormDescriptions();
            forms.Add(new EntityFormDescription("COMMAND_OPEN_FORM", "IXRARIX.FOMS_MESSAGE"));

            return forms;
        }

        public override void ClientProcessOnAction(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            Entity entity = null;
            // Any object that is not an Entity leaves entity null, and the helper check further
            // down handles that case.
            if (process.Object is Entity)
                entity = (Entity)process.Object;

            // Only COMMAND_OPEN_FORM is handled. A process with any other name passes through this
            // method unchanged.
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":

                    IForm form = null;
                    if (entity != null)
                    {
                        string bo_name = entity.Description.Name;
                        switch (bo_name)
                        {
                            // Only the two message types with a temporary policy get the review
                            // form; any other entity name leaves form null and its own form opens.
                            case "IXRARIX.FOMS_MESSAGE_TYPE_ZP":
                                FOMS_MESSAGE_TYPE_ZP zp = (FOMS_MESSAGE_TYPE_ZP)entity;
                                // The edit context is set before the temporary policy property is
                                // loaded. AcceptChanges then marks the message's current state,
                                // loaded property included, as accepted.
                                zp.EditContext = new ALRITOPolicyAnalisationEditContext();
                                zp.BeginLoadProperty(FOMS_MESSAGE_TYPE_ZP.sipTempInsuredPolicy);
                                zp.AcceptChanges();
                                // The form opens only when the temporary policy loaded; otherwise
                                // form stays null and the message's own form opens.
                                if (zp != null && zp.TempInsuredPolicy != null)
                                {
                                    form = new FomsPolicyAnalisationForm();
                                    // Replacing entity here means form.Data further down receives
                                    // the temporary policy rather than the message itself.
                                    entity = zp.TempInsuredPolicy;
                                }
                                break;
                            case "IXRARIX.FOMS_MESSAGE_TYPE_A":
                                FOMS_MESSAGE_TYPE_A a = (FOMS_MESSAGE_TYPE_A)entity;
                                a.EditContext = new ALRITOPolicyAnalisationEditContext();
                                // Follows the same steps as the ZP branch, for the A message type.
                                a.BeginLoadProperty(FOMS_MESSAGE_TYPE_A.sipTempInsuredPolicy);
                                a.AcceptChanges();
                                if (a.TempInsuredPolicy != null)
                                {
                                    form = new FomsPolicyAnalisationForm();
                                    entity = a.TempInsuredPolicy;
                                }
                                break;
                        }
                    }
                    else if (process.Object is ReestrCommandHelper)
                        form = new ReestrListForm((ReestrCommandHelper)process.Object);
                    // With a form the command is handled entirely on the client; without one the
                    // open-form request goes on, so the object's own form opens.
                    if (form != null)
                    {
                        form.Data = entity;
                        // The form is opened through a child process created with a flag of true.
                        // Setting SendOnServer to false keeps this process from being sent to the
                        // server.
                        process.Add(OpenFormProcess.Create(form, true));
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// The method takes a Process and a ProcessOutput, as a process callback does, but ignores
        /// both and only shows a fixed success message box.
        /// </summary>
        public static void resFunc(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput po)
        {
            System.Windows.Forms.MessageBox.Show("Пакеты в ЦС успешно отправлены", "Информация", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The context check and the type check are independent. For example, a FOMS_MESSAGE in the
        /// analysis context gets edit, create and send, while in any other context it gets only
        /// send. A null bo fails the is-test, so it gets no send command.
        /// </summary>
        public void DefineCommands(Commands collection, GEst.Entities.BusinessObject bo, string context, GEst.Client.CommandRequestType requestType)
        {
            if (context == NotCreateNewContext || context == ALRITOAnalisationCtx)
            {
                collection.DefineCommand(GEst.Entities.ENTITY.ecEditEntity);
                collection.DefineCommand(GEst.Entities.ENTITY.ecCreateNew);
            }

            if (bo is FOMS_MESSAGE)
                collection.DefineCommand(FOMS_MESSAGE.ecFOMSAnalisationSend);
        }
    }
}
