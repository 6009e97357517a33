/*
 * Registers four request lists under one menu path and runs the process commands they expose. Each
 * list shows FOMS_MESSAGE_TYPE_ZP rows whose message-type key matches a constant, and carries a
 * context constant. ExecuteProcess compares its "Context" parameter against those same constants
 * for COMMAND_OPEN_FORM to choose which request to send. ProcessMessage and ProcessMessageCancel
 * read the message's own type key to choose a processing or undo routine.
 * InitializeItemListCommand decides, for each item, which of those two commands to show.
 */
namespace IXRARIX.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GEst.Client.ClientModules;
    using GEst.Entities.Data.Containers.Context;
    using GEst.Expression;
    using IXRARIX.Entities;
    using RaldaVia.Client;
    using RaldaVia.Common;

    /// <summary>
    /// Supplies list commands and processes through the ClientModuleBase overrides, and per-item
    /// commands through IListsItemsCommands.
    /// </summary>
    internal class PolicyERZClientModule : ClientModuleBase, IListsItemsCommands
    {
        /// <summary>
        /// Builds the four ZP request lists. The key each list filters on pairs with its context:
        /// 10 with CreateZP6Context, 8 with CreateZP4Context, 6 with CreateZP2Context and 7 with
        /// CreateZP3Context. The same four keys are dispatched on in ExecuteProcess.
        /// </summary>
        public override void InitializeListCommands(GESTController.ListsCommands commands, Hashtable features)
        {
            // All four commands built below are added to this one list, in the order they are
            // created.
            GESTController.ListCommands list0 = commands.GetList("Регистр полисов/Запросы в ЕРП");

            GESTController.ListsItemCommandsFromForm
            cp0 = new GESTController.ListsItemCommandsFromForm();
            cp0.Caption = "Запросы списков лиц, работающих на других территориях";
            cp0.Type = "IES.FOMS_MESSAGE_TYPE_ZP";
            // Keeps only rows whose sichMessageType equals the constant 10, typed as
            // "IES.FOMS_MESSAGE_TYPE_ZP"/"MessageType". The later blocks follow the same pattern
            // with keys 8, 6 and 7.
            cp0.Condition = new BinaryCondition(BinaryOperation.EQUAL, new Path(FOMS_MESSAGE.Fields.sichMessageType), new Constant(10, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            cp0.Context = CreateZP6Context;
            // Only this first command sets ItemCommandFormType. The other three leave it at
            // whatever a new ListsItemCommandsFromForm holds.
            cp0.ItemCommandFormType = typeof(FomsMessageTypeZPForm);
            list0.Add(this.CommandBuilder().Build(cp0));

            // cp0 is replaced with a new instance before each block, so no setting carries over
            // from the previous command.
            cp0 = new GESTController.ListsItemCommandsFromForm();
            cp0.Caption = "Запросы списков лиц, умерших на другой территории";
            cp0.Type = "IES.FOMS_MESSAGE_TYPE_ZP";
            cp0.Condition = new BinaryCondition(BinaryOperation.EQUAL, new Path(FOMS_MESSAGE.Fields.sichMessageType), new Constant(8, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            cp0.Context = CreateZP4Context;
            list0.Add(this.CommandBuilder().Build(cp0));

            cp0 = new GESTController.ListsItemCommandsFromForm();
            cp0.Caption = "Запросы списков лиц, восстанавливаемых на учёте";
            cp0.Type = "IES.FOMS_MESSAGE_TYPE_ZP";
            cp0.Condition = new BinaryCondition(BinaryOperation.EQUAL, new Path(FOMS_MESSAGE.Fields.sichMessageType), new Constant(6, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            cp0.Context = CreateZP2Context;
            list0.Add(this.CommandBuilder().Build(cp0));

            cp0 = new GESTController.ListsItemCommandsFromForm();
            cp0.Caption = "Запросы списков лиц, подлежащих снятию с учёта";
            cp0.Type = "IES.FOMS_MESSAGE_TYPE_ZP";
            cp0.Condition = new BinaryCondition(BinaryOperation.EQUAL, new Path(FOMS_MESSAGE.Fields.sichMessageType), new Constant(7, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            cp0.Context = CreateZP3Context;
            list0.Add(this.CommandBuilder().Build(cp0));
        }

        /// <summary>
        /// Asks ClientModulesProcessor whether a module named "IES"/"PolicyERZClientModule" is
        /// loaded. It does not check this instance.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new NamespaceClassName("IES", "PolicyERZClientModule"));
        }

        #region ISystemProcessesCommands Members
        /// <summary>
        /// Keeps the base class's processes and appends the three process names that ExecuteProcess
        /// handles for "IES.FOMS_MESSAGE_TYPE_ZP".
        /// </summary>
        public override List<ProcessCommandInfo> GetProcesses()
        {
            List<ProcessCommandInfo> processes = base.GetProcesses();
            processes.Add(new ProcessCommandInfo("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE_TYPE_ZP"));
            processes.Add(new ProcessCommandInfo("ProcessMessage", "IES.FOMS_MESSAGE_TYPE_ZP"));
            processes.Add(new ProcessCommandInfo("ProcessMessageCancel", "IES.FOMS_MESSAGE_TYPE_ZP"));
            return processes;
        }

        /// <summary>
        /// Dispatches on process.Name. Each handled branch ends by setting SendOnServer to false. A
        /// name that matches no case leaves SendOnServer as it was.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            // Becomes null when the parameter is missing or is not a string. In that case no
            // Context case below matches.
            String Context = process.GetParameter(@"Context") as String;

            IBusinessObject bo = null;
            // bo stays null when the process object is not an IBusinessObject.
            if (process.Object is IBusinessObject)
            {
                bo = (IBusinessObject)process.Object;
            }
            switch (process.Name)
            {

                case @"COMMAND_OPEN_FORM":
                    // Acts only when the object's type name is exactly "IES.FOMS_MESSAGE_TYPE_ZP".
                    // Any other object falls through to clearing SendOnServer.
                    if (bo != null && bo.GetType().TypeName() == @"IES.FOMS_MESSAGE_TYPE_ZP")
                    {
                        FOMS_MESSAGE_TYPE_ZP bo_zp = (FOMS_MESSAGE_TYPE_ZP)bo;
                        switch (Context)
                        {
                            // ZP2 and ZP3 share FOMS_HL7_ZP2_Process and differ only in the
                            // argument, 2 or 3. They send at once, with no dialog.
                            case CreateZP2Context:
                                {
                                    Processes.FOMS_HL7_ZP2_Process.Run(2);
                                    System.Windows.Forms.MessageBox.Show("Запрос отправлен", "Информация");
                                }
                                break;
                            case CreateZP3Context:
                                {
                                    Processes.FOMS_HL7_ZP2_Process.Run(3);
                                    System.Windows.Forms.MessageBox.Show("Запрос отправлен", "Информация");
                                }
                                break;
                            case CreateZP4Context:
                                {
                                    // ZP4 asks for a date range first. If the dialog returns
                                    // anything other than OK, nothing is sent and no message box
                                    // appears.
                                    NewERZRequest nv = new NewERZRequest(NewERZRequest.TypeZP.ZP4);
                                    if (nv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        Processes.FOMS_HL7_ZP4_Process.Run(nv.DateBegin, nv.DateEnd);
                                        System.Windows.Forms.MessageBox.Show("Запрос отправлен", "Информация");
                                    }
                                }
                                break;
                            case CreateZP6Context:
                                {
                                    NewERZRequest nv = new NewERZRequest(NewERZRequest.TypeZP.ZP6);
                                    if (nv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        // The ZP6 request takes the period and year from the
                                        // dialog, with the fixed value 64 passed between them.
                                        Processes.FOMS_HL7_ZP6_Process.Run(nv.Period, 64, nv.Year);
                                        System.Windows.Forms.MessageBox.Show("Запрос отправлен", "Информация");
                                    }
                                }
                                break;
                        }
                    }
                    process.SendOnServer = false;
                    break;

                case @"ProcessMessage":
                    {
                        // The object is loaded with an empty container context, only
                        // sichMessageType selected and nested objects not selected. Its
                        // MessageType key can then be read without loading more.
                        FOMS_MESSAGE_TYPE_ZP mes = (FOMS_MESSAGE_TYPE_ZP)bo;
                        mes.NewDataContainer().AddContainerContext(new EmptyContainerContext());
                        mes.Select(FOMS_MESSAGE.Fields.sichMessageType);
                        mes.AddNestedObjectsToSelect(false);
                        int t = mes.MessageType.GetKey();
                        // Each key calls its own ImportOuterInfoProcess routine. A key outside 6,
                        // 7, 8 and 10 does nothing.
                        switch (t)
                        {
                            case 6:
                                Processes.ImportOuterInfoProcess.ProcessingZAGS_Cancel_ERZ(mes); ;
                                break;
                            case 7:
                                Processes.ImportOuterInfoProcess.ProcessingZAGS_Cut_ERZ(mes);
                                break;
                            case 8:
                                Processes.ImportOuterInfoProcess.ProcessingZAGS_ERZ(mes);
                                break;
                            case 10:
                                Processes.ImportOuterInfoProcess.ProcessingPFR_ERZ(mes);
                                break;
                        }
                    }

                    process.SendOnServer = false;
                    break;

                case @"ProcessMessageCancel":
                    {
                        // Uses the same loading steps as ProcessMessage. Each key then goes to the
                        // matching undo routine, for example key 7 to ProcessingCansel_Cut_ERZ.
                        IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP mes_zp = (IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP)bo;
                        mes_zp.NewDataContainer().AddContainerContext(new GEst.Entities.Data.Containers.Context.EmptyContainerContext());
                        mes_zp.Select(IXRARIX.Entities.FOMS_MESSAGE.Fields.sichMessageType);
                        mes_zp.AddNestedObjectsToSelect(false);
                        int mt_key = mes_zp.MessageType.GetKey();
                        switch (mt_key)
                        {
                            case 6:
                                Processes.ImportOuterInfoProcess.ProcessingZAGSCancel_ERZ_UNDO(mes_zp);
                                break;
                            case 7:
                                Processes.ImportOuterInfoProcess.ProcessingCansel_Cut_ERZ(mes_zp);
                                break;
                            case 8:
                                Processes.ImportOuterInfoProcess.ProcessingZAGS_ERZ_UNDO(mes_zp);
                                break;
                            case 10:
                                Processes.ImportOuterInfoProcess.ProcessingPFR_ERZ_UNDO(mes_zp);
                                break;
                        }
                    }
                    process.SendOnServer = false;
                    break;
                case @"SendToErz":
                    {
                        // Loads the message type in the same way, then sends an A08 message. Keys
                        // 6 and 7 use the CANCEL_REQUEST_ERZ subtype and key 8 uses FROM_SMS. Keys
                        // 10 and others send nothing.
                        IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP mes_zp = (IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP)bo;
                        mes_zp.NewDataContainer().AddContainerContext(new GEst.Entities.Data.Containers.Context.EmptyContainerContext());
                        mes_zp.Select(IXRARIX.Entities.FOMS_MESSAGE.Fields.sichMessageType);
                        mes_zp.AddNestedObjectsToSelect(false);
                        int mt_key = mes_zp.MessageType.GetKey();
                        switch (mt_key)
                        {
                            case 6:
                            case 7:
                                IXRARIX.Processes.FOMS_HL7_A08_Process.Run(mes_zp, IXRARIX.Processes.FOMS_HL7_A08_Process.SubTypes.CANCEL_REQUEST_ERZ);
                                break;
                            case 8:
                                IXRARIX.Processes.FOMS_HL7_A08_Process.Run(mes_zp, IXRARIX.Processes.FOMS_HL7_A08_Process.SubTypes.FROM_SMS);
                                break;
                        }
                    }
                    process.SendOnServer = false;
                    break;
            }
        }
        #endregion ISystemProcessesCommands Members

        /// <summary>
        /// Changes the collection only for FOMS_MESSAGE_TYPE_ZP items. For any other object,
        /// including null, the collection is left as it was.
        /// </summary>
        public void InitializeItemListCommand(GESTController.ListCommands collection, IBusinessObject bo, string context, GESTController.ListCommands.AUTHORITY_TYPE requestType)
        {
            IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP mt_zp = bo as IXRARIX.Entities.FOMS_MESSAGE_TYPE_ZP;
            if (mt_zp != null)
            {
                // Removes COMMAND_OPEN_FORM from the item's commands, so a ZP message offers only
                // the processing commands added below.
                collection.deliteDescription("COMMAND_OPEN_FORM");
                // With MODIFICATE_AUTHORITY both commands are offered whatever the status.
                // Otherwise exactly one of them is chosen from the status.
                if (requestType == GESTController.ListCommands.AUTHORITY_TYPE.MODIFICATE_AUTHORITY)
                {
                    collection.AddItem(this.CommandBuilder().Build("Обработать сообщение", "ProcessMessage"));
                    collection.AddItem(this.CommandBuilder().Build("Отменить обработку сообщения", "ProcessMessageCancel"));
                }
                else
                {
                    // A status of SEND_ERROR, key 0 or key 2 offers "Обработать сообщение". For
                    // example, a message with status key 2 gets only ProcessMessage. Any other
                    // status gets only ProcessMessageCancel.
                    if (mt_zp.Status.GetStatus() == IXRARIX.Entities.FOMS_MESSAGE_STATUS.SEND_ERROR || mt_zp.Status.GetKey() == 0 || mt_zp.Status.GetKey() == 2)
                    {
                        collection.AddItem(this.CommandBuilder().Build("Обработать сообщение", "ProcessMessage"));
                    }
                    else
                    {
                        collection.AddItem(this.CommandBuilder().Build("Отменить обработку сообщения", "ProcessMessageCancel"));
                    }
                }
            }
        }
    }
}
