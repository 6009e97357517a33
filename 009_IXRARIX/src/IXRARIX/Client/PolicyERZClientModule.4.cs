/*
 * Adds four request commands to the client menu and handles the processes those commands and the
 * message context menu start, for business objects of class IES.FOMS_MESSAGE_TYPE_ZP. Each command
 * pairs a status value in its InitObject filter with a context constant in CreateProcess: 6 with
 * ZP2, 7 with ZP3, 8 with ZP4 and 10 with ZP6. Prepare uses the same pairing. For
 * COMMAND_OPEN_FORM it switches on the Context parameter and writes a request to the outbox. For
 * the message processes it loads ErzQueryStatus from the object and dispatches on that value.
 * DefineCommands decides which of the process or cancel commands a message shows.
 */
namespace IXRARIX.Client
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using RaldaVia.Common;
    using RaldaVia.Client;
    using RaldaVia.Expressions;
    using System.Windows.Forms;

    /// <summary>
    /// Acts as a client module through ClientModuleBase and supplies context-menu commands through
    /// IContextCommandProvider.
    /// </summary>
    class PolicyERZClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Each command built here is wrapped by ICommand.FromInfo and HeaderLink.CreateLink and
        /// added to the sub-collection, in the order ZP6, ZP4, ZP2, ZP3.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // The path string is split into nested menu levels by GetSubCollection, so every
            // command below lands in the same submenu.
            RaldaVia.Commands.Commands col = commands.GetSubCollection("Регистр полисов/Запросы в ЕРП");

            CommandInfo command6 = new CommandInfo();
            command6.Caption = $"Запросы списков лиц, работающих на других территориях";
            command6.MessageType = "IES.FOMS_MESSAGE_TYPE_ZP";
            // The filter compares ErzQueryStatusField with 10, the status that Prepare routes to
            // the ZP6 handlers. Changing this value without changing Prepare breaks that link.
            command6.InitObject = new EqualExpression(new FieldExpression(IС0602.ErzQueryStatusField), new ValueExpression(10, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            // CreateZP6Context is the value Prepare compares with the Context parameter to pick
            // the ZP6 dialog branch.
            command6.CreateProcess = CreateZP6Context;
            // Only the ZP6 command sets a CommandType; the other three leave it unset.
            command6.CommandType = typeof(FomsMessageTypeZPForm);

            col.Add(HeaderLink.CreateLink(RaldaVia.Common.ICommand.FromInfo(command6)));



            CommandInfo command4 = new CommandInfo();
            command4.Caption = $"Запросы списков лиц, умерших на другой территории";
            command4.MessageType = "IES.FOMS_MESSAGE_TYPE_ZP";
            // Status 8 pairs with CreateZP4Context, matching case 8 in Prepare.
            command4.InitObject = new EqualExpression(new FieldExpression(IС0602.ErzQueryStatusField), new ValueExpression(8, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            command4.CreateProcess = CreateZP4Context;
            
            col.Add(HeaderLink.CreateLink(RaldaVia.Common.ICommand.FromInfo(command4)));


            CommandInfo command2 = new CommandInfo();
            command2.Caption = $"Запросы списков лиц, восстанавливаемых на учёте";
            command2.MessageType = "IES.FOMS_MESSAGE_TYPE_ZP";
            // Status 6 pairs with CreateZP2Context, matching case 6 in Prepare.
            command2.InitObject = new EqualExpression(new FieldExpression(IС0602.ErzQueryStatusField), new ValueExpression(6, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            command2.CreateProcess = CreateZP2Context;
          
            col.Add(HeaderLink.CreateLink(RaldaVia.Common.ICommand.FromInfo(command2)));

            CommandInfo command3 = new CommandInfo();
            command3.Caption = $"Запросы списков лиц, подлежащих снятию с учёта";
            command3.MessageType = "IES.FOMS_MESSAGE_TYPE_ZP";
            // Status 7 pairs with CreateZP3Context, matching case 7 in Prepare.
            command3.InitObject = new EqualExpression(new FieldExpression(IС0602.ErzQueryStatusField), new ValueExpression(7, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            command3.CreateProcess = CreateZP3Context;
          
            col.Add(HeaderLink.CreateLink(RaldaVia.Common.ICommand.FromInfo(command3)));
        }

        /// <summary>
        /// Asks ClientModulesProcessor whether the module registered under the IES group and this
        /// class name is loaded, so other code can check before relying on it.
        /// </summary>
        public static bool IsLoaded()
        {
            ClientModuleInfo moduleInfo = new ClientModuleInfo("IES", "PolicyERZClientModule");
            return ClientModulesProcessor.IsModuleLoaded(moduleInfo);
        }

        /// <summary>
        /// Keeps every key from the base class and appends the three process names for the message
        /// class, so Prepare is called for them.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ClientProcessesInfo("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE_TYPE_ZP"));
            list.Add(new ClientProcessesInfo("ProcessMessage", "IES.FOMS_MESSAGE_TYPE_ZP"));
            list.Add(new ClientProcessesInfo("ProcessMessageCancel", "IES.FOMS_MESSAGE_TYPE_ZP"));
            
            return list;
        }

        public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // The cast with as gives null when the parameter is missing or not a string, and then
            // no context case in COMMAND_OPEN_FORM matches.
            string context = process.GetParameter("Context") as string;
            PriteTra.BOLib.IBusinessObject obj = null;

            // obj stays null when the process object is not a business object.
            if (process.Object is PriteTra.BOLib.IBusinessObject)
                obj = process.Object as PriteTra.BOLib.IBusinessObject;

            switch (process.Name)
            {

                case "COMMAND_OPEN_FORM":

                    // Nothing is written unless the object is of the message class; SendOnServer
                    // is still cleared below.
                    if (obj != null && obj.GetClassName() == "IES.FOMS_MESSAGE_TYPE_ZP")
                    {
                        PriteTra.BOLib.Objects.FomConsole.FOMS_OUTBOX foms_out_box = obj as PriteTra.BOLib.Objects.FomConsole.FOMS_OUTBOX;


                        switch (context)
                        {
                            case CreateZP2Context:
                                // ZP2 and ZP3 need no user input and go straight to the outbox,
                                // passing 2 or 3.
                                FomsProcessor.WriteZPMessage2Outbox(2);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;
                            case CreateZP3Context:
                                FomsProcessor.WriteZPMessage2Outbox(3);
                                MessageBox.Show("Запрос отправлен", "Информация");
                                break;
                            case CreateZP4Context:
                                // ZP4 and ZP6 open a dialog first; Cancel or any result other than
                                // OK writes nothing and shows no message.
                                NewERZRequest n4 = new NewERZRequest(NewERZRequest.TypeZP.ZP4);
                                if (n4.ShowDialog() == DialogResult.OK)
                                {
                                    // ZP4 sends the date range the user chose in the dialog.
                                    FomsZP4Processor.WriteZPMessage4Outbox(n4.DateBegin, n4.DateEnd);
                                    MessageBox.Show("Запрос отправлен", "Информация");
                                }
                                break;

                            case CreateZP6Context:

                                
                                NewERZRequest n = new NewERZRequest(NewERZRequest.TypeZP.ZP6);
                                if (n.ShowDialog() == DialogResult.OK)
                                {
                                    // ZP6 sends the period and year from the dialog together with
                                    // the fixed value 64.
                                    FomsZP6Processor.WriteZPMessage6Outbox(n.Period, 64, n.Year);
                                    MessageBox.Show("Запрос отправлен", "Информация");
                                }
                                break;

                        }
                    }

                    // Cleared on every path through COMMAND_OPEN_FORM, whatever the context
                    // matched.
                    process.SendOnServer = false;
                    break;

                case "ProcessMessage":
                    {
                        // The object must be a FOMS_OUTBOX. A null obj fails on the next line, and
                        // any other type fails the cast with InvalidCastException.
                        FOMS_OUTBOX item = (FOMS_OUTBOX)obj;
                        // A client data context is attached before the field load, because the
                        // status must be read before the switch below.
                        item.SetDataContext(new ClientDataContext());
                        item.GetFields().Load(IС0602.ErzQueryStatusField);
                        // The modified flag is reset after the load, so loading the status field
                        // does not leave the message marked as changed.
                        item.SetModified(false);
                        
                        // Any status other than 6, 7, 8 or 10 matches no case and does nothing.
                        switch (((IС0602)item.Typed).ErzQueryStatus)
                        {
                            case 6:
                                ZPProcessor.OneQueryZP2(item);
                                break;
                            case 7:
                                ZPProcessor.OneQueryZP3(item);
                                break;
                            case 8:
                                ZPProcessor.OneQueryZP4(item);
                                break;
                            case 10:
                                ZPProcessor.OneQueryZP6(item);
                                break;
                        }
                        process.SendOnServer = false;
                    }
                    break;

                case "ProcessMessageCancel":
                    {
                        // Same preparation as ProcessMessage, but each status goes to the matching
                        // Cancel_ZP method.
                        FOMS_OUTBOX item = (FOMS_OUTBOX)obj;
                        item.SetDataContext(new ClientDataContext());
                        item.GetFields().Load(IС0602.ErzQueryStatusField);
                        item.SetModified(false);
                       
                        switch (((IС0602)item.Typed).ErzQueryStatus)
                        {
                            case 6:
                                ZPProcessor.Cancel_ZP2(item);
                                break;
                            case 7:
                                ZPProcessor.Cancel_ZP3(item);
                                break;
                            case 8:
                                ZPProcessor.Cancel_ZP4(item);
                                break;
                            case 10:
                                ZPProcessor.Cancel_ZP6(item);
                                break;
                        }
                        process.SendOnServer = false;
                    }
                    break;
                case "SendToErz":
                    {

                        FOMS_OUTBOX item = (FOMS_OUTBOX)obj;
                        item.SetDataContext(new ClientDataContext());
                        item.GetFields().Load(IС0602.ErzQueryStatusField);
                        item.SetModified(false);
                        

                        // Statuses 6 and 7 are rejected with RejectedByOperator and status 8 with
                        // RejectedByErz; 10 and any other value are left alone.
                        switch (((IС0602)item.Typed).ErzQueryStatus)
                        {
                            case 6:
                            case 7:
                                ID_F_IMPORTProcessor.Cancel_ZL_BirtYearOrFemaleOrUnionFlag(item, ID_F_IMPORTProcessor.ED_F_IMPORT_STATUS.RejectedByOperator);
                                break;
                            case 8:
                                ID_F_IMPORTProcessor.Cancel_ZL_BirtYearOrFemaleOrUnionFlag(item, ID_F_IMPORTProcessor.ED_F_IMPORT_STATUS.RejectedByErz);

                                break;
                        }
                        process.SendOnServer = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds commands only for FOMS_OUTBOX objects; context is not read.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            RaldaVia.Common.ICommand command;

            if (bo is PriteTra.BOLib.Objects.FomConsole.FOMS_OUTBOX item)
            {
                collection.SetDefaultMenu(IBusinessObject.DefaultContextMenu);
                // The edit menu always offers both processing and cancelling, whatever the status.
                if (requestType == ContextMenuTypes.MenuEdit)
                {
                    command = RaldaVia.Common.ICommand.CreateCommand(
                        "Обработать сообщение", "ProcessMessage");
                    collection.AddCommand(command);
                    command = RaldaVia.Common.ICommand.CreateCommand(
                        "Отменить обработку сообщения", "ProcessMessageCancel");
                    collection.AddCommand(command);
                }
                else
                {
                    // Elsewhere only one command shows. UTM_STATUS of null, 0 or 2 offers
                    // processing, because ?? 0 turns null into 0. Any other value, such as 1,
                    // offers cancelling.
                    if (item.Typed.UTM_STATUS.pritetra_NE()
                        || (item.Typed.UTM_STATUS ?? 0) == 0
                        || (item.Typed.UTM_STATUS ?? 0) == 2)
                    {
                        command = RaldaVia.Common.ICommand.CreateCommand(
                            "Обработать сообщение", "ProcessMessage");
                        collection.AddCommand(command);
                    }
                    else
                    {
                        command = RaldaVia.Common.ICommand.CreateCommand(
                            "Отменить обработку сообщения", "ProcessMessageCancel");
                        collection.AddCommand(command);
                    }
                }
            }
        }

        /// <summary>
        /// These constants are the case labels in Prepare's context switch, so they must stay
        /// compile-time constants and differ from one another.
        /// </summary>
        private const string CreateZP4Context = "ZPFOMEmdedMessage";
        private const string CreateZP2Context = "ZPFOMEmdedMessage2";
        private const string CreateZP3Context = "ZPFOMEmdedMessage3";
        private const string CreateZP6Context = "ZPFOMEmdedMessage6";
    }
}
