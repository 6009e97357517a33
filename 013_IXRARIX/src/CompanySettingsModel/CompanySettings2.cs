/*
 * Maps one record of the IXRARIX.COMPANY_SETTINGS data name onto typed properties, each of which
 * fetches a field accessor by its stored field name through the base GetAccess. Load and LoadFrom
 * get the record from the shared entity container or from a given session, and CreateInstance and
 * the protected constructors let the base build and deserialize instances of this type.
 * InitializeRelations writes the defaults for new objects. CheckAccess asks for the company and
 * company type columns, which Validate then reads to decide which connection and directory fields
 * are required. The static constructor builds the field-name keys those checks use, and FindByGuid
 * searches the integration queue children by Guid.
 */
using System;
namespace CompanySettingsModel
{
    /// <summary>
    /// Сущность для таблицы [IXRARIX.COMPANY_SETTINGS].
    /// </summary>
    [Serializable]
    public partial class CompanySettings2: Common.Data.PersistentObjectBase
    {
/// <summary>
/// The default constructor binds the object to the same data name that Load and LoadFrom ask the
/// container or session for, so the two strings must stay equal.
/// </summary>
public CompanySettings2(): base("IXRARIX.COMPANY_SETTINGS")
        {}
    
        /// <summary>
        /// Lets a subclass bind to a different data name; CopyEntity uses it to carry the current
        /// DataName onto the copy.
        /// </summary>
        protected CompanySettings2(string DataName): base(DataName)
        {
        }

        /// <summary>
        /// Called by CreateInstance below with the object definition, session and primary-key value
        /// that the base needs to attach the new object to a record.
        /// </summary>
        protected CompanySettings2(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Deserialization constructor: the type is marked Serializable, and the runtime rebuilds
        /// an instance through this signature, handing the stored data straight to the base.
        /// </summary>
        protected CompanySettings2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
        {
        }

         protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
        {
            // Returns this concrete type, so objects the base builds from a definition, session
            // and key expose the typed properties below and not only the base members.
            return new CompanySettings2(definition, session, pkValue);
        }
        
         protected override EntityModels.EntityInstance CopyEntity()
        {
             // This override passes only DataName to the new object; no field value of this object
             // is handed over here.
             return new CompanySettings2(this.DataName);
        }
        
        //Идентификатор настроек
        public Types.IdValue CompanySettingsId {
            get {
                // Each property returns the field accessor object itself, not the stored value,
                // and callers read Value or IsEmpty on it, as Validate does. The GetAccess string
                // is the stored field name, spelled as in CompanySettingsIdKey, and it differs in
                // case from the property name.
                return ((Types.IdValue)(GetAccess("CompanySettingsID")));
            }
        }
        
        public FlagFields.FlagValue IsOnline {
            get {
                // Validate uses this flag only when the company type converts to 0, and
                // InitializeRelations sets it false for new objects.
                return ((FlagFields.FlagValue)(GetAccess("IsOnline")));
            }
        }
        
        public FlagFields.FlagValue GenNumberByFond {
            get {
                return ((FlagFields.FlagValue)(GetAccess("GenNumberByFond")));
            }
        }
        
        //Имя сервер
        public TextFields.TextValue ServerName {
            get {
                // One of the fields Validate requires when the company type is 0 and IsOnline is
                // set; if it is empty, an error is added under ServerNameKey.
                return ((TextFields.TextValue)(GetAccess("ServerName")));
            }
        }


        //Логин Rabbit
        public TextFields.TextValue RLogin {
            get {
                // RLogin, RPassword and QueueName below follow the same rule as ServerName: each
                // is required only for company type 0 with IsOnline set.
                return ((TextFields.TextValue)(GetAccess("RLogin")));
            }
        }
        
        //Пароль Rabbit
        public TextFields.TextValue RPassword {
            get {
                return ((TextFields.TextValue)(GetAccess("RPassword")));
            }
        }
        
        //Имя очереди
        public TextFields.TextValue QueueName {
            get {
                return ((TextFields.TextValue)(GetAccess("QueueName")));
            }
        }
        
        //Время ожидания ответа
        public NumberFields.CodeValue WaitTime {
            get {
                // Typed as NumberFields.CodeValue, which is a different type from the
                // CodeFields.CodeValue used by the code-valued fields further down. Validate
                // requires this field in both checked cases: company type 0 with IsOnline, and
                // company type 1 with IsIntegrationBus.
                return ((NumberFields.CodeValue)(GetAccess("WaitTime")));
            }
        }
        
        //Признак состояния, используется ли шина
        public FlagFields.FlagValue IsIntegrationBus {
            get {
                // Gates the second group of required fields in Validate, but only when the company
                // type converts to 1; InitializeRelations sets it false by default.
                return ((FlagFields.FlagValue)(GetAccess("IsIntegrationBus")));
            }
        }
        
        //Имя очереди для интеграции
        public TextFields.TextValue IntegrationBusQueue {
            get {
                return ((TextFields.TextValue)(GetAccess("IntegrationBusQueue")));
            }
        }
        
        public FlagFields.FlagValue AlritoValidation {
            get {
                // The stored field name starts in upper case, unlike the property name;
                // AlritoValidationKey uses the same spelling.
                return ((FlagFields.FlagValue)(GetAccess("ALRITOValidation")));
            }
        }
        
        //Каталог для записи асков
        public TextFields.TextValue AsksDirectory {
            get {
                // Required together with AnswersDirectory and WaitTime when the company type is 1
                // and IsIntegrationBus is set.
                return ((TextFields.TextValue)(GetAccess("AsksDirectory")));
            }
        }
        
        //Каталог для ответов
        public TextFields.TextValue AnswersDirectory {
            get {
                return ((TextFields.TextValue)(GetAccess("AnswersDirectory")));
            }
        }
        
        //Создавать основные Мед.Акты
        public FlagFields.FlagValue IsCreateMainMedicalActs {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCreateMainMedicalActs")));
            }
        }
        
        //Удалять временные счета
        public FlagFields.FlagValue IsDeleteTempSchets {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsDeleteTempSchets")));
            }
        }
        
        public FlagFields.FlagValue IsSoulFinance {
            get {
                // InitializeRelations sets this flag true by default; DisableReportPeriodCheck is
                // the only other flag that starts true.
                return ((FlagFields.FlagValue)(GetAccess("IsSoulFinance")));
            }
        }
        
        public FlagFields.FlagValue IsLongSchetWait {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsLongSchetWait")));
            }
        }
        
        //Отправлять внешние результаты в МО
        public FlagFields.FlagValue IsCanSendOuterResultToMo {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCanSendOuterResultToMO")));
            }
        }
        
        //Удалять файлы ФОМС
        public FlagFields.FlagValue IsDeleteFomsFiles {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsDeleteFomsFiles")));
            }
        }
        
        //Идентификация из локальной базы для ФФОМС
        public FlagFields.FlagValue IsAlritoIdentificationToLocal {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsALRITOIdentificationToLocal")));
            }
        }
        
        //Сервер РЦС
        public TextFields.TextValue RcsServer {
            get {
                return ((TextFields.TextValue)(GetAccess("RCSServer")));
            }
        }
        
        //Пользователь РЦС
        public TextFields.TextValue RcsUserName {
            get {
                return ((TextFields.TextValue)(GetAccess("RCSUserName")));
            }
        }
        
        //Пароль РЦС
        public TextFields.TextValue RcsPassword {
            get {
                return ((TextFields.TextValue)(GetAccess("RCSPassword")));
            }
        }
        
        public TextFields.TextValue ServiceAddress {
            get {
                // The stored field name is ServiceAddres, one letter shorter than the property
                // name, and ServiceAddressKey uses that spelling too. The property name and the
                // stored name are independent, so renaming the property leaves this string and the
                // key unchanged.
                return ((TextFields.TextValue)(GetAccess("ServiceAddres")));
            }
        }
        
        public FlagFields.FlagValue IsFullTfomsCashering {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsFullTfomsCashering")));
            }
        }
        
        public FlagFields.FlagValue IsOplistFlk {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsOplistFLK")));
            }
        }
        
        public FlagFields.FlagValue CalculateWithOutHash {
            get {
                return ((FlagFields.FlagValue)(GetAccess("CalculateWithOutHash")));
            }
        }
        
        public FlagFields.FlagValue IsUsingDiagram {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsUsingDiagram")));
            }
        }
        
        public FlagFields.FlagValue IsSchema {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsSchema")));
            }
        }
        
        public FlagFields.FlagValue IsDeleteOuterAct {
            get {
                // The stored field name begins with two capitals, which matches
                // IsDeleteOuterActKey rather than the property name.
                return ((FlagFields.FlagValue)(GetAccess("ISDeleteOuterAct")));
            }
        }
        
        public TextFields.TextValue MtrProtocolName {
            get {
                return ((TextFields.TextValue)(GetAccess("MtrProtocolName")));
            }
        }
        
        public FlagFields.FlagValue IsRewriteOutZapPolicy {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsRewriteOutZapPolicy")));
            }
        }
        
        public TextFields.TextValue ErzPrefix {
            get {
                return ((TextFields.TextValue)(GetAccess("ERZPrefix")));
            }
        }
        
        public FlagFields.FlagValue IsCreateMainSmoActs {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCreateMainSmoActs")));
            }
        }
        
        //Очередь Diagramm
        public TextFields.TextValue DiagrammRabbitQueue {
            get {
                return ((TextFields.TextValue)(GetAccess("DiagrammRabbitQueue")));
            }
        }
        
        //Порт диаграммного сервиса
        public NumberFields.CodeValue DiagrammServerPort {
            get {
                // A numeric field typed like WaitTime as NumberFields.CodeValue; nothing in this
                // class checks its range or whether it is empty.
                return ((NumberFields.CodeValue)(GetAccess("DiagrammServerPort")));
            }
        }
        
        public FlagFields.FlagValue IsErrorToFlk {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsErrorToFlk")));
            }
        }
        
        public FlagFields.FlagValue IsDeferredDelete {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsDeferredDelete")));
            }
        }
        
        public TextFields.TextValue CallCenterServer {
            get {
                return ((TextFields.TextValue)(GetAccess("CallCenterServer")));
            }
        }
        
        public FlagFields.FlagValue IsReExpertiseAdditional {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsReExpertiseAdditional")));
            }
        }
        
        public TextFields.TextValue DefaultFlkLexem {
            get {
                return ((TextFields.TextValue)(GetAccess("DefaultFlkLexem")));
            }
        }
        
        public FlagFields.FlagValue IsManualMtrCashering {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsManualMTRCashering")));
            }
        }
        
        public FlagFields.FlagValue IsByDateMtrCashering {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsByDateMTRCashering")));
            }
        }
        
        public FlagFields.FlagValue IsZipAct {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsZipAct")));
            }
        }
        
        public FlagFields.FlagValue IsMtrResultsCheck {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsMtrResultsCheck")));
            }
        }
        
        public FlagFields.FlagValue IsTransferToMtr {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsTransferToMtr")));
            }
        }
        
        public FlagFields.FlagValue AlwaysCreateHoldedSchet {
            get {
                return ((FlagFields.FlagValue)(GetAccess("AlwaysCreateHoldedSchet")));
            }
        }
        
        public FlagFields.FlagValue IsCloseReestrExpertise {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCloseReestrExpertise")));
            }
        }
        
        public TextFields.TextValue SchetToIszlLexem {
            get {
                return ((TextFields.TextValue)(GetAccess("SchetToIszlLexem")));
            }
        }
        
        public TextFields.TextValue IszlUnloadFolder {
            get {
                return ((TextFields.TextValue)(GetAccess("IszlUnloadFolder")));
            }
        }
        
        public FlagFields.FlagValue IsGroupMedAct {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsGroupMedAct")));
            }
        }
        
        public FlagFields.FlagValue DisableReportPeriodCheck {
            get {
                return ((FlagFields.FlagValue)(GetAccess("DisableReportPeriodCheck")));
            }
        }
        
        public FlagFields.FlagValue IsCasheringBySmo {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCasheringBySmo")));
            }
        }
        
        public TextFields.TextValue RcsVirtualHost {
            get {
                return ((TextFields.TextValue)(GetAccess("RCSVirtualHost")));
            }
        }
        
        public FlagFields.FlagValue DisableGroupRequestByMo {
            get {
                return ((FlagFields.FlagValue)(GetAccess("DisableGroupRequestByMo")));
            }
        }
        
        public FlagFields.FlagValue IsMtrLpuMeeEkmpCashering {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsMtrLpuMeeEkmpCashering")));
            }
        }
        
        public FlagFields.FlagValue IsCreateMedicalExpertiseByMek {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsCreateMedicalExpertiseByMek")));
            }
        }
        
        public FlagFields.FlagValue RecalculateMtrSchetsHeaderByMek {
            get {
                return ((FlagFields.FlagValue)(GetAccess("RecalculateMtrSchetsHeaderByMek")));
            }
        }
        
        public FlagFields.FlagValue IsRecalcOplataMedicalExpertise {
            get {
                return ((FlagFields.FlagValue)(GetAccess("IsRecalcOplataMedicalExpertise")));
            }
        }
        
        public CodeFields.CodeValue FomsFolderListeningType {
            get {
                // Code-valued field that InitializeRelations sets to 0 for new objects; it is the
                // only non-flag default set there.
                return ((CodeFields.CodeValue)(GetAccess("FOMSFolderListeningType")));
            }
        }
        
        public CodeFields.CodeValue DoExpertise {
            get {
                return ((CodeFields.CodeValue)(GetAccess("DoExpertise")));
            }
        }
        
        public CodeFields.CodeValue ErzMask {
            get {
                return ((CodeFields.CodeValue)(GetAccess("ERZMask")));
            }
        }
        
        public CodeFields.CodeValue ErzMaskPp {
            get {
                return ((CodeFields.CodeValue)(GetAccess("ERZMaskPP")));
            }
        }
        
        public CodeFields.CodeValue MoMtrActType {
            get {
                return ((CodeFields.CodeValue)(GetAccess("MoMtrActType")));
            }
        }
        
        //Идентификация
        public CodeFields.CodeValue IsAlritoIdentification {
            get {
                return ((CodeFields.CodeValue)(GetAccess("IsALRITOIdentification")));
            }
        }
        
        //Идентификация временного счета
        public CodeFields.CodeValue IsAlritoIdentificationTempSchet {
            get {
                return ((CodeFields.CodeValue)(GetAccess("IsALRITOIdentificationTempSchet")));
            }
        }
        
        //Удалять счета
        public CodeFields.CodeValue DeleteSchet {
            get {
                return ((CodeFields.CodeValue)(GetAccess("DeleteSchet")));
            }
        }
        
        //Автоматическое расставление главной ошибки
        public CodeFields.CodeValue AutoSelectMainError {
            get {
                return ((CodeFields.CodeValue)(GetAccess("AutoSelectMainError")));
            }
        }
        
        public CodeFields.CodeValue StrafeMode {
            get {
                return ((CodeFields.CodeValue)(GetAccess("StrafeMode")));
            }
        }
        
        public CodeFields.CodeValue SankBy {
            get {
                return ((CodeFields.CodeValue)(GetAccess("SankBy")));
            }
        }
        
        //Организация
        public App.Company.Company2 Company {
            get {
                // Unlike the accessors above, this property unwraps the accessor and returns the
                // related company entity itself, cast to Company2. Validate treats null here as no
                // company assigned and skips every check that depends on the company.
                return ((App.Company.Company2)(GetAccess("Company").Value));
            }
            set {
                // Assigning stores the entity in the accessor's Value. During validation,
                // CheckAccess points this field's source at the company data.
                GetAccess("Company").Value = value;
            }
        }
        
        public Collections.EntityCollection CompanyStopListSettings {
            get {
                // Validate checks the members of this child collection through ValidateChildren
                // with CompanyStopListSettingsKey, whether or not a company is set; this class
                // does not validate the other collections.
                return ((Collections.EntityCollection)(GetAccess("CompanyStopListSettings")));
            }
        }
        
        public Collections.EntityCollection IntegrationQueues {
            get {
                // FindByGuid scans this collection and casts each member it visits to
                // IntegrationQueue, so every member up to the match must be of that type.
                return ((Collections.EntityCollection)(GetAccess("IntegrationQueues")));
            }
        }
        
        public Collections.EntityCollection CompanyDictionaryServices {
            get {
                return ((Collections.EntityCollection)(GetAccess("CompanyDictionaryServices")));
            }
        }
        
        public Collections.EntityCollection ServiceLinks {
            get {
                return ((Collections.EntityCollection)(GetAccess("ServiceLinks")));
            }
        }
        
        public Collections.EntityCollection CompanySettingsParameters {
            get {
                return ((Collections.EntityCollection)(GetAccess("CompanySettingsParameters")));
            }
        }
        
        public Collections.EntityCollection DeleteSchetOptions {
            get {
                return ((Collections.EntityCollection)(GetAccess("DeleteSchetOptions")));
            }
        }
        
     public static CompanySettings2 Load(bool flag = true, Domain.Session session = null)
        {
             // Without a session, the lookup goes to the shared entity container; with one, the
             // session resolves it. In both cases flag is passed through unchanged and the result
             // is cast to this type. An entity of another type throws InvalidCastException, while
             // null passes through as null.
             if ((session == null)) 
                {
                    return ((CompanySettings2)(RaldaVia.Entities.AbstractEntityContainer.GetEntity("IXRARIX.COMPANY_SETTINGS", flag)));
                }
                else
                {
                     return ((CompanySettings2)(session.GetEntity("IXRARIX.COMPANY_SETTINGS", flag)));
                }
         }
         
        public static CompanySettings2 LoadFrom(object key, Domain.Session session = null)
        {
             // Chooses between container and session the same way as Load, but finds the entity by
             // the given candidate key.
             if ((session == null)) 
                {
                    return ((CompanySettings2)(RaldaVia.Entities.AbstractEntityContainer.GetEntityByCandidateKey("IXRARIX.COMPANY_SETTINGS", key)));
                }
                else
                {
                     return ((CompanySettings2)(session.GetEntityByCandidateKey("IXRARIX.COMPANY_SETTINGS", key)));
                }
         }
         
    
        protected override void InitializeRelations()
       {
            // The base initialization runs first, so the defaults below are written after it has
            // finished and take effect on the new object.
            base.InitializeRelations();
            // New settings start with IsOnline and IsIntegrationBus off, so neither required-field
            // group in Validate applies until one of them is switched on.
            this.IsOnline.Value = false;
            this.GenNumberByFond.Value = false;
            this.IsIntegrationBus.Value = false;
            this.IsDeleteTempSchets.Value = false;
            // True by default, as is DisableReportPeriodCheck below; every other flag set here
            // starts false.
            this.IsSoulFinance.Value = true;
            this.IsLongSchetWait.Value = false;
            this.IsCreateMainSmoActs.Value = false;
            this.FomsFolderListeningType.Value = 0;
            this.DisableReportPeriodCheck.Value = true;
        }

        public override AccessResults.ValidationResult CheckAccess(AccessContexts.ValidationContext context)
        {
            // The base access result comes first, and this override only adds to it.
            AccessResults.ValidationResult result = base.CheckAccess(context);
            // The parameter is typed AccessContexts.ValidationContext. Only a context that is also
            // a ValidationContexts.ValidationContext gets the extra columns; any other context
            // gets the base result unchanged.
            if ((context is ValidationContexts.ValidationContext))
            {
                // Requests the Company reference and the company's CompanyTypeKey column, which is
                // exactly the data Validate reads when it converts Company.CompanyType to decide
                // which fields are required.
                result.Add(new Columns.ColumnSet(new Parameters.ParameterValue[] {
                            CompanyKey, App.Company.Company2.CompanyTypeKey}));
                // Resolves the source of the company field from the IXRARIX.COMPANY data name for
                // this context, so the Company value is read from there during validation.
                result.GetField(CompanyKey).Source = Runtime2.DataResolver.Resolve("IXRARIX.COMPANY", context);
            }
            return result;
        }

         protected override ValidationResults.ValidationResult Validate(ValidationContexts.ValidationContext context)
        {
            // Base validation runs first; every error below is added to the same result object.
            ValidationResults.ValidationResult result = base.Validate(context);
            if ((this.Company != null))
            {
                // The related company's own validation result is merged in before any checks
                // specific to these settings.
                result.Append(this.Company.ValidateEntity(context));
                // Convert.ToInt32 turns a null type value into 0, so a company with no type takes
                // this branch when IsOnline is set; a value that cannot be converted throws.
                // Example: type 0, IsOnline true, ServerName and QueueName empty gives two errors,
                // under ServerNameKey and QueueNameKey, while the other three fields pass.
                if ((System.Convert.ToInt32(this.Company.CompanyType.Value) == 0) && this.IsOnline.Value)
                {
                    if ((this.WaitTime.IsEmpty))
                    {
                        // Each missing field adds its own error under its key with the same
                        // message, so all gaps are reported in one pass instead of stopping at the
                        // first.
                        result.AddError(this, WaitTimeKey, "Обязательное поле");
                    }
                    if ((this.ServerName.IsEmpty))
                    {
                        result.AddError(this, ServerNameKey, "Обязательное поле");
                    }
                    if ((this.RLogin.IsEmpty))
                    {
                        result.AddError(this, RLoginKey, "Обязательное поле");
                    }
                    if ((this.RPassword.IsEmpty))
                    {
                        result.AddError(this, RPasswordKey, "Обязательное поле");
                    }
                    if ((this.QueueName.IsEmpty))
                    {
                        result.AddError(this, QueueNameKey, "Обязательное поле");
                    }
                }
                // Type 1 with IsIntegrationBus set requires WaitTime and both directories. A type
                // cannot be 0 and 1 at once, so at most one of the two groups runs. A type-1
                // company with only IsOnline set gets no required-field errors here.
                if ((System.Convert.ToInt32(this.Company.CompanyType.Value) == 1) && this.IsIntegrationBus.Value)
                {
                    if ((this.WaitTime.IsEmpty))
                    {
                        result.AddError(this, WaitTimeKey, "Обязательное поле");
                    }
                    if ((this.AsksDirectory.IsEmpty))
                    {
                        result.AddError(this, AsksDirectoryKey, "Обязательное поле");
                    }
                    if ((this.AnswersDirectory.IsEmpty))
                    {
                        result.AddError(this, AnswersDirectoryKey, "Обязательное поле");
                    }
                }
            }
            // Runs even when Company is null, so the stop-list children are validated whatever the
            // company type.
            this.ValidateChildren(context, CompanyStopListSettingsKey, result);
            return result;
        }
        
        public Integration.Queues.IntegrationQueue FindByGuid(System.Guid guid)
        {
            // Stays null when the collection is empty or no member matches.
            Integration.Queues.IntegrationQueue result = null;
            // Enumerates by hand inside try/finally, so the enumerator is disposed however the
            // loop ends, including the early break and a failed cast.
            System.Collections.Generic.IEnumerator<EntityModels.EntityInstance> enumerator = this.IntegrationQueues.GetEnumerator();
            try
             {
                while (enumerator.MoveNext())
                {
                    // A member of any other type throws InvalidCastException here, and the finally
                    // block still disposes the enumerator.
                    Integration.Queues.IntegrationQueue queue = ((Integration.Queues.IntegrationQueue)(enumerator.Current));
                    // object.Equals compares the stored Guid value with the argument and returns
                    // false for a null stored value instead of throwing. The first matching queue
                    // in enumeration order wins, so later duplicates are never reached.
                    if ((object.Equals(queue.Guid.Value, guid)))
                    {
                        result = queue;
                        break;
                    }
                }
             }
            finally
             {
                if ((enumerator != null))
                {
                    enumerator.Dispose();
                }
            }
            // Callers receive either the first matching queue or null and must handle both.
            return result;
        }
        
         static CompanySettings2()
        {
                        // Runs once, before the type is first used, so every key is set before
                        // CheckAccess, Validate or ValidateChildren uses one. Each string repeats
                        // the one its property passes to GetAccess, including the differing
                        // spellings such as ServiceAddres and ISDeleteOuterAct.
                        CompanySettingsIdKey = new FieldNames.FieldName("CompanySettingsID");
                         IsOnlineKey = new FieldNames.FieldName("IsOnline");
                         GenNumberByFondKey = new FieldNames.FieldName("GenNumberByFond");
                         ServerNameKey = new FieldNames.FieldName("ServerName");
                         RLoginKey = new FieldNames.FieldName("RLogin");
                         RPasswordKey = new FieldNames.FieldName("RPassword");
                         QueueNameKey = new FieldNames.FieldName("QueueName");
                         WaitTimeKey = new FieldNames.FieldName("WaitTime");
                         IsIntegrationBusKey = new FieldNames.FieldName("IsIntegrationBus");
                         IntegrationBusQueueKey = new FieldNames.FieldName("IntegrationBusQueue");
                         AlritoValidationKey = new FieldNames.FieldName("ALRITOValidation");
                         AsksDirectoryKey = new FieldNames.FieldName("AsksDirectory");
                         AnswersDirectoryKey = new FieldNames.FieldName("AnswersDirectory");
                        IsCreateMainMedicalActsKey = new FieldNames.FieldName("IsCreateMainMedicalActs");
                        IsDeleteTempSchetsKey = new FieldNames.FieldName("IsDeleteTempSchets");
                        IsSoulFinanceKey = new FieldNames.FieldName("IsSoulFinance");
                        IsLongSchetWaitKey = new FieldNames.FieldName("IsLongSchetWait");
                        IsCanSendOuterResultToMoKey = new FieldNames.FieldName("IsCanSendOuterResultToMO");
                        IsDeleteFomsFilesKey = new FieldNames.FieldName("IsDeleteFomsFiles");
                        IsAlritoIdentificationToLocalKey = new FieldNames.FieldName("IsALRITOIdentificationToLocal");
                        RcsServerKey = new FieldNames.FieldName("RCSServer");
                        RcsUserNameKey = new FieldNames.FieldName("RCSUserName");
                        RcsPasswordKey = new FieldNames.FieldName("RCSPassword");
                        ServiceAddressKey = new FieldNames.FieldName("ServiceAddres");
                         IsFullTfomsCasheringKey = new FieldNames.FieldName("IsFullTfomsCashering");
                         IsOplistFlkKey = new FieldNames.FieldName("IsOplistFLK");
                        CalculateWithOutHashKey = new FieldNames.FieldName("CalculateWithOutHash");
                         IsUsingDiagramKey = new FieldNames.FieldName("IsUsingDiagram");
                        IsSchemaKey = new FieldNames.FieldName("IsSchema");
                        IsDeleteOuterActKey = new FieldNames.FieldName("ISDeleteOuterAct");
                        MtrProtocolNameKey = new FieldNames.FieldName("MtrProtocolName");
                        IsRewriteOutZapPolicyKey = new FieldNames.FieldName("IsRewriteOutZapPolicy");
                         ErzPrefixKey = new FieldNames.FieldName("ERZPrefix");
                         IsCreateMainSmoActsKey = new FieldNames.FieldName("IsCreateMainSmoActs");
                         DiagrammRabbitQueueKey = new FieldNames.FieldName("DiagrammRabbitQueue");
                        DiagrammServerPortKey = new FieldNames.FieldName("DiagrammServerPort");
                        IsErrorToFlkKey = new FieldNames.FieldName("IsErrorToFlk");
                        IsDeferredDeleteKey = new FieldNames.FieldName("IsDeferredDelete");
                         CallCenterServerKey = new FieldNames.FieldName("CallCenterServer");
                        IsReExpertiseAdditionalKey = new FieldNames.FieldName("IsReExpertiseAdditional");
                         DefaultFlkLexemKey = new FieldNames.FieldName("DefaultFlkLexem");
                         IsManualMtrCasheringKey = new FieldNames.FieldName("IsManualMTRCashering");
                         IsByDateMtrCasheringKey = new FieldNames.FieldName("IsByDateMTRCashering");
                         IsZipActKey = new FieldNames.FieldName("IsZipAct");
                         IsMtrResultsCheckKey = new FieldNames.FieldName("IsMtrResultsCheck");
                        IsTransferToMtrKey = new FieldNames.FieldName("IsTransferToMtr");
                         AlwaysCreateHoldedSchetKey = new FieldNames.FieldName("AlwaysCreateHoldedSchet");
                         IsCloseReestrExpertiseKey = new FieldNames.FieldName("IsCloseReestrExpertise");
                        SchetToIszlLexemKey = new FieldNames.FieldName("SchetToIszlLexem");
                         IszlUnloadFolderKey = new FieldNames.FieldName("IszlUnloadFolder");
                         IsGroupMedActKey = new FieldNames.FieldName("IsGroupMedAct");
                         DisableReportPeriodCheckKey = new FieldNames.FieldName("DisableReportPeriodCheck");
                        IsCasheringBySmoKey = new FieldNames.FieldName("IsCasheringBySmo");
                         RcsVirtualHostKey = new FieldNames.FieldName("RCSVirtualHost");
                         DisableGroupRequestByMoKey = new FieldNames.FieldName("DisableGroupRequestByMo");
                        IsMtrLpuMeeEkmpCasheringKey = new FieldNames.FieldName("IsMtrLpuMeeEkmpCashering");
                        IsCreateMedicalExpertiseByMekKey = new FieldNames.FieldName("IsCreateMedicalExpertiseByMek");
                         RecalculateMtrSchetsHeaderByMekKey = new FieldNames.FieldName("RecalculateMtrSchetsHeaderByMek");
                         IsRecalcOplataMedicalExpertiseKey = new FieldNames.FieldName("IsRecalcOplataMedicalExpertise");
                         FomsFolderListeningTypeKey = new FieldNames.FieldName("FOMSFolderListeningType");
                         DoExpertiseKey = new FieldNames.FieldName("DoExpertise");
                         ErzMaskKey = new FieldNames.FieldName("ERZMask");
                        ErzMaskPpKey = new FieldNames.FieldName("ERZMaskPP");
                         MoMtrActTypeKey = new FieldNames.FieldName("MoMtrActType");
                        IsAlritoIdentificationKey = new FieldNames.FieldName("IsALRITOIdentification");
                        IsAlritoIdentificationTempSchetKey = new FieldNames.FieldName("IsALRITOIdentificationTempSchet");
                        DeleteSchetKey = new FieldNames.FieldName("DeleteSchet");
                        AutoSelectMainErrorKey = new FieldNames.FieldName("AutoSelectMainError");
                         StrafeModeKey = new FieldNames.FieldName("StrafeMode");
                         SankByKey = new FieldNames.FieldName("SankBy");
                         // CompanyKey is the key CheckAccess adds to the column set, and the field
                         // whose source it resolves to the company data.
                         CompanyKey = new FieldNames.FieldName("Company");
                        // Collection fields get keys too; CompanyStopListSettingsKey is the one
                        // Validate passes to ValidateChildren.
                        CompanyStopListSettingsKey = new FieldNames.FieldName("CompanyStopListSettings");
                         IntegrationQueuesKey = new FieldNames.FieldName("IntegrationQueues");
                         CompanyDictionaryServicesKey = new FieldNames.FieldName("CompanyDictionaryServices");
                         ServiceLinksKey = new FieldNames.FieldName("ServiceLinks");
                         CompanySettingsParametersKey = new FieldNames.FieldName("CompanySettingsParameters");
            DeleteSchetOptionsKey = new FieldNames.FieldName("DeleteSchetOptions");
        }
    }
}
