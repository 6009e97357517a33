/*
 * Plugs the MTR billing actions into the client shell. It turns feature keys into flags, puts
 * loader commands on the operators' toolbar, and builds filtered registry views under the
 * inter-territorial bills menu. It also lists every command and form the module handles and builds
 * the command set for each business object. That per-object DefineCommands overload reads the
 * Feature flags that DefineTablets fills, so its results depend on DefineTablets having run first.
 * OnProcessStageExecuted starts a stored bill-correction process again, with FORCE set, once a
 * workflow finishes successfully.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;
using GEst.Client.ClientModules;
using GEst.Expression;
using RaldaVia.Client;
using RaldaVia.Client.Managers;
using RaldaVia.Client.Models;
using RaldaVia.CommonEx;
using IXRARIX.Client.Managers;
using RaldaVia.Client.ProcessTypes;

namespace IXRARIX.Client
{
    partial class EconomistMTRClientModule : ClientModuleBase, IEconomistMTRClientModule
    {
        /// <summary>
        /// Asks ClientModulesProcessor on every read and caches nothing, so the answer follows the
        /// processor's current state for the identity ("IES", "EconomistMTRClientModule").
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                // A new ClientModuleIdentity is built on each call from the same two strings.
                return ClientModulesProcessor.IsModuleLoaded(new ClientModuleIdentity("IES", "EconomistMTRClientModule"));
            }
        }

        /// <summary>
        /// Each property calls Command.GetCommand with a caption and a command name on every
        /// access. The Name registered in DefineCommands() and the command later added to a menu
        /// therefore come from separate calls, and the name string is what ties them together.
        /// </summary>
        private static Command commandGoToSchetMTRbyZap { get { return Command.GetCommand("Счет МТР", "GoToSchetMTRbyZap"); } }
        private static Command commandGoToZapMTR { get { return Command.GetCommand("Запись МТР", "GoToZapMTR"); } }
        private static Command commandSchetCorrectBySelectionProcess { get { return Command.GetCommand("По выделенным записям", "SchetCorrectBySelectionProcess"); } }
        private static Command commandGoToSchetOMSbyZap { get { return Command.GetCommand("Счет ОМС", "GoToSchetOMSbyZap"); } }
        private static Command commandGoToSchetOMSbySluch { get { return Command.GetCommand("Счет ОМС", "GoToSchetOMSbySluch"); } }
        private static Command commandGoToSluchOMS { get { return Command.GetCommand("Случай ОМС", "GoToSluchOMS"); } }
        private static Command commandGoToZapOMS { get { return Command.GetCommand("Запись ОМС", "GoToZapOMS"); } }
        private static Command commandGoToSluchMTR { get { return Command.GetCommand("Случай МТР", "GoToSluchMTR"); } }
        private static Command commandGoToSchetMTRbySluch { get { return Command.GetCommand("Счет МТР", "GoToSchetMTRbySluch"); } }
        private static Command commandSetPartiallyRetainedCorrectFlag { get { return Command.GetCommand("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"); } }
        private static Command commandDropCorrectFlag { get { return Command.GetCommand("Отметить как не исправленный", "DropCorrectFlag"); } }
        private static Command commandSetDefaultCorrectFlag { get { return Command.GetCommand("Отметить как исправленный", "SetDefaultCorrectFlag"); } }
        private static Command commandSetOverridedCorrectFlag { get { return Command.GetCommand("Отметить как перевыставленный", "SetOverridedCorrectFlag"); } }
        private static Command commandBackToWork { get { return Command.GetCommand("Вернуть в работу", "BackToWork"); } }
        private static Command commandSendOuterResultToLPU { get { return Command.GetCommand("Отправить данные стороннего акта в МО", "SendOuterResultToLPU"); } }
        private static Command commandSetIsPay { get { return Command.GetCommand("Отметить как (не)оплаченный для МО", "SetIsPay"); } }
        private static Command commandDropMtrOutAct { get { return Command.GetCommand("Удалить сторонний акт", "DropMtrOutAct"); } }
        private static Command commandCreateSchetOutCorrect { get { return Command.GetCommand("Сформировать исправленный счет", "CreateSchetOutCorrect"); } }
        private static Command commandCreateSchetOut { get { return Command.GetCommand("Сформировать счет", "CreateSchetOut"); } }
        private static Command commandManualCashering { get { return Command.GetCommand("Ручное раскассирование", "ManualCashering"); } }
        private static Command commandSendOuterResult { get { return Command.GetCommand("Отправить отказы в МО", "SendOuterResult"); } }
        private static Command commandUnloadMtrLpuToGIS { get { return Command.GetCommand("Выгрузить в ГИС ОМС", "UnloadMtrLpuToGIS"); } }
        /// <summary>
        /// These use Command.GetCommandInt rather than GetCommand. They cover the loaders, the
        /// sanction copy and the by-filter correction, and most of them are placed on the toolbar
        /// or in a menu only when their feature flag is set.
        /// </summary>
        private static Command commandLoadMtrSchet { get { return Command.GetCommandInt("Загрузка счета МТР", "LoadMtrSchet"); } }
        private static Command commandLoadMtrSchetOut { get { return Command.GetCommandInt("Загрузка исходящего счёта из ГИС", "LoadMtrSchetOut"); } }
        private static Command commandLoadMtrAct { get { return Command.GetCommandInt("Загрузка акта МТР", "LoadMtrAct"); } }
        private static Command commandLoadMtrLpuSchet { get { return Command.GetCommandInt("Загрузить счёт МТР от МО", "LoadMtrLpuSchet"); } }
        private static Command commandMTRCopySchetSluchSank { get { return Command.GetCommandInt("Проставить санкции по исходящим счетам (в работе)", "MTRCopySchetSluchSank"); } }
        private static Command commandSchetCorrectByFilterProcess { get { return Command.GetCommandInt("По фильтру", "SchetCorrectByFilterProcess"); } }
        private static Command commandLoadMtrSchetZapErrors { get { return Command.GetCommandInt("Загрузка ошибок в счета МТР", "LoadMtrSchetZapErrors"); } }

        /// <summary>
        /// Sets each flag by key presence: a key mapped to any non-null value sets it, and a
        /// missing key or a null value clears it. It then adds the feature-gated toolbar commands
        /// and builds the registry views, whose Where clauses decide which records each list shows.
        /// </summary>
        public override void DefineTablets(CommandCollection commands, System.Collections.Hashtable features)
        {
            FeatureMtrSchetOutByHandByPaymentDate = features["MtrSchetOutByHandByPaymentDate"] != null;
            FeatureMtrSchetOutByHandOnOpenSchets = features["MtrSchetOutByHandOnOpenSchets"] != null;
            FeatureLoadMtrActSetHoldDate = features["LoadMtrActSetHoldDate"] != null;
            FeatureCanDropMtrOutAct = features["CanDropMtrOutAct"] != null;
            FeatureMtrRefundMeans = features["MtrRefundMeans"] != null;
            FeatureMTRCopySchetSluchSank = features["MTRCopySchetSluchSank"] != null;
            FeatureCreateMtrSchetSluchSank = features["CreateMtrSchetSluchSank"] != null;
            FeatureCreateMtrOutSchetSluchSank = features["CreateMtrOutSchetSluchSank"] != null;
            FeatureLoadMtrSchet = features["LoadMtrSchet"] != null;
            FeatureLoadMtrAct = features["LoadMtrAct"] != null;
            FeatureLoadMtrLpuSchet = features["LoadMtrLpuSchet"] != null;
            FeatureMtrSchetOutHide = features["MtrSchetOutHide"] != null;
            FeatureRequestsToMO = features["RequestsToMO"] != null;
            // These two flags read keys that include the Feature prefix, unlike the flags above,
            // so each is set only when the hashtable holds that exact key.
            FeatureLoadMtrSchetOut = features["FeatureLoadMtrSchetOut"] != null;
            FeatureLoadMtrSchetZapErrors = features["FeatureLoadMtrSchetZapErrors"] != null;
            // The sanction-copy command goes into the "Действия" collection obtained through
            // AddCollection, and only when its flag is set.
            if (FeatureMTRCopySchetSluchSank)
            {
                commands.AddCollection("Действия").AddCommand(commandMTRCopySchetSluchSank);
            }
            // The toolbar is looked up by its caption. Each of the five loader buttons is gated by
            // its own flag, and all are added with High priority.
            CommandCollection bar = commands["ТулбарДляОператоров"];
            if (FeatureLoadMtrSchetOut)
            {
                bar.AddCommand(commandLoadMtrSchetOut, "IES.Client", "IES.Client.Resources.download.ico", CommandPriority.High);
            }
            if (FeatureLoadMtrSchet)
            {
                bar.AddCommand(commandLoadMtrSchet, "IES.Client", "IES.Client.Resources.download.ico", CommandPriority.High);
            }
            if (FeatureLoadMtrAct)
            {
                bar.AddCommand(commandLoadMtrAct, "IES.Client", "IES.Client.Resources.document_revert.ico", CommandPriority.High);
            }
            if (FeatureLoadMtrLpuSchet)
            {
                bar.AddCommand(commandLoadMtrLpuSchet, "IES.Client", "IES.Client.Resources.ActualSizeHS.ico", CommandPriority.High);
            }
            if (FeatureLoadMtrSchetZapErrors)
            {
                bar.AddCommand(commandLoadMtrSchetZapErrors, "IES.Client", "IES.Client.Resources.download.ico", CommandPriority.High);
            }
            // The registry group is looked up by its caption path, and the views built below are
            // added to it in order.
            CommandCollection reestrMTRSchetsOperative = commands["Счета-реестры/Межтерриториальные счета"];

            // Incoming bills from МО. The Or clause also holds a Condition against Constant(null),
            // so records where siaIsHold has no value pass as well as those where it is false.
            ReestrMTRSchetsOperativeCommandInfo schetLpu = new ReestrMTRSchetsOperativeCommandInfo();
            schetLpu.Caption = "Входящие счета МТР от МО";
            schetLpu.ClassIdName = "IES.MTR_SCHET_LPU";
            schetLpu.Source = Context;
            schetLpu.CanCreate = true;
            schetLpu.CreateArgs = "COLOR_TYPE";
            WhereClause schetOutWhere3 = new WhereClause(LogicalOperators.Or);
            schetOutWhere3.AddWhere(new Condition(MTR_SCHET_LPU.siaIsHold, new Constant(false)));
            schetOutWhere3.AddWhere(new Condition(MTR_SCHET_LPU.siaIsHold, new Constant(null)));
            schetLpu.Where = schetOutWhere3;

            // Incoming bills from ТФОМС are those whose SCHET.sichSchetType equals either 538 or
            // 555, joined by Or.
            ReestrMTRSchetsOperativeCommandInfo schetTfoms = new ReestrMTRSchetsOperativeCommandInfo();
            schetTfoms.Caption = "Входящие счета МТР от ТФОМС";
            schetTfoms.ClassIdName = "IES.MTR_SCHET";
            schetTfoms.Source = Context;
            schetTfoms.CanCreate = true;
            schetTfoms.CreateArgs = "COLOR_TYPE";
            WhereClause schetOutWhere4 = new WhereClause(LogicalOperators.Or);
            schetOutWhere4.AddWhere(new Condition(SCHET.sichSchetType, new Constant(538)));
            schetOutWhere4.AddWhere(new Condition(SCHET.sichSchetType, new Constant(555)));
            schetTfoms.Where = schetOutWhere4;

            // Outgoing bills are those whose RealType equals enum value 0 of
            // IES.MTR_SCHET_OUT.RealType.
            ReestrMTRSchetsOperativeCommandInfo outMTR = new ReestrMTRSchetsOperativeCommandInfo();
            outMTR.Caption = "Исходящие счета МТР";
            outMTR.ClassIdName = "IES.MTR_SCHET_OUT";
            outMTR.Source = Context;
            outMTR.CanCreate = true;
            outMTR.CreateArgs = "COLOR_TYPE";
            WhereClause schetOutWhere = new WhereClause();
            schetOutWhere.AddWhere(new Condition(MTR_SCHET_OUT.sichRealType, new EnumConstant(0, "IES.MTR_SCHET_OUT", "RealType")));
            // With MtrSchetOutHide set, a path clause is nested into the outgoing filter. It runs
            // from bill to records (IES.SCHET_ZAP) and from record to cases (IES.SCHET_SLUCH),
            // with the case step set as InnerWhere of the record step. It adds no value condition
            // of its own.
            if (FeatureMtrSchetOutHide)
            {
                WhereClause schetOutWhere5 = new WhereClause();
                Where schetOutZapWhere = new Where();
                schetOutZapWhere.SetExpression(new Path(SCHET.sicSchetZaps));
                schetOutZapWhere.ProcessIdName = "IES.SCHET_ZAP";
                Where schetOutSluchWhere = new Where();
                schetOutSluchWhere.SetExpression(new Path(SCHET_ZAP.sicSchetSluchs));
                schetOutSluchWhere.ProcessIdName = "IES.SCHET_SLUCH";
                schetOutZapWhere.InnerWhere = schetOutSluchWhere;
                schetOutWhere5.AddWhere(schetOutZapWhere);
                schetOutWhere.AddWhere(schetOutWhere5);
            }
            outMTR.Where = schetOutWhere;

            // Bills in work use the literal Source "Work". This is the same string the per-object
            // overload compares context against when it offers the correction and flag commands.
            ReestrMTRSchetsOperativeCommandInfo outMTRWork = new ReestrMTRSchetsOperativeCommandInfo();
            outMTRWork.Caption = "Счета в работе";
            outMTRWork.ClassIdName = "IES.MTR_SCHET_OUT";
            outMTRWork.Source = "Work";
            outMTRWork.CanCreate = true;
            outMTRWork.CreateArgs = "COLOR_TYPE";
            WhereClause schetOutWhere2 = new WhereClause();
            // Enum value 1 of RealType selects bills in work, and the same record-to-case path
            // clause is attached here without any feature check.
            schetOutWhere2.AddWhere(new Condition(MTR_SCHET_OUT.sichRealType, new EnumConstant(1, "IES.MTR_SCHET_OUT", "RealType")));
            Where schetOutZapWhere2 = new Where();
            schetOutZapWhere2.SetExpression(new Path(SCHET.sicSchetZaps));
            schetOutZapWhere2.ProcessIdName = "IES.SCHET_ZAP";
            Where schetOutSluchWhere2 = new Where();
            schetOutSluchWhere2.SetExpression(new Path(SCHET_ZAP.sicSchetSluchs));
            schetOutSluchWhere2.ProcessIdName = "IES.SCHET_SLUCH";
            schetOutZapWhere2.InnerWhere = schetOutSluchWhere2;
            schetOutWhere2.AddWhere(schetOutZapWhere2);
            outMTRWork.Where = schetOutWhere2;

            // The four explicit command names here are the same strings registered in
            // DefineCommands(), for example "OpenReestrFormMtrLpu".
            reestrMTRSchetsOperative.Add(CommandItemHelper.Prepare(Command.CreateOpenReestrCommand(schetLpu.Caption, "OpenReestrFormMtrLpu", schetLpu)));
            reestrMTRSchetsOperative.Add(CommandItemHelper.Prepare(Command.CreateOpenReestrCommand(schetTfoms.Caption, "OpenReestrFormMtrIn", schetTfoms)));
            reestrMTRSchetsOperative.Add(CommandItemHelper.Prepare(Command.CreateOpenReestrCommand(outMTR.Caption, "OpenReestrFormMtrOut", outMTR)));
            reestrMTRSchetsOperative.Add(CommandItemHelper.Prepare(Command.CreateOpenReestrCommand(outMTRWork.Caption, "OpenReestrFormMtrInWork", outMTRWork)));
            // The requests view is built only under its flag. It uses the CreateOpenReestrCommand
            // overload that takes no command name and sets no Where clause.
            if (FeatureRequestsToMO)
            {
                ReestrMTRSchetsOperativeCommandInfo requestsToMO = new ReestrMTRSchetsOperativeCommandInfo();
                requestsToMO.Caption = "Запросы в МО";
                requestsToMO.ClassIdName = "IES.REQUESTS_TO_MO";
                requestsToMO.Source = Context;
                requestsToMO.CanCreate = true;
                requestsToMO.CreateArgs = "COLOR_TYPE";
                reestrMTRSchetsOperative.Add(CommandItemHelper.Prepare(Command.CreateOpenReestrCommand(requestsToMO)));
            }
        }

        /// <summary>
        /// Extends the base list with every command the module can raise: form openers keyed by
        /// class name, named commands with no class, and named commands paired with a class. Names
        /// are read from the command properties, so changing a name inside a GetCommand call
        /// changes the registered name too.
        /// </summary>
        public override List<CommandItemInfo> DefineCommands()
        {
            List<CommandItemInfo> result = base.DefineCommands();
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.OUTER_ACT"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_LPU"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_IN"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK_EXP"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_CORRECT"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.SCHET"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT_ZAP"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.MTR_SCHET_PROTOCOL"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.PAYMENT_ORDER"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_DS"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.SIGNED_MESSAGE"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.REQUESTS_TO_MO"));
            result.Add(new CommandItemInfo("COMMAND_OPEN_FORM", "IES.FRZL_MESSAGE_ZP"));
            // Toolbar loaders, the drop-act command and the four registry openers are registered
            // with no class name attached.
            result.Add(new CommandItemInfo(commandLoadMtrSchetOut.Name));
            result.Add(new CommandItemInfo(commandLoadMtrSchet.Name));
            result.Add(new CommandItemInfo(commandLoadMtrAct.Name));
            result.Add(new CommandItemInfo(commandDropMtrOutAct.Name));
            result.Add(new CommandItemInfo("OpenReestrFormMtrIn"));
            result.Add(new CommandItemInfo("OpenReestrFormMtrInWork"));
            result.Add(new CommandItemInfo("OpenReestrFormMtrLpu"));
            result.Add(new CommandItemInfo("OpenReestrFormMtrOut"));
            result.Add(new CommandItemInfo(commandLoadMtrLpuSchet.Name));
            // Bill-level commands are paired with the class they act on: creating and returning
            // outgoing bills, and building a corrected bill from IES.MTR_SCHET.
            result.Add(new CommandItemInfo(commandCreateSchetOut.Name, "IES.MTR_SCHET_OUT"));
            result.Add(new CommandItemInfo(commandBackToWork.Name, "IES.MTR_SCHET_OUT"));
            result.Add(new CommandItemInfo(commandCreateSchetOutCorrect.Name, "IES.MTR_SCHET"));
            // Each of the four correction-flag commands is listed for both IES.MTR_SCHET_SLUCH and
            // IES.SCHET_SLUCH_ACCOMPLISHED. These are the two case types that receive them in the
            // per-object overload.
            result.Add(new CommandItemInfo(commandDropCorrectFlag.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandDropCorrectFlag.Name, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandItemInfo(commandSetDefaultCorrectFlag.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandSetDefaultCorrectFlag.Name, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandItemInfo(commandSetOverridedCorrectFlag.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandSetOverridedCorrectFlag.Name, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            result.Add(new CommandItemInfo(commandSetPartiallyRetainedCorrectFlag.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandSetPartiallyRetainedCorrectFlag.Name, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // Navigation pairs run both ways. MTR cases and records lead to their OMS counterparts
            // and bills, and OMS cases and records lead back to MTR ones.
            result.Add(new CommandItemInfo(commandGoToSluchOMS.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandGoToSchetOMSbySluch.Name, "IES.MTR_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandGoToZapOMS.Name, "IES.MTR_SCHET_OUT_ZAP"));
            result.Add(new CommandItemInfo(commandGoToSchetOMSbyZap.Name, "IES.MTR_SCHET_OUT_ZAP"));
            result.Add(new CommandItemInfo(commandGoToSluchMTR.Name, "IES.OMS_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandGoToSchetMTRbySluch.Name, "IES.OMS_SCHET_SLUCH"));
            result.Add(new CommandItemInfo(commandGoToZapMTR.Name, "IES.OMS_SCHET_ZAP"));
            result.Add(new CommandItemInfo(commandGoToSchetMTRbyZap.Name, "IES.OMS_SCHET_ZAP"));
            result.Add(new CommandItemInfo(commandSetIsPay.Name, "IES.MTR_SCHET_OUT"));
            result.Add(new CommandItemInfo(commandSendOuterResult.Name, "IES.MTR_SCHET_LPU"));
            result.Add(new CommandItemInfo(commandSendOuterResultToLPU.Name, "IES.MTR_SCHET_OUT"));
            result.Add(new CommandItemInfo(commandManualCashering.Name, "IES.MTR_SCHET_LPU"));
            result.Add(new CommandItemInfo(commandUnloadMtrLpuToGIS.Name, "IES.MTR_SCHET_LPU"));
            // The literal "Close" matches the GetCommand("Закрыть", "Close") call made for
            // REQUESTS_TO_MO objects in the per-object overload.
            result.Add(new CommandItemInfo("Close", "IES.REQUESTS_TO_MO"));
            result.Add(new CommandItemInfo(commandSchetCorrectBySelectionProcess.Name, "IES.OUTER_ACT_ITEM"));
            // These are registered whatever the feature flags say, while their placement on the
            // toolbar or in menus stays gated.
            result.Add(new CommandItemInfo(commandSchetCorrectByFilterProcess.Name));
            result.Add(new CommandItemInfo(commandMTRCopySchetSluchSank.Name));
            result.Add(new CommandItemInfo(commandLoadMtrSchetZapErrors.Name));
            return result;
        }

        /// <summary>
        /// Adds the "GenerateMessageBoxOnClient" command to the message-box commands the base class
        /// already defines.
        /// </summary>
        public override List<CommandItemInfo> DefineMessageBoxCommands()
        {
            List<CommandItemInfo> result = base.DefineMessageBoxCommands();
            result.Add(new CommandItemInfo("GenerateMessageBoxOnClient"));
            return result;
        }

        /// <summary>
        /// Acts only when the stage succeeded, the process object is a WorkflowProcess and its
        /// status is Finished. A missing "CreateSchetCorrectProcess" parameter, or one that is not
        /// a Process, is dropped by the as-cast and nothing runs.
        /// </summary>
        public override void OnProcessStageExecuted(ProcessStageCompletion stage, Process process, ProcessOutput processOutput)
        {
            base.OnProcessStageExecuted(stage, process, processOutput);
            if (stage == ProcessStageCompletion.Success)
            {
                RaldaVia.Client.BusinessDiagramModel.WorkflowProcess workflowProcess = process.Object as RaldaVia.Client.BusinessDiagramModel.WorkflowProcess;
                if (workflowProcess != null)
                {
                    if (workflowProcess.Status_ID == WorkflowStatuses.Finished)
                    {
                        Process createSchetProcess = process.GetParameterValue("CreateSchetCorrectProcess") as Process;
                        if (createSchetProcess != null)
                        {
                            // A new Process is built from the stored one, and FORCE is set on that
                            // new instance before Run. Each qualifying completion therefore starts
                            // one run.
                            createSchetProcess = new Process(createSchetProcess);
                            createSchetProcess.SetParameterValue("FORCE", true);
                            createSchetProcess.Run();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the commands for one business object from its type, the caller's context string
        /// and the request type. When requestType is Object, commands are added without reading
        /// instance fields. Otherwise the instance's state decides. The first type check and the
        /// last two checks are independent, while the chain between them stops at the first type
        /// that matches.
        /// </summary>
        public void DefineCommands(CommandCollection collection, IBusinessObject bo, string context, RequestType requestType)
        {
            // OUTER_ACT_ITEM and SIGNED_MESSAGE get the attribute grid and reference book here.
            // OUTER_ACT_ITEM also gets the submenu at the end.
            if (bo is OUTER_ACT_ITEM || bo is SIGNED_MESSAGE)
            {
                collection.AddCommand(Command.AttributeGridCommand);
                collection.AddCommand(Command.ReferenceBookCommand);
            }
            // In the "reestrselect" context this branch is skipped, and the else-if chain goes on
            // to test the later types.
            if (bo is MTR_SCHET_LPU && context != "reestrselect")
            {
                // For a concrete bill, unloading to ГИС ОМС is offered only when Status has id 1
                // and ReestrCloseInfo is set. For example, status 1 with ReestrCloseInfo null gets
                // no unload command.
                if (requestType == RequestType.Object)
                {
                    collection.AddCommand(commandUnloadMtrLpuToGIS);
                }
                else
                {
                    MTR_SCHET_LPU schet = (MTR_SCHET_LPU)bo;
                    if (schet.Status.GetId() == 1 && schet.ReestrCloseInfo != null)
                    {
                        collection.AddCommand(commandUnloadMtrLpuToGIS);
                    }
                }
                // The first entry of GetSettings() is used as the company settings. IsNull is
                // checked before IsTrue for the send-results setting, and that command also needs
                // context to equal Context.
                COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetSettings()[0];
                if (!cs.IsCanSendOuterResultToMO.IsNull() && cs.IsCanSendOuterResultToMO.IsTrue() && context == Context)
                {
                    collection.AddCommand(commandSendOuterResult);
                }
                // Manual cashering needs the company setting and at least one of the two
                // manual-cashering features. An Object request then gets the command with no
                // further check.
                if (cs.IsManualMTRCashering.IsTrue() && (FeatureMtrSchetOutByHandByPaymentDate || FeatureMtrSchetOutByHandOnOpenSchets))
                {
                    if (requestType == RequestType.Object)
                    {
                        collection.AddCommand(commandManualCashering);
                    }
                    else
                    {
                        // The cast holds because this branch already tested bo is MTR_SCHET_LPU.
                        // Since && binds tighter than ||, the test reads as (payment-date feature
                        // and closed registry and payment date) or (open-bills feature and no
                        // registry close). With only the payment-date feature, status 8,
                        // ReestrCloseInfo set and PaymentDate null, the command is not added.
                        MTR_SCHET_LPU schet = (MTR_SCHET_LPU)bo;
                        // A record qualifies only with ALRITO check status 8 and either a closed
                        // registry with a payment date under the payment-date feature, or an open
                        // registry under the open-bills feature.
                        if (!schet.ALRITOCheckStatus.IsNull() && schet.ALRITOCheckStatus.GetId() == 8
                            && (FeatureMtrSchetOutByHandByPaymentDate && schet.ReestrCloseInfo != null && !schet.PaymentDate.IsNull() || FeatureMtrSchetOutByHandOnOpenSchets && schet.ReestrCloseInfo == null))
                        {
                            collection.AddCommand(commandManualCashering);
                        }
                    }
                }
            }
            else if (bo is MTR_SCHET_OUT)
            {
                // Creating an outgoing bill is offered in Context for both request types, before
                // any instance check.
                if (context == Context)
                {
                    collection.AddCommand(commandCreateSchetOut, "IES.Client", "IES.Client.Resources.archive.ico");
                }
                // The cast and the settings lookup run for every MTR_SCHET_OUT, including the
                // "Work" context, which does not use them.
                MTR_SCHET_OUT schet = (MTR_SCHET_OUT)bo;
                COMPANY_SETTINGS cs = CompanySettingsHolder.CurrentHolder.GetSettings()[0];
                if (requestType == RequestType.Object)
                {
                    // For an Object request, "Work" gets only the corrected-bill command. Context
                    // gets return-to-work, set-paid, and drop-act and send-to-MO under their
                    // feature and setting.
                    if (context == "Work")
                    {
                        collection.AddCommand(commandCreateSchetOutCorrect, "IES.Client", "IES.Client.Resources.archive.ico");
                    }
                    else if (context == Context)
                    {
                        collection.AddCommand(commandBackToWork);
                        if (FeatureCanDropMtrOutAct)
                        {
                            collection.AddCommand(commandDropMtrOutAct, "IES.Client", "IES.Client.Resources.delete_16x.ico");
                        }
                        collection.AddCommand(commandSetIsPay);
                        if (!cs.IsCanSendOuterResultToMO.IsNull() && cs.IsCanSendOuterResultToMO.IsTrue())
                        {
                            collection.AddCommand(commandSendOuterResultToLPU);
                        }
                    }
                }
                else
                {
                    // For a concrete bill in Context, set-paid is always offered, while drop-act
                    // and send-to-MO need an OuterAct to be present.
                    if (context == "Work")
                    {
                        collection.AddCommand(commandCreateSchetOutCorrect, "IES.Client", "IES.Client.Resources.archive.ico");
                    }
                    else if (context == Context)
                    {
                        collection.AddCommand(commandSetIsPay);
                        if (schet.OuterAct != null)
                        {
                            if (FeatureCanDropMtrOutAct)
                            {
                                collection.AddCommand(commandDropMtrOutAct, "IES.Client", "IES.Client.Resources.delete_16x.ico");
                            }
                            if (!cs.IsCanSendOuterResultToMO.IsNull() && cs.IsCanSendOuterResultToMO.IsTrue())
                            {
                                collection.AddCommand(commandSendOuterResultToLPU);
                            }
                        }
                        // Return-to-work needs SchetKind id 1 or 3 and no ReestrCloseInfo. For
                        // example, kind 3 with ReestrCloseInfo null qualifies, while kind 2, or
                        // kind 1 with a closed registry, does not.
                        if ((schet.SchetKind.GetId() == 1 || schet.SchetKind.GetId() == 3) && schet.ReestrCloseInfo == null)
                        {
                            collection.AddCommand(commandBackToWork);
                        }
                    }
                }
            }
            else if ((bo is MTR_SCHET_SLUCH || (bo is SCHET_SLUCH_ACCOMPLISHED && context == "Work")))
            {
                // SCHET_SLUCH_ACCOMPLISHED reaches this branch only when context is "Work", and
                // MTR_SCHET_SLUCH reaches it in any context.
                if (requestType == RequestType.Object)
                {
                    if (context == "Work")
                    {
                        collection.AddCommand(commandDropCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetDefaultCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetOverridedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetPartiallyRetainedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                    }
                    else if (context == Context)
                    {
                        collection.AddCommand(commandGoToSluchOMS);
                        collection.AddCommand(commandGoToSchetOMSbySluch);
                    }
                }
                else
                {
                    // Since bo is one of the two types, at least one cast is non-null. The
                    // commands appear only when the case's SchetZap exists and its Schet is an
                    // MTR_SCHET_OUT. A case with a null SchetZap gets nothing here.
                    MTR_SCHET_SLUCH schet_sluch = bo as MTR_SCHET_SLUCH;
                    SCHET_SLUCH_ACCOMPLISHED schet_sluch_accomplished = bo as SCHET_SLUCH_ACCOMPLISHED;
                    if ((schet_sluch != null && schet_sluch.SchetZap != null && schet_sluch.SchetZap.Schet is MTR_SCHET_OUT) || (schet_sluch_accomplished != null && schet_sluch_accomplished.SchetZap != null && schet_sluch_accomplished.SchetZap.Schet is MTR_SCHET_OUT))
                    {
                        if (context == "Work")
                        {
                            collection.AddCommand(commandDropCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetDefaultCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetOverridedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetPartiallyRetainedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        }
                        else if (context == Context)
                        {
                            collection.AddCommand(commandGoToSluchOMS);
                            collection.AddCommand(commandGoToSchetOMSbySluch);
                        }
                    }
                }
            }
            else if (bo is OMS_SCHET_SLUCH && context == Context)
            {
                // For a concrete OMS case, navigation to MTR is offered only when its record's
                // bill is an MTR_SCHET_LPU.
                if (requestType == RequestType.Object)
                {
                    collection.AddCommand(commandGoToSluchMTR);
                    collection.AddCommand(commandGoToSchetMTRbySluch);
                }
                else
                {
                    OMS_SCHET_SLUCH schet_sluch = (OMS_SCHET_SLUCH)bo;
                    if (schet_sluch.SchetZap != null && schet_sluch.SchetZap.Schet is MTR_SCHET_LPU)
                    {
                        collection.AddCommand(commandGoToSluchMTR);
                        collection.AddCommand(commandGoToSchetMTRbySluch);
                    }
                }
            }
            else if (bo is MTR_SCHET_OUT_ZAP && context == Context)
            {
                // An outgoing MTR record gets navigation to its OMS record and bill with no
                // instance check, whatever the request type.
                collection.AddCommand(commandGoToZapOMS);
                collection.AddCommand(commandGoToSchetOMSbyZap);
            }
            else if (bo is OMS_SCHET_ZAP && context == Context)
            {
                if (requestType == RequestType.Object)
                {
                    collection.AddCommand(commandGoToZapMTR);
                    collection.AddCommand(commandGoToSchetMTRbyZap);
                }
                else
                {
                    // Unlike the case branch, the bill is read straight from the record's Schet.
                    OMS_SCHET_ZAP schet_zap = (OMS_SCHET_ZAP)bo;
                    if (schet_zap.Schet != null && schet_zap.Schet is MTR_SCHET_LPU)
                    {
                        collection.AddCommand(commandGoToZapMTR);
                        collection.AddCommand(commandGoToSchetMTRbyZap);
                    }
                }
            }
            // This check stands outside the else-if chain, so a REQUESTS_TO_MO object also keeps
            // anything added above.
            if (bo is REQUESTS_TO_MO)
            {
                collection.AddCommand(Command.AttributeGridCommand);
                collection.AddCommand(Command.ReferenceBookCommand);
                if (context == Context)
                {
                    // Close is added with null resource arguments, so it carries no icon. It is
                    // offered only in Context.
                    collection.AddCommand(Command.GetCommand("Закрыть", "Close"), null, null);
                }
            }
            // The submenu groups the two ways to create a bill in work: from the selected items or
            // by filter.
            if (bo is OUTER_ACT_ITEM)
            {
                CommandCollection collectionSub = collection.AddCollection("Создать счёт в работе");
                collectionSub.AddCommand(commandSchetCorrectBySelectionProcess);
                // The variable holds the reference returned by the property, and Priority is set
                // to Low on it before it is added. The by-filter item thus enters the submenu with
                // Low priority while the by-selection item keeps its own.
                Command commandSchetCorrectByFilterProcessClone = commandSchetCorrectByFilterProcess;
                commandSchetCorrectByFilterProcessClone.Priority = CommandPriority.Low;
                collectionSub.AddCommand(commandSchetCorrectByFilterProcessClone);
            }
        }
    }
}
