/*
 * Registers the client menu, process keys and context commands for messages of data name
 * IES.FOMS_MESSAGE_TYPE_ZP, then carries out those processes on the client in Prepare.
 * InitializeModule adds list commands filtered by message type, and DefineCommands offers
 * ProcessMessage or ProcessMessageCancel on a message. Prepare switches on the process name and
 * then on the context or on the fetched message type, which selects a FOMS_HL7 or
 * ImportOuterInfoProcess routine. Every handled branch clears SendOnServer.
 */
using System;
using System.Windows.Forms;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using System.Collections;

using IXRARIX.Entities;
using IXRARIX.Processes;

using System.Collections.Generic;
using GEst.Client.ClientModules;
namespace IXRARIX.Client
{
    internal partial class PolicyERZClientModule : ClientModuleBase, IContextCommandProvider
    {


        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // Every list command below is added under this group, so all four appear under one
            // menu path.
            RaldaVia.Commands.Commands oksmi_Group = commands.AddCommand("Регистр полисов/Запросы в ЕРП");

            // One variable is reused for all four commands, but each instance is added to the
            // group before the variable is reassigned, so four separate commands are registered.
            OpenListCommand Z_P_2;
            Z_P_2 = new OpenListCommand("Запросы списков лиц, работающих на других территориях", "IES.FOMS_MESSAGE_TYPE_ZP");
            // The four commands open the same list and differ only in this filter on
            // sichMessageType, here 10, then 8, 6 and 7.
            Z_P_2.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(10));
            oksmi_Group.Add(Z_P_2);

            Z_P_2 = new OpenListCommand("Запросы списков лиц, умерших на другой территории", "IES.FOMS_MESSAGE_TYPE_ZP");
            Z_P_2.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(8));
            oksmi_Group.Add(Z_P_2);

            Z_P_2 = new OpenListCommand("Запросы списков лиц, восстанавливаемых на учёте", "IES.FOMS_MESSAGE_TYPE_ZP");
            Z_P_2.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(6));
            oksmi_Group.Add(Z_P_2);

            Z_P_2 = new OpenListCommand("Запросы списков лиц, подлежащих снятию с учёта", "IES.FOMS_MESSAGE_TYPE_ZP");
            Z_P_2.Condition = new GEst.Expression.Criterion(FOMS_MESSAGE.sichMessageType, new GEst.Expression.ConstOperand(7));
            oksmi_Group.Add(Z_P_2);
        }
        /// <summary>
        /// Asks ClientModulesProcessor about the module key ("IES", "PolicyERZClientModule"), so
        /// callers can check the module without holding an instance.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "PolicyERZClientModule"));
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // Appends to the list returned by the base class, so the base keys stay in it and come
            // first.
            List<ProcessKey> operations = base.GetProcessKeys();
            operations.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE_TYPE_ZP"));
            operations.Add(new ProcessKey("ProcessMessage", "IES.FOMS_MESSAGE_TYPE_ZP"));
            operations.Add(new ProcessKey("ProcessMessageCancel", "IES.FOMS_MESSAGE_TYPE_ZP"));
            return operations;
        }



        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Context is null when the parameter is missing or is not a string, and then no branch
            // of the inner switch below matches.
            string Context = process.GetParameter("Context") as string;

            BaseObject bo = null;
            // bo stays null for any process object that is not a BaseObject.
            if (process.Object is BaseObject)
                bo = (BaseObject)process.Object;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    // The form branch acts only for this data name, and the inner switch only for
                    // the four create contexts.
                    if (bo != null && bo.DataName == "IES.FOMS_MESSAGE_TYPE_ZP")
                    {
                        IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP value = bo as IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP;

                        switch (Context)
                        {
                            case CreateZP2Context:
                                //формировать запрос
                                IXRARIX.Processes.FOMS_HL7_ZP2_Process.Run(2);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;

                            case CreateZP3Context:
                                //формировать запрос
                                IXRARIX.Processes.FOMS_HL7_ZP2_Process.Run(3);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;

                            case CreateZP4Context:
                                //формировать запрос
                                NewERZRequest diag = new NewERZRequest(NewERZRequest.TypeZP.ZP4);
                                // Cancelling the dialog leaves the case before any request is run,
                                // so no confirmation is shown.
                                if (diag.ShowDialog() != DialogResult.OK)
                                    break;
                                IXRARIX.Processes.FOMS_HL7_ZP4_Process.Run(diag.DateBegin, diag.DateEnd);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;
                            case CreateZP6Context:
                                //формировать запрос
                                NewERZRequest diag1 = new NewERZRequest(NewERZRequest.TypeZP.ZP6);
                                if (diag1.ShowDialog() != DialogResult.OK)
                                    break;
                                // Period and Year come from the ZP6 dialog, and 64 is passed
                                // unchanged on every call.
                                IXRARIX.Processes.FOMS_HL7_ZP6_Process.Run(diag1.Period,64, diag1.Year);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;
                        }
                    }
                    // This is cleared for every COMMAND_OPEN_FORM, even when bo is null, has
                    // another data name or the context matches no case.
                    process.SendOnServer = false;
                    break;

                case "ProcessMessage":
                    {
                        // A direct cast: an object of another type throws InvalidCastException,
                        // and a null bo fails when FetchAttributes is read below.
                        FOMS_MESSAGE_TYPE_ZP fomsMessage = (FOMS_MESSAGE_TYPE_ZP)bo;

                        // The message type path is added before Fetch(true), so the fetch requests
                        // MessageType before the switch reads it.
                        fomsMessage.FetchAttributes.Add(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType));
                        fomsMessage.Fetch(true);
                        // Only types 6, 7, 8 and 10 have a handler, and any other value does
                        // nothing; SendOnServer is still cleared.
                        switch (fomsMessage.MessageType.Value)
                        {
                            case 6: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGS_Cancel_ERZ(fomsMessage); break;
                            case 7: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGS_Cut_ERZ(fomsMessage); break;
                            case 8: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGS_ERZ(fomsMessage); break;
                            case 10: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingPFR_ERZ(fomsMessage); break;
                        }

                        process.SendOnServer = false;
                    }
                    break;

                case "ProcessMessageCancel":
                    {
                        FOMS_MESSAGE_TYPE_ZP fomsMessage = (FOMS_MESSAGE_TYPE_ZP)bo;


                        fomsMessage.FetchAttributes.Add(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType));
                        fomsMessage.Fetch(true);
                        // Each type maps to the cancel or undo routine of the handler
                        // ProcessMessage uses for the same type, so type 7 goes to
                        // ProcessingCansel_Cut_ERZ.
                        switch (fomsMessage.MessageType.Value)
                        {
                            case 6: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGSCancel_ERZ_UNDO(fomsMessage); break;
                            case 7: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingCansel_Cut_ERZ(fomsMessage); break;
                            case 8: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGS_ERZ_UNDO(fomsMessage); break;
                            case 10: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingPFR_ERZ_UNDO(fomsMessage); break;

                        }
                        process.SendOnServer = false;
                    }
                    break;

                // This name is not among the keys GetProcessKeys adds, and DefineCommands never
                // creates it.
                case "SendToErz":
                    {
                        FOMS_MESSAGE_TYPE_ZP fomsMessage = (FOMS_MESSAGE_TYPE_ZP)bo;


                        fomsMessage.FetchAttributes.Add(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType));
                        fomsMessage.Fetch(true);

                        switch (fomsMessage.MessageType.Value)
                        {
                            // Types 6 and 7 share the SendZGS_ERZ subtype, type 8 uses
                            // SendPFR_ERZ, and any other type sends nothing.
                            case 6:
                            case 7:
                                //заполнить ответ
                                IXRARIX.Processes.FOMS_HL7_A08_Process.Run(fomsMessage, IXRARIX.Processes.FOMS_HL7_A08_Process.SubTypes.SendZGS_ERZ);
                                break;
                            case 8:
                                IXRARIX.Processes.FOMS_HL7_A08_Process.Run(fomsMessage, IXRARIX.Processes.FOMS_HL7_A08_Process.SubTypes.SendPFR_ERZ);
                                break;
                        }
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds commands only for FOMS_MESSAGE_TYPE_ZP objects, and any other object, or null, gets
        /// none.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP fomsMessage = bo as IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP;
            if (fomsMessage != null)
            {

                // The list context menu offers both commands without checking Status.
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(ProcessCommand.CreateForObject("Обработать сообщение", "ProcessMessage"), null, null);
                    collection.AddToAll(ProcessCommand.CreateForObject("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                }
                else
                {
                    // Elsewhere Status picks one command: null, 0 or 2 offers processing, and any
                    // other value, such as 1, offers only cancelling.
                    if (fomsMessage.Status.IsNull ||
                        fomsMessage.Status.Value == 0 ||
                        fomsMessage.Status.Value == 2)
                        collection.AddToAll(ProcessCommand.CreateForObject("Обработать сообщение", "ProcessMessage"), null, null);
                    else
                        collection.AddToAll(ProcessCommand.CreateForObject("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                }
            }
        }
    }
}
