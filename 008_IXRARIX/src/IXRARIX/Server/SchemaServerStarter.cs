/*
 * Plugs the "IES" schema into the host's component startup. The constructor loads the GEst.Server
 * configuration section, requires a default connection string and registers it again under two
 * more names. BeforeStart registers entity types and binds serializer names to expression and data
 * types. Start loads the IES.Server section, replaces several library components with schema
 * subclasses, and then adds a long list of handlers and holders, some limited to particular
 * startup modes. AfterStart registers lexem parsers, may start a message queue named in app
 * settings, and sets up crypto algorithms; the two stop hooks do nothing.
 */
using System;
using CoreWCF.Configuration;
using RaldaVia.Common;
using RaldaVia.CoreWCF.Configuration;
using IXRARIX.Server.Holders;
using IXRARIX.Communication;
using IXRARIX.Server.Handlers;
using IXRARIX.Server.Holders.SchetWatcherInterceptors;
using RaldaVia.Server.Handlers;
using RaldaVia.Server.Holders;
using RaldaVia.SDProcessing;
using System.Configuration;
using GEst.Common.Holders;
using RaldaVia.WebApi.Holders;
using UsersHolder = GEst.Server.Holders.UsersHolder;
using GEst.Server;
using GEst;
using GEst.Expression;
using GEst.Parsing;
using IXRARIX.Server.Handlers.ImportDataHandlers;
using RaldaVia.Server;
using IXRARIX.Entities;
using Configuration = GEst.Server.Configuration;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Entities.ViewModels;
using IXRARIX.Server.Handlers.PlanCut;
using IXRARIX.Server.Handlers.SchetLoadXml;
using IXRARIX.Server.Holders.PlanFactCalculation;
using IXRARIX.Server.ProcessDiagram;
using GEst.Common;
using IXRARIX.Entities.Holders;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using IXRARIX.Expression;
using IXRARIX.Processes.PlanFact;

namespace IXRARIX.Server
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly. It derives from
    /// SchemaStarter, and every registration below goes through the inherited `starter` field that
    /// the constructor passes to the base class.
    /// </summary>
    class SchemaServerStarter : SchemaStarter
    {
        /// <summary>
        /// The schema name is used by Name and in the keys built with `new ComponentKey(Name, ...)`
        /// or `new ComponentKey(SchemaName, ...)`. The "IES.Server" section name and the
        /// "IES.Communication..." service names are separate literals, so changing this constant
        /// does not change them.
        /// </summary>
        public const string SchemaName = "IES";

        /// <summary>
        /// Runs before any of the lifecycle overrides. It throws when no default connection string
        /// is configured, which stops the schema starter from being built at all.
        /// </summary>
        public SchemaServerStarter(GEst.Common.Starter starter) : base(starter)
        {
            // The section object that is returned is discarded. The call is made only for the work
            // done when the section is loaded, and the lookup just below relies on
            // Configuration.ConnectionStrings already holding values from that section.
            ConfigurationManager.GetSection("GEst.Server"); //Обновление настроек подключения к БД до загрузки остальных секций
            
            // The default connection is the entry under the empty-string key. Each value is a
            // tuple of connection string and provider name, and the tuple is copied unchanged into
            // the two named entries below.
            if(!GEst.Server.Configuration.ConnectionStrings.TryGetValue(string.Empty, out (string cs, string provider) defaultsConnection))
            {
                // A plain Exception whose message reports that no default ConnectionString is set,
                // so construction fails here and not later on the first database access.
                throw new Exception("Не указан ConnectionString по умолчанию.");
            }
            // Both named entries get the same connection string and provider as the default one,
            // so anything that looks up these names reaches the same database. If the collection
            // rejects duplicate keys, as a Dictionary's Add does, a configured entry that already
            // uses either name will make this call throw.
            GEst.Server.Configuration.ConnectionStrings.Add("IsolatedSaveConnectionName", defaultsConnection);
            GEst.Server.Configuration.ConnectionStrings.Add("BulkWriterConnectionName", defaultsConnection);
        }

        /// <summary>
        /// Returns the same constant, so keys built with Name and keys built with SchemaName are
        /// equal.
        /// </summary>
        public override string Name => SchemaName;

        /// <summary>
        /// Registers types before Start runs. Entity types go first, then serializer names. Each
        /// string argument is the name the serializer stores for that type, and it stays the same
        /// if the class is renamed.
        /// </summary>
        public override void BeforeStart()
        {
            // The entity types are registered through the starter that was handed to the base
            // constructor.
            SchemaEntities.RegisterObjectTypes(starter);
            // Each of the four expression types (UnixTimeToTimestamp, TimestampToUnixTime,
            // MedicalExpertiseFolderCriteria, GetTfomsByOkato) is registered twice: once with the
            // binary serializer and once with the XML serializer under the "lexem" category, with
            // the same name both times. Only the last two also get a lexem parser in AfterStart.
            BinarySerializer.RegisterType<UnixTimeToTimestamp>("UnixTimeToTimestamp");
            XmlHRSerializer.RegisterType("lexem", "UnixTimeToTimestamp", typeof(UnixTimeToTimestamp));
            BinarySerializer.RegisterType<TimestampToUnixTime>("TimestampToUnixTime");
            XmlHRSerializer.RegisterType("lexem", "TimestampToUnixTime", typeof(TimestampToUnixTime));
            BinarySerializer.RegisterType<MedicalExpertiseFolderCriteria>("MedicalExpertiseFolderCriteria");
            XmlHRSerializer.RegisterType("lexem", "MedicalExpertiseFolderCriteria", typeof(MedicalExpertiseFolderCriteria));
            BinarySerializer.RegisterType<GetTfomsByOkato>("GetTfomsByOkato");
            XmlHRSerializer.RegisterType("lexem", "GetTfomsByOkato", typeof(GetTfomsByOkato));
            // From here on the types are registered only with the binary serializer, each under a
            // name equal to its class name.
            BinarySerializer.RegisterType<LinkAttributeKey>("LinkAttributeKey");
            BinarySerializer.RegisterType<TariffItem>("TariffItem");
            BinarySerializer.RegisterType<TariffList>("TariffList");
            BinarySerializer.RegisterType<SingleResult>("SingleResult");
            BinarySerializer.RegisterType<QueueResult>("QueueResult");
            BinarySerializer.RegisterType<PlanColumn>("PlanColumn");
            BinarySerializer.RegisterType<PlanSection>("PlanSection");
            BinarySerializer.RegisterType<PlanPosition>("PlanPosition");
            BinarySerializer.RegisterType<PlanFactList>("PlanFactList");
            BinarySerializer.RegisterType<UnloadSchetSettings>("UnloadSchetSettings");
            BinarySerializer.RegisterType<UnloadSchetType>("UnloadSchetType");
            BinarySerializer.RegisterType<RabbitWatcherHolderDict>("RabbitWatcherHolderDict");
            BinarySerializer.RegisterType<QueueResultList>("QueueResultList");
            BinarySerializer.RegisterType<StrafeInfoList>("StrafeInfoList");
        }

        /// <summary>
        /// The order is override first, then adjust startup modes of the overridden components,
        /// then add new components, then register web services. TryGetComponentInfo is only called
        /// after the override on the same key, so it reads the overriding registration.
        /// </summary>
        public override void Start()
        {
            // Same pattern as in the constructor, this time for the schema's own section: only its
            // loading matters. Configuration.StateDiagramEnabled, read further down, comes from
            // the configuration type the constructor also uses.
            ConfigurationManager.GetSection("IES.Server"); //Обновление настроек подключения к БД до загрузки остальных секций

            // OverrideComponent keeps the library's key and swaps in a schema subclass. Taking the
            // key from the library type's Key field keeps it in step with the key the library
            // registers. UsersHolder here is the using alias for GEst.Server.Holders.UsersHolder.
            starter.OverrideComponent(UsersHolder.Key, typeof(IXRARIX.Server.Holders.UsersHolder));
            starter.OverrideComponent(RaldaVia.Server.Holders.ObjectCopyTemplatesHolder.Key, typeof(IXRARIX.Server.Holders.ObjectCopyTemplatesHolder));
            starter.OverrideComponent(RaldaVia.WebApi.Holders.WebApiHolder.Key, typeof(IXRARIX.Server.Holders.WebApiHolder));
            starter.OverrideComponent(GEst.Server.BaseObjectProcessHandler.Key, typeof(IXRARIX.Server.Handlers.BaseObjectProcessHandler));
            // These keys are written out as literals in the "RaldaVia" namespace instead of taken
            // from a Key field. The strings must match the key the library component uses, or the
            // override will not land on it.
            starter.OverrideComponent(new ComponentKey("RaldaVia", "GetServerVersionHandler"), typeof(GetIESServerVersionHandler));
            // Same literal-key form as the line above; the "RaldaVia" namespace and handler name
            // must match the library component's key exactly.
            starter.OverrideComponent(new ComponentKey("RaldaVia", "DictionaryUpdateProcessHandler"), typeof(DictionaryUpdateProcessHandler));
            starter.OverrideComponent(RaldaVia.Server.Handlers.ServerConfigurationHandler.Key, typeof(IXRARIX.Server.Handlers.ServerConfigurationHandler));
            starter.OverrideComponent(RaldaVia.Server.Holders.TempFileHolder.Key, typeof(IXRARIX.Server.Holders.TempFileHolder));
            starter.OverrideComponent(RaldaVia.Server.Holders.DataAccessEntryHolder.Key, typeof(IXRARIX.Server.Holders.DataAccessEntryHolder));

            // The local is filled twice, first for DataAccessEntryHolder and then for
            // ParametersHolder. The bool result of TryGetComponentInfo is not checked in either
            // case.
            ComponentInfo componentInfo;
            starter.TryGetComponentInfo(RaldaVia.Server.Holders.DataAccessEntryHolder.Key, out componentInfo);
            // ActualStartup is a flags value (elsewhere it is combined with | and masked with &
            // ~). Setting All makes the overridden DataAccessEntryHolder start in every startup
            // mode, whatever mode its registration carried before.
            componentInfo.ActualStartup = GEst.StartupType.All;

            // Repeats the override-then-widen sequence for the parameters holder. The key is fully
            // qualified, but the replacement type is named without a namespace, so which
            // ParametersHolder class it is depends on the imported namespaces.
            starter.OverrideComponent(GEst.Common.Holders.ParametersHolder.Key, typeof(ParametersHolder));
            starter.TryGetComponentInfo(GEst.Common.Holders.ParametersHolder.Key, out componentInfo);
            componentInfo.ActualStartup = GEst.StartupType.All;
            // The last two overrides keep whatever startup mode the existing registrations have;
            // only the two components above get the explicit change.
            starter.OverrideComponent(RaldaVia.Server.Holders.ReportMenuHolder.Key, typeof(IXRARIX.Server.Holders.ReportMenuHolder));
            starter.OverrideComponent(RaldaVia.Server.Holders.ConnectionManagerHolder.Key, typeof(IXRARIX.Server.Holders.ConnectionManagerHolder));

            // AddComponent registers components under new keys. Calls without a third argument
            // leave the startup mode to the starter's default. Calls that pass one restrict or
            // widen where the component runs.
            starter.AddComponent(SaveNotifyHandler.Key, typeof(SaveNotifyHandler));
            starter.AddComponent(MedicalRequestItemSaveNotifyHandler.Key, typeof(MedicalRequestItemSaveNotifyHandler));
            starter.AddComponent(MedicalRequestItemReexpertiseHandler.Key, typeof(MedicalRequestItemReexpertiseHandler));
            starter.AddComponent(DeleteNotifyHandler.Key, typeof(DeleteNotifyHandler));
            starter.AddComponent(MtrSchetOutDeleteNotify.Key, typeof(MtrSchetOutDeleteNotify));
            starter.AddComponent(MedicalRequestExpertDeleteNotifyHandler.Key, typeof(MedicalRequestExpertDeleteNotifyHandler));
            starter.AddComponent(RegressionActionDeleteNotifyHandler.Key, typeof(RegressionActionDeleteNotifyHandler));
            starter.AddComponent(SupportProcessHandler.Key, typeof(SupportProcessHandler));
            starter.AddComponent(OpenOrCloseMedicalActProcessHandler.Key, typeof(OpenOrCloseMedicalActProcessHandler));
            starter.AddComponent(SchetUnloadToDataBusProcessHandler.Key, typeof(SchetUnloadToDataBusProcessHandler));
            starter.AddComponent(SchetUnloadProcess.Key, typeof(SchetUnloadProcess));
            starter.AddComponent(UnloadFilesProcessHandler.Key, typeof(UnloadFilesProcessHandler));
            starter.AddComponent(UnloadPolicyPackProcessHandler.Key, typeof(UnloadPolicyPackProcessHandler));
            starter.AddComponent(AcceptByHandProcessHandler.Key, typeof(AcceptByHandProcessHandler));
            starter.AddComponent(CreateMedicalActProcessHandler.Key, typeof(CreateMedicalActProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetProcessHandler.Key, typeof(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetByGroupProcessHandler.Key, typeof(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetByGroupProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.Expertise.ExpertiseSluchProcessHandler.Key, typeof(IXRARIX.Server.Handlers.Expertise.ExpertiseSluchProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetAsFlkProcessHandler.Key, typeof(IXRARIX.Server.Handlers.Expertise.ExpertiseSchetAsFlkProcessHandler));
            starter.AddComponent(XmlImportProcessHandler.Key, typeof(XmlImportProcessHandler));
            starter.AddComponent(CreateMtrSchetOutProcessHandler.Key, typeof(CreateMtrSchetOutProcessHandler));
            starter.AddComponent(LoadHistoryProcessHandler.Key, typeof(LoadHistoryProcessHandler));
            // The key comes from whatever SchetRecalcProcessHandler resolves to through the
            // imports, and the registered type is written explicitly as the one in the Handlers
            // namespace. The same split appears for ReloadSchetProcessHandler and
            // CreatePaymentOrderXmlProcessHandler.
            starter.AddComponent(SchetRecalcProcessHandler.Key, typeof(Handlers.SchetRecalcProcessHandler));
            starter.AddComponent(Handlers.BulkLoad.ProcedureBulkLoadHandler.Key, typeof(Handlers.BulkLoad.ProcedureBulkLoadHandler));
            starter.AddComponent(MtrSchetLpuDistributionProcessHandler.Key, typeof(MtrSchetLpuDistributionProcessHandler));
            starter.AddComponent(SaveMtrSchetOutProcessHandler.Key, typeof(SaveMtrSchetOutProcessHandler));
            starter.AddComponent(ReloadSchetProcessHandler.Key, typeof(Handlers.ReloadSchetProcessHandler));
            // From here on many keys are built from the schema name and a string literal instead
            // of a Key field. Callers find the component only by that exact string, so a rename
            // must change the literal and every lookup that uses it.
            starter.AddComponent(new ComponentKey(Name, "JobSchedulerProcessHandler"), typeof(IXRARIX.Server.Handlers.JobSchedulerProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "BaseLoadFileHandler"), typeof(BaseLoadFileHandler));
            starter.AddComponent(CallCenterProcessHandler.Key, typeof(CallCenterProcessHandler));
            starter.AddComponent(CallCenterLoadAudioProcessHandler.Key, typeof(CallCenterLoadAudioProcessHandler));
            starter.AddComponent(CreateSchetActXmlProcessHandler.Key, typeof(CreateSchetActXmlProcessHandler));
            starter.AddComponent(CreatePaymentOrderXmlProcessHandler.Key, typeof(Handlers.CreatePaymentOrderXmlProcessHandler));
            // The literal does not have to match the type's namespace. Only the (Name, string)
            // pair forms the key, which is why handlers from several Handlers sub-namespaces share
            // the same schema key space.
            starter.AddComponent(new ComponentKey(Name, "CreateSchetCorrectProcessHandler"), typeof(CreateSchetCorrectProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "UnloadSchetToGISProcessHandler"), typeof(IXRARIX.Server.Handlers.UnloadSchetToGISProcessHandler));
            starter.AddComponent(GetMedicalActXmlProcessHandler.Key, typeof(GetMedicalActXmlProcessHandler));
            starter.AddComponent(CashieringProcessHandler.Key, typeof(CashieringProcessHandler));
            starter.AddComponent(GetPolicyHistoryHandler.Key, typeof(GetPolicyHistoryHandler));
            starter.AddComponent(SMEV3ProcessHandler.Key, typeof(Handlers.SMEV3ProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DeleteEmptySluchAccomplishedOutProcessHandler"), typeof(DeleteEmptySluchAccomplishedOutProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "BulkLoadFilesToDbProcessHandler"), typeof(BulkLoadFilesToDbProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SchetReestrProcessHandler"), typeof(SchetReestrProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "ProcessAttachmentProcessHandler"), typeof(ProcessAttachmentProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DBFLoadProcessHandler"), typeof(DBFLoadProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ExportXmlProcessHandler"), typeof(ExportXmlProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ImportTFOMSXmlFilesProcessHandler"), typeof(ImportTFOMSXmlFilesProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "ImportOuterInfoProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportOuterInfoProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "FileAccessProcessHandler"), typeof(Handlers.FileAccessProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "RepListProcessHandler"), typeof(RepListProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "PolicyPackProcessHandler"), typeof(PolicyPackProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ServiceLinkQueryProcessHandler"), typeof(ServiceLinkQueryProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "PolicyTaskProcessHandler"), typeof(PolicyTaskProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "ReportNotifyHandler"), typeof(ReportNotifyHandler));
            starter.AddComponent(new ComponentKey(Name, "ExpertisePolicyProcessHandler"), typeof(ExpertisePolicyProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "CreateStopListProcessHandler"), typeof(CreateStopListProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "AttachmentValidateProcessHandler"), typeof(AttachmentValidateProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SimpleXmlImportProcessHandler"), typeof(IXRARIX.Server.Handlers.SimpleXmlImportProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ExpertiseOneSluchProcessHandler"), typeof(ExpertiseOneSluchProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ScheduledProcessHandler"), typeof(IXRARIX.Server.Handlers.ScheduledProcessHandler));
            // The three report-unload handlers come from the Handlers.ReportUnload namespace but
            // are registered directly under the schema name, with no sub-namespace in the key.
            starter.AddComponent(new ComponentKey(Name, "ReportUnloadSimpleProcessHandler"), typeof(Handlers.ReportUnload.ReportUnloadSimpleProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ReportUnloadGenericProcessHandler"), typeof(Handlers.ReportUnload.ReportUnloadGenericProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ReportUnloadExportProcessHandler"), typeof(Handlers.ReportUnload.ReportUnloadExportProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SchetLoadBulkXmlHandler"), typeof(Handlers.SchetLoadXml.SchetLoadBulkXmlHandler));
            starter.AddComponent(new ComponentKey(Name, "SchetLoadDirectXmlHandler"), typeof(Handlers.SchetLoadXml.SchetLoadDirectXmlHandler));
            starter.AddComponent(new ComponentKey(Name, "SmoExpertiseActLoadXmlHandler"), typeof(Handlers.SchetLoadXml.SmoExpertiseActLoadXmlHandler));
            // An initializer from Handlers.Web, registered under the schema key next to the XML
            // load handlers rather than with the other Web initializers further down.
            starter.AddComponent(new ComponentKey(Name, "SmoExpertiseActInitializer"), typeof(Handlers.Web.SmoExpertiseActInitializer));
            starter.AddComponent(new ComponentKey(Name, "FrzlCreateProcessHandler"), typeof(FrzlCreateProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "FrzlResponseProcessHandler"), typeof(FrzlResponseProcessHandler));
            // The key literal keeps the class name's spelling exactly, so lookups must use
            // "FrzlAutorizationHander" as written.
            starter.AddComponent(new ComponentKey(Name, "FrzlAutorizationHander"), typeof(FrzlAutorizationHander));
            starter.AddComponent(new ComponentKey(Name, "MedicalRequestsProcessHandler"), typeof(MedicalRequestsProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SetDenyReasonProcessHandler"), typeof(IXRARIX.Server.Handlers.SetDenyReasonProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "MedicalExpertiseProcessHandler"), typeof(IXRARIX.Server.Handlers.MedicalExpertiseProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "AttachmentInfoProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.AttachmentInfoProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "AttachmentXmlProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.AttachmentXmlProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DispDirectProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.DispDirectProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DnListProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.DnListProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ImportHistoryDictionaryProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.ImportHistoryDictionaryProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DownloadFederalReferenceProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.DownloadFederalReferenceProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ExpertiseResultFileProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.ExpertiseResultFileProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ExpertiseResultTatProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.ExpertiseResultTatProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "FomsPaymentProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.FomsPaymentProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "GisProtocolDownloadProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.GisProtocolDownloadProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "InfoAdmissionTfomsProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.InfoAdmissionTfomsProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "InsuredRightProtectProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.InsuredRightProtectProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "MtrZapProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.MtrZapProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "OuterActProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.OuterActProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "PaymentOrderPackProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.PaymentOrderPackProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "PolicyPackImportProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.PolicyPackImportProcessHandler));
            //[not built] starter.AddComponent(new ComponentKey(Name, "ProtocolProcessingPolicyProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.ProtocolProcessingPolicyProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "RequestCertificateCostProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.RequestCertificateCostProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "RfSchetProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.RfSchetProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "RodImportProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.RodImportProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SignatureReturnedActProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.SignatureReturnedActProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SmevInfoServicesCostProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.SmevInfoServicesCostProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SmevTransferStatementTfomsProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.SmevTransferStatementTfomsProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SmoExpertiseActProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.SmoExpertiseActProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "SmoExpertiseBankProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.SmoExpertiseBankProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "TreasuryPaymentsProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.TreasuryPaymentsProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ViolationsFromIszlProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.ViolationsFromIszlProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "VmpDirectListProcessHandler"), typeof(IXRARIX.Server.Handlers.ImportDataHandlers.VmpDirectListProcessHandler));
            // Here the key comes from the type's Key field while the type is written with its full
            // namespace, unlike the literal-key handlers just above.
            starter.AddComponent(DirectSchetImportProcessHandler.Key, typeof(IXRARIX.Server.Handlers.ImportDataHandlers.DirectSchetImportProcessHandler));
            starter.AddComponent(DiagrammProcessNotifyHandler.Key, typeof(Handlers.DiagrammProcessNotifyHandler));
            starter.AddComponent(new ComponentKey(Name, "F042toF004CompabilityHandler"), typeof(Handlers.F042toF004CompabilityHandler));
            starter.AddComponent(new ComponentKey(Name, "FrzlTemporaryProcessHandler"), typeof(FrzlTemporaryProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "ExpertiseErrorsHolder"), typeof(ExpertiseErrorsHolder));
            // The plan-cut and plan-fact components are passed StartupType.Server, so their
            // registrations carry only the Server mode flag.
            starter.AddComponent(PlanSectionHolder.Key, typeof(PlanSectionHolder), GEst.StartupType.Server);
            starter.AddComponent(PlanCutHandler.Key, typeof(PlanCutHandler), GEst.StartupType.Server);
            starter.AddComponent(ExcludeFromCutHandler.Key, typeof(ExcludeFromCutHandler), GEst.StartupType.Server);
            starter.AddComponent(PlanCutPreviewHandler.Key, typeof(PlanCutPreviewHandler), GEst.StartupType.Server);
            starter.AddComponent(PlanFactCalculationHolder.Key, typeof(PlanFactCalculationHolder), GEst.StartupType.Server);
            // The key is declared on the type in IXRARIX.Entities, but the registered
            // implementation is the server-side FactCalcSettingHolder in
            // Holders.PlanFactCalculation. Code that resolves the entity-level key gets the server
            // class in this process.
            starter.AddComponent(IXRARIX.Entities.FactCalcSettingHolder.Key, typeof(IXRARIX.Server.Holders.PlanFactCalculation.FactCalcSettingHolder), GEst.StartupType.Server);
            starter.AddComponent(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactPeriodsProcessHandler.Key, typeof(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactPeriodsProcessHandler), GEst.StartupType.Server);
            starter.AddComponent(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactValuesProcessHandler.Key, typeof(IXRARIX.Server.Handlers.FactCalculation.RecalculateFactValuesProcessHandler), GEst.StartupType.Server);
            starter.AddComponent(IXRARIX.Server.Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler.Key, typeof(IXRARIX.Server.Handlers.FactCalculation.UpdatePlanClassificationStructureProcessHandler), GEst.StartupType.Server);
            // The holder is registered for all modes, while the two postponed-delete handlers
            // below are limited to Server.
            starter.AddComponent(PostponedDeleteEntityHolder.Key, typeof(PostponedDeleteEntityHolder), GEst.StartupType.All);
            starter.AddComponent(PostponedDeleteHandler.Key, typeof(PostponedDeleteHandler), GEst.StartupType.Server);
            starter.AddComponent(PostponedSetDeleteHandler.Key, typeof(PostponedSetDeleteHandler), GEst.StartupType.Server);
            // Uses SchemaName where neighbouring lines use Name; both give "IES", so the key is
            // the same either way.
            starter.AddComponent(new ComponentKey(SchemaName, "PostponedDeleteEntityByOrderHandler"), typeof(PostponedDeleteEntityByOrderHandler), GEst.StartupType.All);
            starter.AddComponent(new ComponentKey(Name, "HolidayHolder"), typeof(HolidayHolder));
            starter.AddComponent(new ComponentKey(Name, "MesPriceHolder"), typeof(MesPriceHolder));
            // Combines two flags, so the RabbitMQ holder is registered for both Server and Service
            // modes. The same pair is used for the robot-folder, email-load, policy-pack-send and
            // Rabbit-watcher holders.
            starter.AddComponent(new ComponentKey(Name, "RabbitMQHolder"), typeof(RabbitMQHolder), GEst.StartupType.Server | GEst.StartupType.Service);
            starter.AddComponent(CompanySettingsHolder.Key, typeof(IXRARIX.Entities.CompanySettingsHolder));
            starter.AddComponent(new ComponentKey(Name, "ResetProcessObjectHolder"), typeof(Holders.SchetWatcherInterceptors.ResetProcessObjectHolder));
            starter.AddComponent(new ComponentKey(Name, "RedirectImportDataHolder"), typeof(Holders.SchetWatcherInterceptors.RedirectImportDataHolder));
            starter.AddComponent(new ComponentKey(Name, "RobotFolderHolder"), typeof(RobotFolderHolder), GEst.StartupType.Server | GEst.StartupType.Service);
            starter.AddComponent(new ComponentKey(Name, "EmailLoadHolder"), typeof(EmailLoadHolder), GEst.StartupType.Server | GEst.StartupType.Service);
            // Registered with StartupType.None, so this component's startup value has no mode flag
            // set, unlike every other registration in this method.
            starter.AddComponent(ErrorMailForwardHandler.Key, typeof(ErrorMailForwardHandler), GEst.StartupType.None);
            starter.AddComponent(new ComponentKey(Name, "PolicyPackSendHolder"), typeof(PolicyPackSendHolder), GEst.StartupType.Server | GEst.StartupType.Service);
            starter.AddComponent(new ComponentKey(Name, "FrzlMessagePackHolder"), typeof(FrzlMessagePackHolder));
            starter.AddComponent(new ComponentKey(Name, "SchetZapIdentificationHolder"), typeof(SchetZapIdentificationHolder));
            // Added here without a startup argument; AfterStart later calls StartQueue on
            // GosznakMessageHolder.CurrentHolder when a queue name is configured.
            starter.AddComponent(new ComponentKey(Name, "GosznakMessageHolder"), typeof(GosznakMessageHolder));
            starter.AddComponent(SPReplaceHolder.Key, typeof(SPReplaceHolder));
            starter.AddComponent(ExecCustomGenerateNumberHandler.Key, typeof(ExecCustomGenerateNumberHandler));
            starter.AddComponent(new ComponentKey(Name, "ReportNameHolder"), typeof(ReportNameHolder));
            starter.AddComponent(new ComponentKey(Name, "SchetQueueHolder"), typeof(SchetQueueHolder));
            starter.AddComponent(new ComponentKey(Name, "RabbitWatcherHolder"), typeof(RabbitWatcherHolder), GEst.StartupType.Server | GEst.StartupType.Service);
            starter.AddComponent(new ComponentKey(Name, "TariffAgreementHolder"), typeof(TariffAgreementHolder));
            starter.AddComponent(TariffValueGroupsHolder.Key, typeof(TariffValueGroupsHolder));
            starter.AddComponent(new ComponentKey(Name, "FlkSettingsHolder"), typeof(FlkSettingsHolder));
            starter.AddComponent(new ComponentKey(Name, "TempFileRepairingHandler"), typeof(TempFileRepairingHandler));
            starter.AddComponent(new ComponentKey(Name, "F014DenyReasonHolder"), typeof(F014DenyReasonHolder));
            starter.AddComponent(new ComponentKey(Name, "SchetOplataHolder"), typeof(SchetOplataHolder));
            starter.AddComponent(ImportRecordHolder.Key, typeof(IXRARIX.Entities.Holders.ImportRecordHolder));
            starter.AddComponent(ExportExportRecordHandler.Key, typeof(ExportExportRecordHandler));
            starter.AddComponent(new ComponentKey(Name, "DIAG_SchetImportProcessHandler"), typeof(DIAG_SchetImportProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DIAG_FOMS_HL7_ProcessHandler"), typeof(DIAG_FOMS_HL7_ProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "DIAG_FrzlProcessHandler"), typeof(DIAG_FrzlProcessHandler));
            starter.AddComponent(ReportOnActionProcessHandler.Key, typeof(ReportOnActionProcessHandler));
            starter.AddComponent(new ComponentKey(Name, "MtrSchetOutCopyHolder"), typeof(Holders.MtrSchetOutCopyHolder));
            // Only this SMEV3 holder gets an explicit Server restriction; the SMEV3 process
            // handler registered earlier uses the default.
            starter.AddComponent(new ComponentKey(Name, "SMEV3ServiceHolder"), typeof(SMEV3ServiceHolder), GEst.StartupType.Server);
            starter.AddComponent(MedicalExpertiseFolderHolder.Key, typeof(MedicalExpertiseFolderHolder));
            starter.AddComponent(IXRARIX.Server.Handlers.WebExpertise.MedicalExpertiseInitializer.Key, typeof(IXRARIX.Server.Handlers.WebExpertise.MedicalExpertiseInitializer));
            starter.AddComponent(IXRARIX.Server.Handlers.WebExpertise.MedicalExpertiseItemInitializer.Key, typeof(IXRARIX.Server.Handlers.WebExpertise.MedicalExpertiseItemInitializer));
            starter.AddComponent(IXRARIX.Server.Handlers.Web.MedicalExpertiseErrorInitializer.Key, typeof(IXRARIX.Server.Handlers.Web.MedicalExpertiseErrorInitializer));
            starter.AddComponent(new ComponentKey(Name, "SchetInitializer"), typeof(IXRARIX.Server.Handlers.Web.SchetInitializer));
            starter.AddComponent(IXRARIX.Server.Handlers.Web.MedicalErrorNotifyHandler.Key, typeof(IXRARIX.Server.Handlers.Web.MedicalErrorNotifyHandler));
            // Another key built from SchemaName instead of Name; the value is the same.
            starter.AddComponent(new ComponentKey(SchemaName, "F006Holder"), typeof(F006Holder));

            #region StateDiagram обрабатывающие StateDiagram файлы
            // Configuration is the using alias for GEst.Server.Configuration. When the flag is
            // false the StateDiagramHolder key is never registered, so any lookup of it finds
            // nothing rather than a disabled component.
            if (Configuration.StateDiagramEnabled)
            {
                starter.AddComponent(StateDiagramHolder.Key, typeof(StateDiagramHolder));
            }
            #endregion

            #region Компонент обработки диаграммы
            // All with the Service flag cleared: the component is registered for every mode except
            // Service. For example, if All were Server|Service|Monitoring, the result would be
            // Server|Monitoring.
            starter.AddComponent(ComponentsDiagram.Key, typeof(ComponentsDiagram), GEst.StartupType.All & ~GEst.StartupType.Service);
            #endregion

            // Services are added on the shared WebServiceHolder.CurrentHolder, not through the
            // starter. The first argument is a name beginning with "IES.Communication" even though
            // the implementing types live in IXRARIX.Communication; the second is a display
            // description.
            WebServiceHolder.CurrentHolder.AddService("IES.Communication.MsgService", "MsgService", typeof(IXRARIX.Communication.MsgService));
            WebServiceHolder.CurrentHolder.AddService("IES.Communication.DiagramStatusService", "Сервис получения статуса счета в диаграмме", typeof(IXRARIX.Communication.DiagramStatusService));
            // Component registration continues after the web services; these keys are independent
            // of the services above.
            starter.AddComponent(new ComponentKey(Name, "MedicalExpertiseFromSmoActsProcessHandler"), typeof(MedicalExpertiseFromSmoActsProcessHandler));
            starter.AddComponent(CreateMedicalExpertiseByFilterProcessHandler.Key, typeof(CreateMedicalExpertiseByFilterProcessHandler));
            starter.AddComponent(UnZipFilesProcessHandler.Key, typeof(UnZipFilesProcessHandler));
            starter.AddComponent(ImportPackageUnzipProcessHandler.Key, typeof(ImportPackageUnzipProcessHandler));
            starter.AddComponent(Holders.Logging.ExpertiseLogHolder.Key, typeof(Holders.Logging.ExpertiseLogHolder), GEst.StartupType.Server);
            starter.AddComponent(FactCalcOnDiagramSchetProcessHandler.Key, typeof(FactCalcOnDiagramSchetProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.MedicalExpertiseSchetApiSaveHandler.Key, typeof(IXRARIX.Server.Handlers.MedicalExpertiseSchetApiSaveHandler));
            starter.AddComponent(GenerateAnswerFromActProcessHandler.Key, typeof(GenerateAnswerFromActProcessHandler));
            starter.AddComponent(ExportRecordServiceHolder.Key, typeof(ExportRecordServiceHolder));
            starter.AddComponent(TfomsF001DictionaryHolder.Key, typeof(TfomsF001DictionaryHolder));
            starter.AddComponent(SetMultipleMedicalDescriptionHandler.Key, typeof(SetMultipleMedicalDescriptionHandler));
            starter.AddComponent(ExecuteRawSqlCommandProcessHandler.Key, typeof(ExecuteRawSqlCommandProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.IszlCommunicationHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.IszlCommunicationHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadProvideMedicalAssistanceProcessHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadProvideMedicalAssistanceProcessHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.MassReportUnloadHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.MassReportUnloadHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.MassSchetActUnloadHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.MassSchetActUnloadHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadActsReportPeriodHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadActsReportPeriodHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadSmoActsRBHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.UnloadSmoActsRBHandler));
            starter.AddComponent(SearchCriteriaHolder.Key, typeof(SearchCriteriaHolder));
            starter.AddComponent(TransferDataObjectHandler.Key, typeof(TransferDataObjectHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.SetMultipleQualityAnswersHandler.Key, typeof(IXRARIX.Server.Handlers.SetMultipleQualityAnswersHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.SetSmoErrorProcessHandler.Key, typeof(IXRARIX.Server.Handlers.SetSmoErrorProcessHandler));
            starter.AddComponent(SetMultipleMdeEkmpFactHandler.Key, typeof(SetMultipleMdeEkmpFactHandler));
            starter.AddComponent(IXRARIX.Server.Handlers.UnsetMultipleMdeEkmpFactHandler.Key, typeof(IXRARIX.Server.Handlers.UnsetMultipleMdeEkmpFactHandler));
            // The key is taken from the notify-handler type in IXRARIX.Entities.Handlers, while
            // the implementation is the server-side ValidateDiagramProcessesServerHandler. Lookups
            // by the shared key get the server class in this process.
            starter.AddComponent(IXRARIX.Entities.Handlers.ValidateDiagramProcessesNotifyHandler.Key, typeof(IXRARIX.Server.Handlers.ValidateDiagramProcessesServerHandler));
            // Restricted to the Monitoring mode only, the last registration in Start.
            starter.AddComponent(DiagramMonitoringHolder.Key, typeof(DiagramMonitoringHolder), GEst.StartupType.Monitoring);
		}

        /// <summary>
        /// Runs after Start. The lexem parsers are registered only for the two expression types
        /// whose serializer names were also bound in BeforeStart; the Unix-time pair gets no parser
        /// here.
        /// </summary>
        public override void AfterStart()
        {
            //Регистрация лексем 
            CompilableLexemParser lexemParser = new CompilableLexemParser();
            // A single parser instance is shared by both registrations.
            GEst.Parsing.Parser.RegisterLexemParser(typeof(MedicalExpertiseFolderCriteria), lexemParser);
            GEst.Parsing.Parser.RegisterLexemParser(typeof(GetTfomsByOkato), lexemParser);

#pragma warning disable CS0618 // Type or member is obsolete

            // The assignment inside the condition reads the app setting once. A missing or empty
            // "GosznakMessageIn" value means no queue is started and nothing else happens.
            string inputQueue;
            if (!string.IsNullOrEmpty(inputQueue = ConfigurationManager.AppSettings["GosznakMessageIn"]))
            {
                GosznakMessageHolder.CurrentHolder.StartQueue(inputQueue);
            }

#pragma warning restore CS0618 // Type or member is obsolete

            // Crypto setup is the last step of AfterStart, after the parsers and the optional
            // queue. It adds the algorithms first and then the OIDs.
            RaldaVia.Crypto.Initializer.AddKnownAlgorithms();
            RaldaVia.Crypto.Initializer.AddKnownOIDs();
        }

        /// <summary>
        /// Left empty: the schema adds no steps of its own before shutdown.
        /// </summary>
        public override void BeforeStop()
        {
        }

        /// <summary>
        /// Also empty. Nothing started in AfterStart, such as the optional queue, is stopped from
        /// this class.
        /// </summary>
        public override void Stop()
        {
        }
    }
}
