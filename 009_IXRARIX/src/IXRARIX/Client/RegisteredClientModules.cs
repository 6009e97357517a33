// Client modules that SchemaClientStarter registers and no file held. A module whose name names
// entities of the schema gives a menu of their forms; the others are the roles other modules ask
// about (IsLoaded) or that a user's configuration loads, with no commands of their own.
using System.Collections;
using GEst.Client.ClientModules;
using RaldaVia.Client;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    /// <summary>Base of the modules below with a menu: the forms of their entities under one menu path.</summary>
    abstract class EntityFormsClientModule : ClientModuleBase
    {
        readonly string menuPath;
        readonly string[] forms;

        /// <param name="forms">Pairs of menu text and entity name.</param>
        protected EntityFormsClientModule(string menuPath, params string[] forms)
        {
            this.menuPath = menuPath;
            this.forms = forms;
        }

        public override void FeatureSettingsInitialization(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            var menu = commands.AddCommand(menuPath);
            for (int i = 0; i < forms.Length; i += 2)
                menu.Add(new OpenFormCommand(forms[i], forms[i + 1]));
        }
    }

    class ContractClientModule : EntityFormsClientModule
    {
        public ContractClientModule()
            : base("Договоры", "Договоры", "IES.CONTRACT", "Договоры с МО", "IES.LPU_CONTRACT", "Контрагенты", "IES.CONTRACTOR") { }
    }

    class VMPDirectionClientModule : EntityFormsClientModule
    {
        public VMPDirectionClientModule()
            : base("ВМП", "Направления на ВМП", "IES.VMP_DIRECT_MO") { }
    }

    class FoldersClientModule : EntityFormsClientModule
    {
        public FoldersClientModule()
            : base("Сервис/Папки обмена", "Очереди папок", "IES.FOLDER_QUEUE", "История очередей папок", "IES.FOLDER_QUEUE_HISTORY", "Перенаправления папок", "IES.FOLDER_REDIRECT") { }
    }

    class PolicyArrivalBoxClientModule : EntityFormsClientModule
    {
        public PolicyArrivalBoxClientModule()
            : base("Полисы", "Поступление полисов", "IES.POLICY_ARRIVAL_BOX") { }
    }

    class MassSignatureLoadClientModule : EntityFormsClientModule
    {
        public MassSignatureLoadClientModule()
            : base("Сервис", "Очередь подписей", "IES.QUEUE_SIGNATURE") { }
    }

    class IszlCommunicationClientModule : EntityFormsClientModule
    {
        public IszlCommunicationClientModule()
            : base("ИСЗЛ", "Нарушения из ИСЗЛ", "IES.VIOLATION_FROM_ISZL") { }
    }

    class ServiceLinkModule : EntityFormsClientModule
    {
        public ServiceLinkModule()
            : base("Сервис", "Связи сервисов", "IES.SERVICE_LINK") { }
    }

    class ExportXmlClientModule : EntityFormsClientModule
    {
        public ExportXmlClientModule()
            : base("Экспорт", "Записи экспорта", "IES.EXPORT_RECORD", "Сервисы экспорта", "IES.EXPORT_RECORD_SERVICE") { }
    }

    class TempCertClientModule : EntityFormsClientModule
    {
        public TempCertClientModule()
            : base("Полисы", "Диапазоны номеров временных свидетельств", "IES.CERTIFICATE_NUMBER_RANGE", "Временные свидетельства", "IES.TEMP_POLICY") { }
    }

    class JournalClientModule : EntityFormsClientModule
    {
        public JournalClientModule()
            : base("Сервис", "Журнал", "IES.LOG_ROW") { }
    }

    /// <summary>The fact calculation settings' list: SchetItemFactCalculatingClientModule opens a setting (the object) in its
    /// FactCalculatingForm and lists the entity, as its own menu does.</summary>
    class SchetItemFactSettingsClientModule : ClientModuleBase
    {
        public override void FeatureSettingsInitialization(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            commands.AddCommand("Расчет фактов").Add(new OpenListCommand("Настройки расчета фактов", "IES.FACT_CALC_SETTING"));
        }
    }

    /// <summary>The quality questionnaire of medical expertise; MedicalExpertise asks whether it is loaded.</summary>
    class MedicalExpertiseQualityClientModule : EntityFormsClientModule
    {
        public static readonly FeatureKeyString Key = new FeatureKeyString("IES", "MedicalExpertiseQualityClientModule");

        internal static bool IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(Key); }
        }

        public MedicalExpertiseQualityClientModule()
            : base("Экспертиза/Качество", "Группы вопросов качества", "IES.QUALITY_QUESTION_GROUP", "Вопросы качества", "IES.QUALITY_QUESTION") { }
    }

    /// <summary>The fund's main office role; the expertise and economist modules ask whether it is loaded.</summary>
    class MainOfficeClientModule : ClientModuleBase
    {
        public static readonly FeatureKeyString Key = new FeatureKeyString("IES", "MainOfficeClientModule");

        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(Key);
        }
    }

    /// <summary>The local administrator role; InsuredRights, ControlRegistrationSecondLevel, Economist and
    /// MedicalExpertise ask whether it is loaded.</summary>
    class LocalAdminClientModule : ClientModuleBase
    {
        public static readonly FeatureKeyString Key = new FeatureKeyString("IES", "LocalAdminClientModule");

        internal static bool IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(Key); }
        }
    }

    class HolidayClientModule : ClientModuleBase { }
    class DiagramViewerClientModule : ClientModuleBase { }
    class ExpertiseResultLoadClientModule : ClientModuleBase { }
    class LpuImportClientModule : ClientModuleBase { }
    class MedicalExpertiseMTRbyHandClientModule : ClientModuleBase { }
    class PolicyManualExpertiseClientModule : ClientModuleBase { }
    class MainEconomistClientModule : ClientModuleBase { }
    class UIClientModule : ClientModuleBase { }
    class PolicyReadClientModule : ClientModuleBase { }
    class GetPolicyHistoryClientModule : ClientModuleBase { }
    class DefineInsuranceClientModule : ClientModuleBase { }
}
