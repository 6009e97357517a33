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
using RaldaVia.WinForms.Controls;
using RaldaVia.UI;
using GEst.Client.ClientModules;
namespace IXRARIX.Client
{
    internal partial class PolicyERZClientModule : ClientModuleBase, IEntityCommandsProvider
    {


        /// <summary>
        /// Adds four list views under one menu group. All four show the same entity and differ only
        /// in the MessageType filter value (10, 8, 6, 7) and in the context string that later tells
        /// ProcessClientOperation which request to build.
        /// </summary>
        public override void InitializeCommands(CommandCollection commands, Hashtable features)
        {
            CommandCollection oksmi_Group = commands.GetGroup("Регистр полисов/Запросы в ЕРП");

            DataViewInfo Z_P_2 = new DataViewInfo();
            Z_P_2.Caption = "Запросы списков лиц, работающих на других территориях";
            Z_P_2.EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            // Message type 10 is routed to the PFR handlers in ProcessMessage and
            // ProcessMessageCancel, so the filter value here must stay in step with those switch
            // cases.
            Z_P_2.Chain = new RaldaVia.DataView.DataViewChain(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType), new GEst.Expression.FieldValue(10, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            Z_P_2.Context = CreateZP6Context;
            // Only this view sets its own form type; the other three use whatever form the data
            // view command picks by default.
            Z_P_2.FormType = typeof(IXRARIX.Client.FomsMessageTypeZPForm);
            oksmi_Group.Add(CommandRegistry.Register(CommandFactory.CreateDataViewCommand(Z_P_2)));

            Z_P_2 = new DataViewInfo();
            Z_P_2.Caption = "Запросы списков лиц, умерших на другой территории";
            Z_P_2.EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            Z_P_2.Chain = new RaldaVia.DataView.DataViewChain(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType), new GEst.Expression.FieldValue(8, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            Z_P_2.Context = CreateZP4Context;
            oksmi_Group.Add(CommandRegistry.Register(CommandFactory.CreateDataViewCommand(Z_P_2)));

            Z_P_2 = new DataViewInfo();
            Z_P_2.Caption = "Запросы списков лиц, восстанавливаемых на учёте";
            Z_P_2.EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            Z_P_2.Chain = new RaldaVia.DataView.DataViewChain(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType), new GEst.Expression.FieldValue(6, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            Z_P_2.Context = CreateZP2Context;
            oksmi_Group.Add(CommandRegistry.Register(CommandFactory.CreateDataViewCommand(Z_P_2)));

            Z_P_2 = new DataViewInfo();
            Z_P_2.Caption = "Запросы списков лиц, подлежащих снятию с учёта";
            Z_P_2.EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            Z_P_2.Chain = new RaldaVia.DataView.DataViewChain(new GEst.Expression.Path(FOMS_MESSAGE.sichMessageType), new GEst.Expression.FieldValue(7, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            Z_P_2.Context = CreateZP3Context;
            oksmi_Group.Add(CommandRegistry.Register(CommandFactory.CreateDataViewCommand(Z_P_2)));
        }
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new ClientModuleInfo("IES", "PolicyERZClientModule"));
        }

        public override List<ClientOperation> GetClientOperations()
        {
            List<ClientOperation> operations = base.GetClientOperations();
            operations.Add(new ClientOperation("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE_TYPE_ZP"));
            operations.Add(new ClientOperation("ProcessMessage", "IES.FOMS_MESSAGE_TYPE_ZP"));
            operations.Add(new ClientOperation("ProcessMessageCancel", "IES.FOMS_MESSAGE_TYPE_ZP"));
            return operations;
        }



        /// <summary>
        /// Every branch that does something sets SendOnServer to false, so these operations run
        /// entirely on the client. A process name not matched here leaves SendOnServer as it was.
        /// </summary>
        public override void ProcessClientOperation(Process process, ProcessOutput processOutput)
        {
            string Context = process.GetParameter("Context") as string;

            // Stays null when the process object is not a business object. The message cases cast
            // it without a check, so they expect a FOMS_MESSAGE_TYPE_ZP to be selected.
            BusinessObject bo = null;
            if (process.Object is BusinessObject)
                bo = (BusinessObject)process.Object;

            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    if (bo != null && bo.Description.Name == "IES.FOMS_MESSAGE_TYPE_ZP")
                    {
                        IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP value = bo as IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP;

                        // Context is the string attached to the data view the command came from.
                        // An unknown or null context falls through without sending anything or
                        // showing a message.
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
                                // If the user cancels the dialog, nothing is sent and no
                                // confirmation is shown.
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
                                // The period, the fixed 64 and the year are passed as given to the
                                // ZP6 process.
                                IXRARIX.Processes.FOMS_HL7_ZP6_Process.Run(diag1.Period,64, diag1.Year);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;
                        }
                    }
                    // This also runs when bo is missing or of another entity, so the open-form
                    // command never goes to the server.
                    process.SendOnServer = false;
                    break;

                case "ProcessMessage":
                    {
                        FOMS_MESSAGE_TYPE_ZP fomsMessage = (FOMS_MESSAGE_TYPE_ZP)bo;
                        // The entity is bound to a client data source and its message type is
                        // loaded and refreshed before the switch. Without this step MessageType
                        // may not be loaded yet on an object that came from a list.
                        fomsMessage.SetDataSource(new ClientDataSource());

                        fomsMessage.GetFieldLoader().LoadField(FOMS_MESSAGE.sichMessageType);
                        fomsMessage.Refresh(false);
                        // Only types 6, 7, 8 and 10 are handled. Any other value does nothing, and
                        // the command still reports no error.
                        switch (fomsMessage.MessageType.ToInt())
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
                        fomsMessage.SetDataSource(new ClientDataSource());


                        fomsMessage.GetFieldLoader().LoadField(FOMS_MESSAGE.sichMessageType);
                        fomsMessage.Refresh(false);
                        // The undo handlers follow the same type mapping as ProcessMessage, one
                        // undo per forward handler. A type added in one switch needs a matching
                        // case in the other.
                        switch (fomsMessage.MessageType.ToInt())
                        {
                            case 6: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGSCancel_ERZ_UNDO(fomsMessage); break;
                            case 7: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingCansel_Cut_ERZ(fomsMessage); break;
                            case 8: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingZAGS_ERZ_UNDO(fomsMessage); break;
                            case 10: IXRARIX.Processes.ImportOuterInfoProcess.ProcessingPFR_ERZ_UNDO(fomsMessage); break;

                        }
                        process.SendOnServer = false;
                    }
                    break;

                // This operation is not listed in GetClientOperations, so it is reached only if
                // something else routes it here.
                case "SendToErz":
                    {
                        FOMS_MESSAGE_TYPE_ZP fomsMessage = (FOMS_MESSAGE_TYPE_ZP)bo;
                        fomsMessage.SetDataSource(new ClientDataSource());


                        fomsMessage.GetFieldLoader().LoadField(FOMS_MESSAGE.sichMessageType);
                        fomsMessage.Refresh(false);

                        switch (fomsMessage.MessageType.ToInt())
                        {
                            // Types 6 and 7 send the same A08 subtype. Type 10 has no case here,
                            // so it is never forwarded.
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

        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, CommandRequestType requestType)
        {
            IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP fomsMessage = bo as IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP;
            if (fomsMessage != null)
            {

                collection.Include(BusinessObject.StandardCommands);
                // With several rows selected there is no single status to check, so both process
                // and cancel are offered.
                if (requestType == CommandRequestType.MultiSelection)
                {
                    collection.AddCommand(CommandFactory.CreateProcessCommand("Обработать сообщение", "ProcessMessage"), null, null);
                    collection.AddCommand(CommandFactory.CreateProcessCommand("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                }
                else
                {
                    // A null status, 0 or 2 counts as not processed and offers processing. Any
                    // other status offers only cancellation.
                    if (fomsMessage.Status.IsNull() ||
                        fomsMessage.Status.ToInt() == 0 ||
                        fomsMessage.Status.ToInt() == 2)
                        collection.AddCommand(CommandFactory.CreateProcessCommand("Обработать сообщение", "ProcessMessage"), null, null);
                    else
                        collection.AddCommand(CommandFactory.CreateProcessCommand("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                }
            }
        }
    }
}
