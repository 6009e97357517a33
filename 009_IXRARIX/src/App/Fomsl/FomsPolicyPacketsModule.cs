/*
 * Builds a submenu of journals for exchanging FOMS messages and opens forms for the entries and
 * records in those journals. InitializeModule adds the menu entries, each tied to an entity key
 * and, for most, an integer message-type filter. GetCommands advertises COMMAND_OPEN_FORM for
 * IXRARIX.FOMS_MESSAGE, and ProcessCommand answers that command. For a ZP or A record,
 * ProcessCommand loads the record and shows its response in a PacketMessageForm; for a MenuEntry,
 * it opens an EntityListForm. ApplyContextFlags removes actions from menu nodes according to the
 * open-command parameter names set on the entries here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using GEst.UI.Common;
using System.Windows.Forms;

namespace App.Fomsl
{
    /// <summary>
    /// Client module that also implements IClientModule2, which lets it supply ApplyContextFlags
    /// alongside the base module overrides.
    /// </summary>
    public class FomsPolicyPacketsModule : ClientModuleBase,
                          IClientModule2

    {

        /// <summary>
        /// Adds eight entries under the "Журналы/Обмен с ЕРП" submenu, in the order they appear in
        /// the menu. Each entry is built, converted to a menu item and added before the report
        /// variable is reassigned, so the order of Add calls fixes the menu order.
        /// </summary>
        public override void InitializeModule(MenuNode parent, Hashtable parameters)
        {
            MenuNode menu = AppServices.MenuBuilder.GetSubmenu(parent, "Журналы/Обмен с ЕРП");
            MenuEntry report;

            // ZA7 matches MessageTypeField equal to 12 against the IXRARIX.FOMS_MESSAGE key, and
            // it is the only entry using that key. The later entries repeat this pattern with
            // codes 0, 5, 6, 7, 8 and 10.
            report = new MenuEntry
            {
                Name = "ZA7-Заявка в Госзнак на выдачу полиса",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(12, "IXRARIX.FOMS_MESSAGE", "MessageType")),
                EntityType = typeof(FomsMessageRecord)
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";

            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));
            // A08 uses code 0 and the FOMS_MESSAGE_TYPE_A key, which is the key that
            // ProcessCommand routes to its A branch.
            report = new MenuEntry
            {
                Name = "A08-Изменение информации о застрахованном лице и страховке",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(0, "IXRARIX.FOMS_MESSAGE_TYPE_A", "MessageType")),
                EntityType = typeof(FomsMessageTypeARecord)
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_A";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            // ZP1 to ZP6 all share the FOMS_MESSAGE_TYPE_ZP key and differ only by message-type
            // code (5, 6, 7, 8, 10), so ProcessCommand treats every one of them through the ZP
            // branch.
            report = new MenuEntry
            {
                Name = "ZP1-Запросы страховой принадлежности ЗЛ",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(5, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
                EntityType = typeof(FomsMessageRecord)
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZP";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            // ZP2 and ZP3 set no EntityType and use the ALRITOAnalisationContextName parameter
            // instead of NotCreateNewContext.
            report = new MenuEntry
            {
                Name = "ZP2-Запросы списка лиц, восстанавливаемых на учёте",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(6, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", "MessageType"))
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZP";
            ((ICodedObject)report).OpenCommandParameterName = "ALRITOAnalisationContextName";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            report = new MenuEntry
            {
                Name = "ZP3-Запросы списка лиц, снимаемых с учёта",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(7, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", "MessageType"))
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZP";
            ((ICodedObject)report).OpenCommandParameterName = "ALRITOAnalisationContextName";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            // ZP4, like ZP2 and ZP3, sets no EntityType, but it keeps the NotCreateNewContext
            // parameter.
            report = new MenuEntry
            {
                Name = "ZP4-Запросы списка лиц, умерших на другой территории",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(8, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", "MessageType"))
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZP";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            report = new MenuEntry
            {
                Name = "ZP6-Запросы списка работающих застрахованных лиц",
                Filter = new EqualCondition(new ParameterFactory.AccessList((AccessLevel)FomsPacketInfo.MessageTypeField), new ValueFactory.IntegerValue(10, "IXRARIX.FOMS_MESSAGE_TYPE_ZP", "MessageType")),
                EntityType = typeof(FomsMessageRecord)
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZP";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

            // ZWI sets no Filter, unlike every other entry, so the only thing that sets it apart
            // is its own FOMS_MESSAGE_TYPE_ZWI entity key.
            report = new MenuEntry
            {
                Name = "ZWI-Информационные сообщения в ЦС с работающими застрахованными",
                EntityType = typeof(FomsMessageRecord)
            };
            ((ICodedObject)report).EntityKey = "IXRARIX.FOMS_MESSAGE_TYPE_ZWI";
            ((ICodedObject)report).OpenCommandParameterName = "NotCreateNewContext";
            menu.Add(AppServices.MenuEntryConverter.ToMenuItem(AppServices.CommandBuilder.Build(report)));

        }

        /// <summary>
        /// Reports whether the registry enables the module identified by the pair "IXRARIX" and
        /// "FOMSPolicyPacketsClientModule".
        /// </summary>
        public static bool IsModuleEnabled()
        {
            return   AppServices.ModuleRegistry.IsEnabled(new ModuleKey("IXRARIX", "FOMSPolicyPacketsClientModule"));
        }

        /// <summary>
        /// Starts from the base command set for this module and appends the single open-form
        /// binding that ProcessCommand handles.
        /// </summary>
        public override List<OperationModels.CommandBinding> GetCommands()
        {
            List<OperationModels.CommandBinding> set = AppServices.OperationRegistry.GetBaseCommands(this);

            set.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.FOMS_MESSAGE"));
            return set;
        }

        public override void ProcessCommand(RaldaVia.Common.Process process,
                                        RaldaVia.Common.ProcessOutput output)
        {
            // Requires a "Context" on the process before any of its data is read.
            AppServices.ProcessContext.Require(process, "Context");
            BusinessObject reportAdapter = null;

            // The process data may be a BusinessObject (a journal record) or a MenuEntry (a
            // journal itself). If it is any other value, reportAdapter stays null and no form is
            // opened.
            if (AppServices.ProcessData.GetData(process) is BusinessObject)
                reportAdapter = (BusinessObject)AppServices.ProcessData.GetData(process);

            if (AppServices.DataValueComparer.AreEqual(AppServices.ProcessInfo.GetCommandName(process), "COMMAND_OPEN_FORM"))
            {

                IForm form = null;
                if (reportAdapter != null)
                {
                    string entityType = AppServices.EntityKeys.GetKey(reportAdapter.EntityInfo);
                    // For ZP records the object is cast to IMessageRequestItem. An object under
                    // this key that does not implement it would throw InvalidCastException here.
                    if (AppServices.DataValueComparer.AreEqual(entityType, "IXRARIX.FOMS_MESSAGE_TYPE_ZP")) //ZP
                    {
                        IMessageRequestItem message = (IMessageRequestItem)reportAdapter;

                        AppServices.RuleService.AddRule(message,
                            new ActAttributeRule());

                        // The query filter on the message-type field is set before Load, so the
                        // load below runs against the filtered query.
                        AppServices.DataValueService.SetFilter(AppServices.QueryService.GetQuery(message),
                                                                                  new ParameterFactory.AccessList(new AccessRightItem[] { new ConstantValue("IXRARIX.FOMS_MESSAGE_TYPE_ZP"),
                                                                                                                                                                     IMessageRequestItem.MessageTypeField }));

                        AppServices.ObjectLoader.Load(message, false);
                        // A form is created only when a response exists. reportAdapter is then
                        // replaced by the response, so the form is bound to the response rather
                        // than to the request record.
                        if (message != null &&
                            AppServices.MessageRequests.GetResponse(message) != null)
                        {
                            form = new PacketMessageForm();
                            reportAdapter = AppServices.MessageRequests.GetResponse(message);
                        }
                    }
                    else if (AppServices.DataValueComparer.AreEqual(entityType, "IXRARIX.FOMS_MESSAGE_TYPE_A"))//A08
                    {
                        APacketDocument message = (APacketDocument)reportAdapter;

                        AppServices.RuleService.AddRule(message,
                            new ActAttributeRule());

                        AppServices.DataValueService.SetFilter(AppServices.QueryService.GetQuery(message),
                                                                                   new ParameterFactory.AccessList(new AccessRightItem[] { new ConstantValue("IXRARIX.FOMS_MESSAGE_TYPE_A"),
                                                                                                                                                                      APacketDocument.MessageTypeField }));

                        AppServices.ObjectLoader.Load(message, false);

                        // Same steps as the ZP branch, using PacketDocuments. Records under any
                        // other entity key, or records with no response, leave form null.
                        if (AppServices.PacketDocuments.GetResponse(message) != null)
                        {
                            form = new PacketMessageForm();
                            reportAdapter = AppServices.PacketDocuments.GetResponse(message);
                        }
                    }

                }
                else if (AppServices.ProcessData.GetData(process) is MenuEntry)
                    form = new EntityListForm((MenuEntry)AppServices.ProcessData.GetData(process));

                // When no form was produced, nothing is shown and no result is set.
                if (form != null)
                {
                    AppServices.FormBinder.Bind(form, reportAdapter);

                    AppServices.ProcessResult.SetResult(process, AppServices.FormHost.Show(form, true));
                }

                // Reached whether or not a form was shown, but only for COMMAND_OPEN_FORM; other
                // command names skip this call.
                AppServices.ProcessState.SetHandled(process, false);
            }
        }

        /// <summary>
        /// Ignores both arguments and only shows a fixed information box with an OK button.
        /// </summary>
        public static void ShowPacketsSentMessage(Process process, ProcessOutput output)
        {
            AppServices.MessageService.Show("Пакеты в ЦС успешно отправлены", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Called with the parameter name set through OpenCommandParameterName on entries such as
        /// those in InitializeModule.
        /// </summary>
        public void ApplyContextFlags(MenuNode node, BusinessObject item, String parameterName, ActionContext context)
        {

            // Both parameter names used by this module's entries remove the Monitor and
            // ObjectDeleted actions, so every entry added above loses them.
            if (AppServices.DataValueComparer.AreEqual(parameterName, "NotCreateNewContext") || AppServices.DataValueComparer.AreEqual(parameterName, "ALRITOAnalisationContextName"))
            {
                AppServices.MenuNodeActions.Exclude(node, BusinessObject.Monitor);
                AppServices.MenuNodeActions.Exclude(node, BusinessObject.ObjectDeleted);
            }

            // This check is independent of the first one, so a FomsPacketInfo item can lose all
            // three actions at once.
            if (item is  FomsPacketInfo)
            {
                AppServices.MenuNodeActions.Exclude(node, BusinessObject.Expertise2);
            }
        }
    }
}
