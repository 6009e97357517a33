/*
 * Adds a submenu of four request-list entries to the client menu, registers three commands for the
 * IES.FOMS_MESSAGE_TYPE_ZP entity, and handles those commands when the host runs them through a
 * process. Each menu entry carries an action string and a MessageType condition. When the
 * open-form command runs for that entity, the action string read from the process's "Context"
 * argument picks which dialog or send call to make. The process and cancel commands refresh
 * processing info and save the message, then dispatch on its message-type code. BuildContextMenu
 * picks which of the process or cancel items a message shows, based on its status code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AppServices;
using IXRARIX.Entities;
using RaldaVia;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace PolicyErzClient
{
    internal class PolicyErzClientModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Each of the four entries is built the same way: a caption, the entity name, a condition
        /// comparing the access list with a fixed MessageType integer, and an action string that
        /// CreateContextMenu later switches on. The entry is wrapped twice before being added, and
        /// a new MenuEntry is created for each one rather than reusing the previous object.
        /// </summary>
        public override void InitializeModule(MenuNode menu, Hashtable args)
        {
            var menuGroup = CommonFunctions.CreateSubMenu(menu, "Регистр полисов/Запросы в ЕРП");
            var forms = new MenuEntry();
            forms.Caption = "Запросы списков лиц, работающих на других территориях";
            ((ICodedObject)forms).EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            // The integer 10 goes with action CreateZP6. The other entries pair 8 with CreateZP4,
            // 6 with CreateZP2 and 7 with CreateZP3. Only this entry sets a Context type.
            forms.Command = new EqualityCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.Default), new ValueFactory.IntegerValue(10, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            ((ICodedObject)forms).Action = "CreateZP6";
            forms.Context = typeof(Policy);
            menuGroup.Add(CommonFunctions.ConvertToToolStripMenuItem(CommonFunctions.ConvertToMenuFormWrapper(forms)));

            forms = new MenuEntry();
            forms.Caption = "Запросы списков лиц, умерших на другой территории";
            ((ICodedObject)forms).EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            forms.Command = new EqualityCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.Default), new ValueFactory.IntegerValue(8, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            ((ICodedObject)forms).Action = "CreateZP4";
            menuGroup.Add(CommonFunctions.ConvertToToolStripMenuItem(CommonFunctions.ConvertToMenuFormWrapper(forms)));

            forms = new MenuEntry();
            forms.Caption = "Запросы списков лиц, восстанавливаемых на учёте";
            ((ICodedObject)forms).EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            forms.Command = new EqualityCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.Default), new ValueFactory.IntegerValue(6, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            ((ICodedObject)forms).Action = "CreateZP2";
            menuGroup.Add(CommonFunctions.ConvertToToolStripMenuItem(CommonFunctions.ConvertToMenuFormWrapper(forms)));

            forms = new MenuEntry();
            forms.Caption = "Запросы списков лиц, подлежащих снятию с учёта";
            ((ICodedObject)forms).EntityName = "IES.FOMS_MESSAGE_TYPE_ZP";
            forms.Command = new EqualityCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.Default), new ValueFactory.IntegerValue(7, "IES.FOMS_MESSAGE_TYPE_ZP", "MessageType"));
            ((ICodedObject)forms).Action = "CreateZP3";
            menuGroup.Add(CommonFunctions.ConvertToToolStripMenuItem(CommonFunctions.ConvertToMenuFormWrapper(forms)));
        }

        /// <summary>
        /// Availability depends only on whether the loader reports the library with this name pair
        /// as loaded.
        /// </summary>
        public static bool IsModuleAvailable()
        {
            return DllLoader.IsLibraryLoaded(new DLLInfo("IES", "PolicyERZClientModule"));
        }

        /// <summary>
        /// Starting from the base list keeps the inherited bindings. The three added bindings use
        /// the same entity name as the menu entries and are among the command names
        /// CreateContextMenu handles.
        /// </summary>
        public override List<OperationModels.CommandBinding> GetCommands()
        {
            List<OperationModels.CommandBinding> actions = base.GetCommands();
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FOMS_MESSAGE_TYPE_ZP"));
            actions.Add(new OperationModels.CommandBinding("ProcessMessage", "IES.FOMS_MESSAGE_TYPE_ZP"));
            actions.Add(new OperationModels.CommandBinding("ProcessMessageCancel", "IES.FOMS_MESSAGE_TYPE_ZP"));
            return actions;
        }

        /// <summary>
        /// Dispatches on the command name. Each handled branch ends with p.Complete(false), so a
        /// command name that matches no case leaves the process uncompleted here.
        /// </summary>
        public override void CreateContextMenu(RaldaVia.Common.Process p, ProcessOutput output)
        {
            // The action string set on the menu entry arrives through the "Context" argument,
            // while p.Context holds the business object. A null or unmatched action falls through
            // the inner switch with nothing shown.
            string action = p.Args("Context") as string;
            BusinessObject Context = p.Context as BusinessObject;
            string ActionName = p.CommandName;
            switch (ActionName)
            {
                case "COMMAND_OPEN_FORM":
                    // Only an object of this entity type leads to a dialog. For any other context
                    // the process is still completed, with no output.
                    if (Context != null && Context.EntityType.FullName == "IES.FOMS_MESSAGE_TYPE_ZP")
                    {
                        switch(action)
                        {
                            case "CreateZP2":
                                // CreateZP2 and CreateZP3 run the start dialog with 2 or 3 and
                                // then always show the sent notice, whatever the dialog did.
                                DialogFunctions.ShowStartPolicyActionDialog(2);
                                DialogFunctions.ShowMessage("Запрос отправлен", "Информация");
                                break;
                            case "CreateZP3":
                                DialogFunctions.ShowStartPolicyActionDialog(3);
                                DialogFunctions.ShowMessage("Запрос отправлен", "Информация");
                                break;
                            case "CreateZP4":
                                var request = new RequestDialog(RequestDialog.RequestDialogMode.Request44);
                                // CreateZP4 and CreateZP6 send only when the dialog returns OK,
                                // and cancelling shows nothing. CreateZP4 sends the OGRN and a
                                // start date, while CreateZP6 sends a path, the constant 64 and
                                // the series flag.
                                if(FormFunctions.ShowDialogWindow(request) == DialogResult.OK)
                                {
                                    DataTransfer.SendErzCheckRequest(request.OGRN, request.DateFrom);
                                    DialogFunctions.ShowMessage("Запрос отправлен", "Информация");
                                }
                                break;
                            case "CreateZP6":
                                var request6 = new RequestDialog(RequestDialog.RequestDialogMode.Request46);
                                if (FormFunctions.ShowDialogWindow(request6) == DialogResult.OK)
                                {
                                    DataTransfer.SendErzCheckRequest(request6.FO_Path, 64, request6.ProcessPolicySeries);
                                    DialogFunctions.ShowMessage("Запрос отправлен", "Информация");
                                }
                                break;
                        }
                    }
                    p.Complete(false);
                    break;
                case "ProcessMessage":
                    // This is a direct cast, so a context that is not an IMessageRequestItem
                    // throws InvalidCastException. A null context is passed on to the next call as
                    // null.
                    IMessageRequestItem message = (IMessageRequestItem)Context;
                    // Processing info is reset and re-added, and the message is saved, before the
                    // type-specific step runs. For example, a message with type code 7 is saved
                    // and then passed to ProcessZP7. A code outside 6, 7, 8 and 10 is only saved.
                    Processes.ResetDataProcessingInfo1(message, new ActAttributeRule());
                    Processes.AddDataProcessingInfo(message.DataProcessingInfo, FomsPacketInfo.Default);
                    CRUDAction.SaveEntity(message, false);
                    switch (Constants.GetCodeById(message.MessageType))
                    {
                        case 6:
                            Processes.ProcessZP6(message);
                            break;
                        case 7:
                            Processes.ProcessZP7(message);
                            break;
                        case 8:
                            Processes.ProcessZP8(message);
                            break;
                        case 10:
                            Processes.ProcessZP10(message);
                            break;
                    }
                    p.Complete(false);
                    break;
                // Follows the ProcessMessage branch step for step but calls the reset
                // counterparts, so the same four codes are handled and any other code is only
                // saved.
                case "ProcessMessageCancel":
                    IMessageRequestItem message1 = (IMessageRequestItem)Context;
                    Processes.ResetDataProcessingInfo1(message1, new ActAttributeRule());
                    Processes.AddDataProcessingInfo(message1.DataProcessingInfo, FomsPacketInfo.Default);
                    CRUDAction.SaveEntity(message1, false);
                    switch (Constants.GetCodeById(message1.MessageType))
                    {
                        case 6:
                            Processes.ResetProcessZP6(message1);
                            break;
                        case 7:
                            Processes.ResetProcessZP7(message1);
                            break;
                        case 8:
                            Processes.ResetProcessZP8(message1);
                            break;
                        case 10:
                            Processes.ResetProcessZP10(message1);
                            break;
                    }
                    p.Complete(false);
                    break;
                // Uses the same preparation and then only marks the status. Codes 6 and 7 get
                // ErzRequestSent and code 8 gets Sent. Code 10 or any other code is saved with no
                // status change.
                case "SendToErz":
                    IMessageRequestItem message2 = (IMessageRequestItem)Context;
                    Processes.ResetDataProcessingInfo1(message2, new ActAttributeRule());
                    Processes.AddDataProcessingInfo(message2.DataProcessingInfo, FomsPacketInfo.Default);
                    CRUDAction.SaveEntity(message2, false);
                    switch (Constants.GetCodeById(message2.MessageType))
                    {
                        case 6:
                        case 7:
                            DataTransfer.SetProcessed(message2, RequestStatus.ErzRequestSent);
                            break;
                        case 8:
                            DataTransfer.SetProcessed(message2, RequestStatus.Sent);
                            break;
                    }
                    p.Complete(false);
                    break;
            }
        }

        /// <summary>
        /// Adds items only for an IMessageRequestItem. Any other object leaves the menu untouched.
        /// </summary>
        public void BuildContextMenu(MenuNode menu, BusinessObject eo, string commandName, ActionContext abtn)
        {
            IMessageRequestItem message = eo as IMessageRequestItem;
            if(message != null)
            {
                CommonFunctions.CreateSubMenu(menu, BusinessObject.ObjectDeleted);
                // On a filter row both items are offered, since no single message status applies.
                if(abtn == ActionContext.FilterRow)
                {
                    CommonFunctions.CreateContextMenuItem(menu, CommonFunctions.CreateText("Обработать сообщение", "ProcessMessage"), null, null);
                    CommonFunctions.CreateContextMenuItem(menu, CommonFunctions.CreateText("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                }
                else
                {
                    // A null status, or a status code of 0 or 2, offers processing. Any other code
                    // offers only cancellation; for example, code 1 shows just the cancel item.
                    if (Checks.IsFomsMessageStatusNull(message.FomsMessageStatus) || Constants.GetCodeById(message.FomsMessageStatus) == 0 || Constants.GetCodeById(message.FomsMessageStatus) == 2)
                    {
                        CommonFunctions.CreateContextMenuItem(menu, CommonFunctions.CreateText("Обработать сообщение", "ProcessMessage"), null, null);
                    }
                    else
                    {
                        CommonFunctions.CreateContextMenuItem(menu, CommonFunctions.CreateText("Отменить обработку сообщения", "ProcessMessageCancel"), null, null);
                    }
                }
            }
        }
    }
}
