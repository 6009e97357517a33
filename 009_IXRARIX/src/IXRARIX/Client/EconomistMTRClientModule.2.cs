/*
 * A client module for inter-territorial (MTR) accounts that reads feature switches, registers
 * toolbar, action and section commands, lists the process keys it serves and chooses the context
 * commands shown for each object. InitializeModule stores the switches in boolean fields, and
 * DefineCommands later reads them, so it sees false for every switch until InitializeModule has
 * run. The command properties are shared by both sides: GetProcessKeys registers their names, and
 * DefineCommands adds them to an object's list, which keeps the two in step.
 * HandleClientUIRPCCommandStage reacts to the server's message-box command, declared in
 * GetClientUpdateMessagesToReceive, and may rerun a nested process with FORCE set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using GEst.Client;
using GEst.Client.ClientModules;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using GEst.Expression;
using IXRARIX.Entities;


namespace IXRARIX.Client
{
    internal partial class EconomistMTRClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Static, so other modules can test for this one without an instance; the answer comes
        /// from ClientModulesProcessor, looked up by the component key below.
        /// </summary>
        public static bool IsLoaded
        {
            get
            {
                // The key pairs "IES" with the class name, so renaming the class without changing
                // this string would make the check look up a different module.
                return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "EconomistMTRClientModule"));
            }
        }

        /// <summary>
        /// Feature switches, all false until InitializeModule sets them; DefineCommands reads
        /// FeatureMtrSchetOutByHandByPaymentDate, FeatureMtrSchetOutByHandOnOpenSchets and
        /// FeatureCanDropMtrOutAct, and the rest only steer what InitializeModule itself registers.
        /// </summary>
        bool FeatureMtrSchetOutByHandByPaymentDate, FeatureMtrSchetOutByHandOnOpenSchets, FeatureLoadMtrActSetHoldDate, FeatureCanDropMtrOutAct, FeatureMtrRefundMeans,
            FeatureMTRCopySchetSluchSank, FeatureCreateMtrSchetSluchSank, FeatureLoadMtrSchet, FeatureLoadMtrAct, FeatureLoadMtrLpuSchet, FeatureMtrSchetOutHide,
            FeatureRequestsToMO, FeatureLoadMtrSchetOut;

        #region Команды

        /// <summary>
        /// Each command property calls Command.Create or CreateProcess on every read rather than
        /// caching a field; the second argument is the name that GetProcessKeys registers through
        /// GetIName on the same property.
        /// </summary>
        private static RaldaVia.Client.UI.Command commandGoToSchetMTRbyZap
        {
            get { return RaldaVia.Client.UI.Command.Create("Счет МТР", "GoToSchetMTRbyZap"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToZapMTR
        {
            get { return RaldaVia.Client.UI.Command.Create("Запись МТР", "GoToZapMTR"); }
        }
        private static RaldaVia.Client.UI.Command commandSchetCorrectBySelectionProcess
        {
            get { return RaldaVia.Client.UI.Command.Create("По выделенным записям", "SchetCorrectBySelectionProcess"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToSchetOMSbyZap
        {
            get { return RaldaVia.Client.UI.Command.Create("Счет ОМС", "GoToSchetOMSbyZap"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToSchetOMSbySluch
        {
            get { return RaldaVia.Client.UI.Command.Create("Счет ОМС", "GoToSchetOMSbySluch"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToSluchOMS
        {
            get { return RaldaVia.Client.UI.Command.Create("Случай ОМС", "GoToSluchOMS"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToZapOMS
        {
            get { return RaldaVia.Client.UI.Command.Create("Запись ОМС", "GoToZapOMS"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToSluchMTR
        {
            get { return RaldaVia.Client.UI.Command.Create("Случай МТР", "GoToSluchMTR"); }
        }
        private static RaldaVia.Client.UI.Command commandGoToSchetMTRbySluch
        {
            get { return RaldaVia.Client.UI.Command.Create("Счет МТР", "GoToSchetMTRbySluch"); }
        }
        private static RaldaVia.Client.UI.Command commandSetPartiallyRetainedCorrectFlag
        {
            get { return RaldaVia.Client.UI.Command.Create("Отметить как частично удержанный", "SetPartiallyRetainedCorrectFlag"); }
        }
        private static RaldaVia.Client.UI.Command commandDropCorrectFlag
        {
            get { return RaldaVia.Client.UI.Command.Create("Отметить как не исправленный", "DropCorrectFlag"); }
        }
        private static RaldaVia.Client.UI.Command commandSetDefaultCorrectFlag
        {
            get { return RaldaVia.Client.UI.Command.Create("Отметить как исправленный", "SetDefaultCorrectFlag"); }
        }
        private static RaldaVia.Client.UI.Command commandSetOverridedCorrectFlag
        {
            get { return RaldaVia.Client.UI.Command.Create("Отметить как перевыставленный", "SetOverridedCorrectFlag"); }
        }
        private static RaldaVia.Client.UI.Command commandBackToWork
        {
            get { return RaldaVia.Client.UI.Command.Create("Вернуть в работу", "BackToWork"); }
        }
        private static RaldaVia.Client.UI.Command commandSendOuterResultToLPU
        {
            get { return RaldaVia.Client.UI.Command.Create("Отправить данные стороннего акта в МО", "SendOuterResultToLPU"); }
        }
        private static RaldaVia.Client.UI.Command commandSetIsPay
        {
            get { return RaldaVia.Client.UI.Command.Create("Отметить как (не)оплаченный для МО", "SetIsPay"); }
        }
        private static RaldaVia.Client.UI.Command commandDropMtrOutAct
        {
            get { return RaldaVia.Client.UI.Command.Create("Удалить сторонний акт", "DropMtrOutAct"); }
        }
        private static RaldaVia.Client.UI.Command commandCreateSchetOutCorrect
        {
            get { return RaldaVia.Client.UI.Command.Create("Сформировать исправленный счет", "CreateSchetOutCorrect"); }
        }
        private static RaldaVia.Client.UI.Command commandCreateSchetOut
        {
            get { return RaldaVia.Client.UI.Command.Create("Сформировать счет", "CreateSchetOut"); }
        }
        private static RaldaVia.Client.UI.Command commandManualCashering
        {
            get { return RaldaVia.Client.UI.Command.Create("Ручное раскассирование", "ManualCashering"); }
        }
        private static RaldaVia.Client.UI.Command commandSendOuterResult
        {
            get { return RaldaVia.Client.UI.Command.Create("Отправить отказы в МО", "SendOuterResult"); }
        }
        private static RaldaVia.Client.UI.Command commandUnloadMtrLpuToGIS
        {
            get { return RaldaVia.Client.UI.Command.Create("Выгрузить в ГИС ОМС", "UnloadMtrLpuToGIS"); }
        }
        /// <summary>
        /// The load, sanction-copy and by-filter commands from here down are built with
        /// CreateProcess, while those above use Create; GetProcessKeys registers most of them with
        /// a null entity name because they are not tied to a selected object.
        /// </summary>
        private static RaldaVia.Client.UI.Command commandLoadMtrSchet
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("Загрузка счета МТР", "LoadMtrSchet"); }
        }
        private static RaldaVia.Client.UI.Command commandLoadMtrSchetOut
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("Загрузка исходящего счёта из ГИС", "LoadMtrSchetOut"); }
        }
        private static RaldaVia.Client.UI.Command commandLoadMtrAct
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("Загрузка акта МТР", "LoadMtrAct"); }
        }
        private static RaldaVia.Client.UI.Command commandLoadMtrLpuSchet
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("Загрузить счёт МТР от МО", "LoadMtrLpuSchet"); }
        }
        private static RaldaVia.Client.UI.Command commandMTRCopySchetSluchSank
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("Проставить санкции по исходящим счетам (в работе)", "MTRCopySchetSluchSank"); }
        }
        private static RaldaVia.Client.UI.Command commandSchetCorrectByFilterProcess
        {
            get { return RaldaVia.Client.UI.Command.CreateProcess("По фильтру", "SchetCorrectByFilterProcess"); }
        }
        #endregion

        /// <summary>
        /// Sets the switches first, because the registrations below depend on them; the four
        /// section entries for MTR accounts are always added, and the others only when their switch
        /// is on.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // A switch is on when its key maps to any non-null value, so an entry holding false
            // still turns it on; a missing key or a null value leaves it off.
            FeatureMtrSchetOutByHandByPaymentDate = features["MtrSchetOutByHandByPaymentDate"] != null;
            FeatureMtrSchetOutByHandOnOpenSchets = features["MtrSchetOutByHandOnOpenSchets"] != null;
            FeatureLoadMtrActSetHoldDate = features["LoadMtrActSetHoldDate"] != null;
            FeatureCanDropMtrOutAct = features["CanDropMtrOutAct"] != null;
            FeatureMtrRefundMeans = features["MtrRefundMeans"] != null;
            FeatureMTRCopySchetSluchSank = features["MTRCopySchetSluchSank"] != null;
            FeatureCreateMtrSchetSluchSank = features["CreateMtrSchetSluchSank"] != null;
            FeatureLoadMtrSchet = features["LoadMtrSchet"] != null;
            FeatureLoadMtrAct = features["LoadMtrAct"] != null;
            FeatureLoadMtrLpuSchet = features["LoadMtrLpuSchet"] != null;            
            FeatureMtrSchetOutHide = features["MtrSchetOutHide"] != null;
            FeatureRequestsToMO = features["RequestsToMO"] != null;
            FeatureLoadMtrSchetOut = features["FeatureLoadMtrSchetOut"] != null;

            // The sanction-copy process goes into the "Действия" collection, not onto the toolbar.
            if (FeatureMTRCopySchetSluchSank)
            {
                commands["Действия"].AddCommand(commandMTRCopySchetSluchSank);
            }

            // Each load command is shown on the operators' toolbar as an image only, with an icon
            // taken from the IES.Client resources; a command whose switch is off is not placed on
            // the toolbar at all.
            RaldaVia.Commands.Commands toolbar = commands.GetCollection("ТулбарДляОператоров");
            if (FeatureLoadMtrSchetOut)
            {
                toolbar.AddCommand(commandLoadMtrSchetOut, "IES.Client", "IES.Client.Resources.download.ico", RaldaVia.Client.UI.CommandDisplayMode.Image);
            }
            if (FeatureLoadMtrSchet)
            {
                toolbar.AddCommand(commandLoadMtrSchet, "IES.Client", "IES.Client.Resources.download.ico", RaldaVia.Client.UI.CommandDisplayMode.Image);
            }
            if (FeatureLoadMtrAct)
            {
                toolbar.AddCommand(commandLoadMtrAct, "IES.Client", "IES.Client.Resources.document_revert.ico", RaldaVia.Client.UI.CommandDisplayMode.Image);
            }
            if (FeatureLoadMtrLpuSchet)
            {
                toolbar.AddCommand(commandLoadMtrLpuSchet, "IES.Client", "IES.Client.Resources.ActualSizeHS.ico", RaldaVia.Client.UI.CommandDisplayMode.Image);
            }

            // The section where the account registries are opened; the entries built below are
            // added to it in this order: from MO, from TFOMS, outgoing, outgoing in work, and then
            // optionally requests to MO.
            RaldaVia.Commands.Commands collection = commands.GetCollection("Счета-реестры/Межтерриториальные счета");

            var schetMtrLpu = new RaldaVia.Client.UI.CommandReestrOpenForm()
            {
                DisplayName = "Входящие счета МТР от МО",
                RelationName = "IES.MTR_SCHET_LPU",
                CollectionName = this.Context,
                ApplyRequestTypeToReestrCollection = true,
                IconKey = "COLOR_TYPE"
            };
            // An Or filter, so a row passes when its hold flag equals false or equals the
            // argument-less constant; the two are different tests, and dropping either would hide
            // the rows that only it matches.
            var schetMtrLpuFilter = new QFilterExpression(LogicalOperation.Or);
            schetMtrLpuFilter.Add(new EqExpression(new Path(Entities.MTR_SCHET_LPU.siaIsHold), new ConstExpression(false)));
            schetMtrLpuFilter.Add(new EqExpression(new Path(Entities.MTR_SCHET_LPU.siaIsHold), new ConstExpression()));
            schetMtrLpu.Filter = schetMtrLpuFilter;

            var schetMtrIn = new RaldaVia.Client.UI.CommandReestrOpenForm()
            {
                DisplayName = "Входящие счета МТР от ТФОМС",
                RelationName = "IES.MTR_SCHET"
            };
            var schetMtrInFilter = new QFilterExpression(LogicalOperation.Or);
            // Either of the two account-kind codes admits a row into the incoming registry; any
            // other kind is left out.
            schetMtrInFilter.Add(new EqExpression(new Path(Entities.SCHET.sichSchetKind), new ConstExpression(538)));
            schetMtrInFilter.Add(new EqExpression(new Path(Entities.SCHET.sichSchetKind), new ConstExpression(555)));
            schetMtrIn.Filter = schetMtrInFilter;
            // These are set after the initializer, unlike the other entries, but they end up
            // holding the same kind of values as the initializer fields do there.
            schetMtrIn.CollectionName = this.Context;
            schetMtrIn.ApplyRequestTypeToReestrCollection = true;
            schetMtrIn.IconKey = "COLOR_TYPE";

            var commandMtrOut = new RaldaVia.Client.UI.CommandReestrOpenForm()
            {
                DisplayName = "Исходящие счета МТР",
                RelationName = "IES.MTR_SCHET_OUT",
                CollectionName = this.Context,
                ApplyRequestTypeToReestrCollection = true,
                IconKey = "COLOR_TYPE"
            };
            // Both outgoing registries share the RealType path, and only the first argument of
            // MetaObjectKey differs: 0 here and 1 for the in-work registry, so a given RealType
            // value matches at most one of the two.
            var mtrOutFilter = new QFilterExpression();
            mtrOutFilter.Add(new EqExpression(new Path(Entities.MTR_SCHET_OUT.sichRealType), new MetaObjectKey(0, "IES.MTR_SCHET_OUT", "RealType")));
            // When the hide switch is on, an extra condition narrows the list to accounts whose
            // SchetZaps include a record that itself has at least one SchetSluchs child.
            if (FeatureMtrSchetOutHide)
            {
                var hideFilter = new QFilterExpression();
                var hideZapPath = new CriterionChildExists();
                hideZapPath.Path = new Path(Entities.SCHET.sicSchetZaps);
                hideZapPath.EntityName = "IES.SCHET_ZAP";
                var hideSluchPath = new CriterionChildExists();
                hideSluchPath.Path = new Path(Entities.SCHET_ZAP.sicSchetSluchs);
                hideSluchPath.EntityName = "IES.SCHET_SLUCH";
                // Making the inner criterion the Condition of the outer one nests the tests: an
                // account passes only through a record that has a case, not through any record
                // paired with any case.
                hideZapPath.Condition = hideSluchPath;
                hideFilter.Add(hideZapPath);
                mtrOutFilter.Add(hideFilter);
            }
            commandMtrOut.Filter = mtrOutFilter;

            // Opened in the "Work" collection rather than this.Context, which is what makes
            // DefineCommands treat its rows under context "Work".
            var commandMtrOutInWork = new RaldaVia.Client.UI.CommandReestrOpenForm()
            {
                DisplayName = "Счета в работе",
                RelationName = "IES.MTR_SCHET_OUT",
                CollectionName = "Work",
                ApplyRequestTypeToReestrCollection = true,
                IconKey = "COLOR_TYPE"
            };
            var mtrOutInWorkFilter = new QFilterExpression();
            mtrOutInWorkFilter.Add(new EqExpression(new Path(Entities.MTR_SCHET_OUT.sichRealType), new MetaObjectKey(1, "IES.MTR_SCHET_OUT", "RealType")));
            // The same nested record-with-case test as in the hide branch above, applied here
            // every time and independent of FeatureMtrSchetOutHide.
            var zapPath = new CriterionChildExists();
            zapPath.Path = new Path(Entities.SCHET.sicSchetZaps);
            zapPath.EntityName = "IES.SCHET_ZAP";
            var sluchPath = new CriterionChildExists();
            sluchPath.Path = new Path(Entities.SCHET_ZAP.sicSchetSluchs);
            sluchPath.EntityName = "IES.SCHET_SLUCH";
            zapPath.Condition = sluchPath;
            mtrOutInWorkFilter.Add(zapPath);
            commandMtrOutInWork.Filter = mtrOutInWorkFilter;

            // Each entry is wrapped in a parameterised command whose name matches a string key in
            // GetProcessKeys ("OpenReestrFormMtrLpu" and the next three), with the form settings
            // built above passed as its parameter.
            collection.Add(ClientCommands.Prepare(RaldaVia.Client.UI.Command.CreateWithParameter(schetMtrLpu.DisplayName, "OpenReestrFormMtrLpu", schetMtrLpu)));
            collection.Add(ClientCommands.Prepare(RaldaVia.Client.UI.Command.CreateWithParameter(schetMtrIn.DisplayName, "OpenReestrFormMtrIn", schetMtrIn)));
            collection.Add(ClientCommands.Prepare(RaldaVia.Client.UI.Command.CreateWithParameter(commandMtrOut.DisplayName, "OpenReestrFormMtrOut", commandMtrOut)));
            collection.Add(ClientCommands.Prepare(RaldaVia.Client.UI.Command.CreateWithParameter(commandMtrOutInWork.DisplayName, "OpenReestrFormMtrInWork", commandMtrOutInWork)));

            if (FeatureRequestsToMO)
            {
                var requestsToMOEDS = new RaldaVia.Client.UI.CommandReestrOpenForm()
                {
                    DisplayName = "Запросы в МО",
                    RelationName = "IES.REQUESTS_TO_MO",
                    CollectionName = this.Context,
                    ApplyRequestTypeToReestrCollection = true,
                    IconKey = "COLOR_TYPE"
                };
                // Requests to MO use CreateOpenForm instead of a named parameterised command, and
                // their registry is keyed in GetProcessKeys as COMMAND_OPEN_FORM on
                // IES.REQUESTS_TO_MO.
                collection.Add(ClientCommands.Prepare(RaldaVia.Client.UI.Command.CreateOpenForm(requestsToMOEDS)));
            }
        }

        /// <summary>
        /// Extends the base list with pairs of a command name and an entity name; the entity name
        /// ties a command to objects of that entity, and null marks a command not bound to any
        /// object.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();

            // Open-form keys for each entity whose forms this module opens, including the requests
            // registry added in InitializeModule.
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OUTER_ACT"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_LPU"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_IN"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_SANK_EXP"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_CORRECT"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_OUT_ZAP"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_PROTOCOL"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PAYMENT_ORDER"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_DS"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SIGNED_MESSAGE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REQUESTS_TO_MO"));

            // Object-free commands: the toolbar loads, the four section entries by their literal
            // names, and the drop-act command.
            list.Add(new ProcessKey(commandLoadMtrSchetOut.GetIName(), null));
            list.Add(new ProcessKey(commandLoadMtrSchet.GetIName(), null));
            list.Add(new ProcessKey(commandLoadMtrAct.GetIName(), null));
            list.Add(new ProcessKey(commandDropMtrOutAct.GetIName(), null));
            list.Add(new ProcessKey("OpenReestrFormMtrIn", null));
            list.Add(new ProcessKey("OpenReestrFormMtrInWork", null));
            list.Add(new ProcessKey("OpenReestrFormMtrLpu", null));
            list.Add(new ProcessKey("OpenReestrFormMtrOut", null));
            list.Add(new ProcessKey(commandLoadMtrLpuSchet.GetIName(), null));
            list.Add(new ProcessKey(commandCreateSchetOut.GetIName(), "IES.MTR_SCHET_OUT"));
            list.Add(new ProcessKey(commandBackToWork.GetIName(), "IES.MTR_SCHET_OUT"));
            list.Add(new ProcessKey(commandCreateSchetOutCorrect.GetIName(), "IES.MTR_SCHET"));
            // Each correction-flag command is keyed on both MTR_SCHET_SLUCH and
            // SCHET_SLUCH_ACCOMPLISHED, matching the DefineCommands branch that offers them for
            // either type.
            list.Add(new ProcessKey(commandDropCorrectFlag.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandDropCorrectFlag.GetIName(), "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ProcessKey(commandSetDefaultCorrectFlag.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandSetDefaultCorrectFlag.GetIName(), "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ProcessKey(commandSetOverridedCorrectFlag.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandSetOverridedCorrectFlag.GetIName(), "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ProcessKey(commandSetPartiallyRetainedCorrectFlag.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandSetPartiallyRetainedCorrectFlag.GetIName(), "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ProcessKey(commandGoToSluchOMS.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandGoToSchetOMSbySluch.GetIName(), "IES.MTR_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandGoToZapOMS.GetIName(), "IES.MTR_SCHET_OUT_ZAP"));
            list.Add(new ProcessKey(commandGoToSchetOMSbyZap.GetIName(), "IES.MTR_SCHET_OUT_ZAP"));
            list.Add(new ProcessKey(commandGoToSluchMTR.GetIName(), "IES.OMS_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandGoToSchetMTRbySluch.GetIName(), "IES.OMS_SCHET_SLUCH"));
            list.Add(new ProcessKey(commandGoToZapMTR.GetIName(), "IES.OMS_SCHET_ZAP"));
            list.Add(new ProcessKey(commandGoToSchetMTRbyZap.GetIName(), "IES.OMS_SCHET_ZAP"));
            list.Add(new ProcessKey(commandSetIsPay.GetIName(), "IES.MTR_SCHET_OUT"));
            list.Add(new ProcessKey(commandSendOuterResult.GetIName(), "IES.MTR_SCHET_LPU"));
            list.Add(new ProcessKey(commandSendOuterResultToLPU.GetIName(), "IES.MTR_SCHET_OUT"));
            list.Add(new ProcessKey(commandManualCashering.GetIName(), "IES.MTR_SCHET_LPU"));
            list.Add(new ProcessKey(commandUnloadMtrLpuToGIS.GetIName(), "IES.MTR_SCHET_LPU"));
            // The "Close" key matches the command that DefineCommands creates inline for
            // REQUESTS_TO_MO objects; changing one name without the other would break the link.
            list.Add(new ProcessKey("Close", "IES.REQUESTS_TO_MO"));

            // The two correction processes: by selection is keyed on act items, and by filter is
            // keyed with no entity.
            list.Add(new ProcessKey(commandSchetCorrectBySelectionProcess.GetIName(), "IES.OUTER_ACT_ITEM"));
            list.Add(new ProcessKey(commandSchetCorrectByFilterProcess.GetIName(), null));
            list.Add(new ProcessKey(commandMTRCopySchetSluchSank.GetIName(), null));

            return list;
        }

        /// <summary>
        /// Subscribes to the server's "GenerateMessageBoxOnClient" command on top of whatever the
        /// base list holds; HandleClientUIRPCCommandStage below is where the box it carries is
        /// shown.
        /// </summary>
        public override List<ServerCommandDescription> GetClientUpdateMessagesToReceive()
        {
            List<ServerCommandDescription> list = base.GetClientUpdateMessagesToReceive();

            list.Add(new ServerCommandDescription("GenerateMessageBoxOnClient", null));
            return list;
        }

        /// <summary>
        /// Метод вызов на стадиях выполнения процесса
        /// </summary>
        /// <param name="stage">Стадия</param>
        public override void HandleClientUIRPCCommandStage(RemoteCommandExecutionStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // The base handling runs first for every stage and process.
            base.HandleClientUIRPCCommandStage(stage, process, processOutput);

            // Only the end of the server's question (the message box that 008's correction handler
            // sends) is acted on here, when the user answers OK; other processes pass through.
            if (stage == RemoteCommandExecutionStage.After)
            {
                // The box is shown only when the process object is a ClientMessageBoxInfo, using
                // its text, caption, buttons and icon; any answer other than OK ends the handling
                // with nothing rerun.
                if (process.Object is ClientMessageBoxInfo p && ClientMessageBoxInfo.Show(p.Text, p.Caption, p.Buttons, p.Icon) == GEst.Common.UI.DialogResult.OK)
                {
                    // The nested process travels as the "CreateSchetCorrectProcess" parameter; a
                    // new Process is built from it, FORCE is set to true on that one, and then it
                    // runs, so a parameter of any other type is ignored.
                    if (process.GetParameterValue("CreateSchetCorrectProcess") is RaldaVia.Common.Process innerProcess)
                    {
                        innerProcess = new RaldaVia.Common.Process(innerProcess);
                        innerProcess.SetParameterValue("FORCE", true);
                        innerProcess.Run();
                    }
                }
            }
        }

        /// <summary>
        /// Builds an object's command list from three inputs: its entity type, the context string
        /// ("Work", this.Context or "reestrselect") and the request type. When requestType is All,
        /// each branch adds commands without reading bo's fields; otherwise it reads the object's
        /// state to decide. The type branches form one else-if chain, so an object gets at most one
        /// of them, while the REQUESTS_TO_MO and OUTER_ACT blocks are separate tests after the
        /// chain.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Acts and incoming MTR accounts lose the standard open-form command.
            if (bo is Entities.OUTER_ACT || bo is Entities.MTR_SCHET_IN)
            {
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
            }
            // Nothing in this branch is offered in the "reestrselect" context, so the chain ends
            // there for an LPU account.
            if (bo is Entities.MTR_SCHET_LPU && context != "reestrselect")
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand(commandUnloadMtrLpuToGIS);
                }//IF_ELSE
                else
                {
                    var schetLpu = (Entities.MTR_SCHET_LPU)bo;
                    // For a single account, unloading to GIS is offered only when Status is 1 and
                    // ReestrCloseInfo is set.
                    if (schetLpu.Status.Value == 1 && schetLpu.ReestrCloseInfo != null)
                    {
                        collection.AddCommand(commandUnloadMtrLpuToGIS);
                    }
                }

                var settings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                // Sending refusals to MO needs both the company setting and the module's own
                // context.
                if (CompanySettingsProcess.GetBoolParamValue("IsCanSendOuterResultToMO") && context == this.Context)
                {
                    collection.AddCommand(commandSendOuterResult);
                }//IF

                // Manual cashiering needs the company setting and at least one of the two by-hand
                // switches; with both switches off it is never offered.
                if (CompanySettingsProcess.GetBoolParamValue("IsManualMTRCashering") &&
                    (FeatureMtrSchetOutByHandByPaymentDate || FeatureMtrSchetOutByHandOnOpenSchets))
                {
                    if (requestType == GEst.CommandsRequestType.All)
                    {
                        collection.AddCommand(commandManualCashering);
                    }
                    else
                    {
                        var schetLpu = (Entities.MTR_SCHET_LPU)bo;
                        // A single account qualifies only with ALRITOCheckStatus set to 8, plus
                        // one of two cases. Example: status 8 with only the payment-date switch on
                        // needs a closed registry and a payment date, so an open registry is
                        // refused. With only the open-accounts switch on, the same open registry
                        // qualifies.
                        if (!schetLpu.ALRITOCheckStatus.IsNull &&
                            schetLpu.ALRITOCheckStatus.Value == 8 &&
                            ((FeatureMtrSchetOutByHandByPaymentDate && schetLpu.ReestrCloseInfo != null && !schetLpu.PaymentDate.IsNull) ||
                            (FeatureMtrSchetOutByHandOnOpenSchets && schetLpu.ReestrCloseInfo == null)))
                        {
                            collection.AddCommand(commandManualCashering);
                        }//IF
                    }//IF_ELSE
                }//IF
            }//IF
            else if (bo is Entities.MTR_SCHET_OUT)
            {
                // Forming an outgoing account is offered in the module's context whatever the
                // request type.
                if (context == this.Context)
                {
                    collection.AddCommand(commandCreateSchetOut, "IES.Client", "IES.Client.Resources.archive.ico");
                }
                var mtrOut = (Entities.MTR_SCHET_OUT)bo;
                var settings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                // When requestType is All, the full sets are offered without checking the object:
                // the corrected account in "Work", and in the module's context back-to-work, the
                // drop-act command when that switch is on, the paid mark, and sending to MO when
                // the setting is on.
                if (requestType == GEst.CommandsRequestType.All)
                {
                    if (context == "Work")
                    {
                        collection.AddCommand(commandCreateSchetOutCorrect, "IES.Client", "IES.Client.Resources.archive.ico");
                    }
                    else if (context == this.Context)
                    {
                        collection.AddCommand(commandBackToWork);
                        if (FeatureCanDropMtrOutAct)
                        {
                            collection.AddCommand(commandDropMtrOutAct, "IES.Client", "IES.Client.Resources.delete_16x.ico");
                        }
                        collection.AddCommand(commandSetIsPay);

                        if (CompanySettingsProcess.GetBoolParamValue("IsCanSendOuterResultToMO"))
                        {
                            collection.AddCommand(commandSendOuterResultToLPU);
                        }//IF
                    }
                }//IF
                else if (context == "Work")
                {
                    collection.AddCommand(commandCreateSchetOutCorrect, "IES.Client", "IES.Client.Resources.archive.ico");
                }
                else if (context == this.Context)
                {
                    collection.AddCommand(commandSetIsPay);
                    // Dropping the outer act and sending its data to MO are offered only when the
                    // account has an OuterAct, since both act on it.
                    if (mtrOut.OuterAct != null)
                    {
                        if (FeatureCanDropMtrOutAct)
                        {
                            collection.AddCommand(commandDropMtrOutAct, "IES.Client", "IES.Client.Resources.delete_16x.ico");
                        }//IF
                        if (CompanySettingsProcess.GetBoolParamValue("IsCanSendOuterResultToMO"))
                        {
                            collection.AddCommand(commandSendOuterResultToLPU);
                        }//IF
                    }//IF
                    // Back-to-work is offered only for account kinds 1 and 3 whose registry is
                    // still open, meaning ReestrCloseInfo is null.
                    if ((mtrOut.SchetKind.Value == 1 ||
                        mtrOut.SchetKind.Value == 3) &&
                        mtrOut.ReestrCloseInfo == null)
                    {
                        collection.AddCommand(commandBackToWork);
                    }
                }//IF
            }//IF
            else if (bo is Entities.MTR_SCHET_SLUCH || (bo is Entities.SCHET_SLUCH_ACCOMPLISHED && context == "Work"))
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    if (context == "Work")
                    {
                        collection.AddCommand(commandDropCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetDefaultCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetOverridedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        collection.AddCommand(commandSetPartiallyRetainedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                    }
                    else if (context == this.Context)
                    {
                        collection.AddCommand(commandGoToSluchOMS);
                        collection.AddCommand(commandGoToSchetOMSbySluch);
                    }
                }//IF
                else
                {
                    var mtrSchetSluch = bo as Entities.MTR_SCHET_SLUCH;
                    var sluchAccomplished = bo as Entities.SCHET_SLUCH_ACCOMPLISHED;
                    // For a single case, its record and that record's account are checked step by
                    // step, and the commands appear only when the case belongs to an outgoing MTR
                    // account; a missing record gives no commands.
                    if ((mtrSchetSluch != null && mtrSchetSluch.SchetZap != null && mtrSchetSluch.SchetZap.Schet is Entities.MTR_SCHET_OUT) ||
                        (sluchAccomplished != null && sluchAccomplished.SchetZap != null && sluchAccomplished.SchetZap.Schet is Entities.MTR_SCHET_OUT))
                    {
                        if (context == "Work")
                        {
                            collection.AddCommand(commandDropCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetDefaultCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetOverridedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                            collection.AddCommand(commandSetPartiallyRetainedCorrectFlag, "IES.Client", "IES.Client.Resources.checkout.ico");
                        }
                        else if (context == this.Context)
                        {
                            collection.AddCommand(commandGoToSluchOMS);
                            collection.AddCommand(commandGoToSchetOMSbySluch);
                        }
                    }//IF
                }//IF_ELSE
            }//IF
            else if (bo is Entities.OMS_SCHET_SLUCH && context == this.Context)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand(commandGoToSluchMTR);
                    collection.AddCommand(commandGoToSchetMTRbySluch);
                }
                else
                {
                    var omsSchetSluch = (Entities.OMS_SCHET_SLUCH)bo;
                    if (omsSchetSluch.SchetZap != null && omsSchetSluch.SchetZap.Schet is Entities.MTR_SCHET_LPU)
                    {
                        collection.AddCommand(commandGoToSluchMTR);
                        collection.AddCommand(commandGoToSchetMTRbySluch);
                    }//IF
                }//IF_ELSE
            }//IF
            else if (bo is Entities.MTR_SCHET_OUT_ZAP && context == this.Context)
            {
                collection.AddCommand(commandGoToZapOMS);
                collection.AddCommand(commandGoToSchetOMSbyZap);
            }//IF
            else if (bo is Entities.OMS_SCHET_ZAP && context == this.Context)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand(commandGoToZapMTR);
                    collection.AddCommand(commandGoToSchetMTRbyZap);
                }
                else
                {
                    var omsSchetZap = (Entities.OMS_SCHET_ZAP)bo;
                    // An OMS record qualifies for the jump-to-MTR commands only when its own
                    // account is an LPU MTR account.
                    if (omsSchetZap.Schet != null && omsSchetZap.Schet is Entities.MTR_SCHET_LPU)
                    {
                        collection.AddCommand(commandGoToZapMTR);
                        collection.AddCommand(commandGoToSchetMTRbyZap);
                    }//IF
                }//IF_ELSE
            }//IF

            // Tested apart from the chain above: requests lose the standard open-form command, and
            // in the module's context they get a "Закрыть" command built inline whose name matches
            // the "Close" process key.
            if (bo is Entities.REQUESTS_TO_MO)
            {
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
                if (context == this.Context)
                {
                    collection.AddCommand(RaldaVia.Client.UI.Command.Create("Закрыть", "Close"), null, null);
                }
            }//IF

            // An object's command list has no submenus here: both correction commands go into the
            // act's list.
            if (bo is Entities.OUTER_ACT)
            {
                // The alias refers to the same collection, so both correction commands land
                // directly in the act's own list.
                CommandCollection createSchetInWork = collection;
                createSchetInWork.AddCommand(commandSchetCorrectBySelectionProcess);
                // The local keeps the instance whose display mode is set to menu text before it is
                // added; reading the property again would call CreateProcess once more.
                var process = commandSchetCorrectByFilterProcess;
                process.SetDisplayMode(RaldaVia.Client.UI.CommandTextMode.MenuText);
                createSchetInWork.AddCommand(process);
            }
        }
    }
}
