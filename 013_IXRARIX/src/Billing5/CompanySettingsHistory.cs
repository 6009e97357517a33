/*
 * Exposes one persistent record of the entity named IES.COMPANY_SETTINGS_HISTORY as a typed
 * object. Each FieldName constant holds a storage column name. Each property reads that column by
 * passing the same name, repeated as a string literal, to the runtime field accessor and casting
 * the result to a flag, text, code or id value type. Only Company, ChangeType and Changeset have
 * setters; every other property is get-only. The static Load and LoadWithSession helpers obtain
 * instances, each choosing a session-bound or session-less runtime call, and the base class can
 * build or copy instances through the CreateInstance and Clone overrides.
 */
namespace Billing5
{
    #region Class CompanySettingsHistory

    /// <summary>CompanySettingsHistory Object</summary>
	[System.Serializable()]
    public class CompanySettingsHistory : Common.Data.PersistentObjectBase
    {
        #region Field names

        /// <summary>
        /// The string in each constant is the storage column name. The property with the matching
        /// name below passes the identical string as its own literal instead of reading the
        /// constant. Renaming a column therefore means editing both the constant and that literal,
        /// or the constant and the property will address different columns. HistoryID is read as a
        /// CodeValue, not as an IdValue like CompanySettingsID.
        /// </summary>
        public static readonly FieldNames.FieldName HistoryIdField = new FieldNames.FieldName("HistoryID");
        public static readonly FieldNames.FieldName CompanySettingsIdField = new FieldNames.FieldName("CompanySettingsID");
        public static readonly FieldNames.FieldName IsOnlineField = new FieldNames.FieldName("IsOnline");
        public static readonly FieldNames.FieldName GenNumberByFondField = new FieldNames.FieldName("GenNumberByFond");
        public static readonly FieldNames.FieldName ServerNameField = new FieldNames.FieldName("ServerName");
        public static readonly FieldNames.FieldName RLoginField = new FieldNames.FieldName("RLogin");
        public static readonly FieldNames.FieldName RPasswordField = new FieldNames.FieldName("RPassword");
        public static readonly FieldNames.FieldName QueueNameField = new FieldNames.FieldName("QueueName");
        public static readonly FieldNames.FieldName WaitTimeField = new FieldNames.FieldName("WaitTime");
        public static readonly FieldNames.FieldName IsIntegrationBusField = new FieldNames.FieldName("IsIntegrationBus");
        public static readonly FieldNames.FieldName IntegrationBusQueueField = new FieldNames.FieldName("IntegrationBusQueue");
        public static readonly FieldNames.FieldName ALRITOValidationField = new FieldNames.FieldName("ALRITOValidation");
        public static readonly FieldNames.FieldName AsksDirectoryField = new FieldNames.FieldName("AsksDirectory");
        public static readonly FieldNames.FieldName AnswersDirectoryField = new FieldNames.FieldName("AnswersDirectory");
        public static readonly FieldNames.FieldName IsCreateMainMedicalActsField = new FieldNames.FieldName("IsCreateMainMedicalActs");
        public static readonly FieldNames.FieldName IsDeleteTempSchetsField = new FieldNames.FieldName("IsDeleteTempSchets");
        public static readonly FieldNames.FieldName IsSoulFinanceField = new FieldNames.FieldName("IsSoulFinance");
        public static readonly FieldNames.FieldName IsLongSchetWaitField = new FieldNames.FieldName("IsLongSchetWait");
        public static readonly FieldNames.FieldName IsCanSendOuterResultToMOField = new FieldNames.FieldName("IsCanSendOuterResultToMO");
        public static readonly FieldNames.FieldName IsDeleteFomsFilesField = new FieldNames.FieldName("IsDeleteFomsFiles");
        public static readonly FieldNames.FieldName IsALRITOIdentificationToLocalField = new FieldNames.FieldName("IsALRITOIdentificationToLocal");
        public static readonly FieldNames.FieldName RCSServerField = new FieldNames.FieldName("RCSServer");
        public static readonly FieldNames.FieldName RCSUserNameField = new FieldNames.FieldName("RCSUserName");
        public static readonly FieldNames.FieldName RCSPasswordField = new FieldNames.FieldName("RCSPassword");
        /// <summary>
        /// ServiceAddres is spelled the same way in this constant, in the property name and in the
        /// getter literal, so any change to the name has to be made in all three places.
        /// </summary>
        public static readonly FieldNames.FieldName ServiceAddresField = new FieldNames.FieldName("ServiceAddres");
        public static readonly FieldNames.FieldName IsFullTfomsCasheringField = new FieldNames.FieldName("IsFullTfomsCashering");
        public static readonly FieldNames.FieldName IsOplistFLKField = new FieldNames.FieldName("IsOplistFLK");
        public static readonly FieldNames.FieldName CalculateWithOutHashField = new FieldNames.FieldName("CalculateWithOutHash");
        public static readonly FieldNames.FieldName IsUsingDiagramField = new FieldNames.FieldName("IsUsingDiagram");
        public static readonly FieldNames.FieldName IsSchemaField = new FieldNames.FieldName("IsSchema");
        /// <summary>
        /// The stored name begins with upper-case IS, unlike the property IsDeleteOuterAct and the
        /// other Is-prefixed columns here. The getter repeats this exact casing, and nothing in
        /// this class shows whether another casing would be accepted, so the spelling has to be
        /// kept as it is.
        /// </summary>
        public static readonly FieldNames.FieldName IsDeleteOuterActField = new FieldNames.FieldName("ISDeleteOuterAct");
        public static readonly FieldNames.FieldName MtrProtocolNameField = new FieldNames.FieldName("MtrProtocolName");
        public static readonly FieldNames.FieldName IsRewriteOutZapPolicyField = new FieldNames.FieldName("IsRewriteOutZapPolicy");
        /// <summary>
        /// ERZPrefix, ERZMask and ERZMaskPP use upper-case ERZ in storage while their constants and
        /// properties use Erz. Code that builds a column name from the property name instead of
        /// taking it from the constant would produce a different string.
        /// </summary>
        public static readonly FieldNames.FieldName ErzPrefixField = new FieldNames.FieldName("ERZPrefix");
        /// <summary>
        /// The stored name is GetFactFilter although the constant and the property are named
        /// FactFilter. A query written with the text FactFilter would not name this column, so the
        /// name has to be taken from this constant.
        /// </summary>
        public static readonly FieldNames.FieldName FactFilterField = new FieldNames.FieldName("GetFactFilter");
        public static readonly FieldNames.FieldName IsCreateMainSmoActsField = new FieldNames.FieldName("IsCreateMainSmoActs");
        public static readonly FieldNames.FieldName DiagrammRabbitQueueField = new FieldNames.FieldName("DiagrammRabbitQueue");
        public static readonly FieldNames.FieldName DiagrammServerPortField = new FieldNames.FieldName("DiagrammServerPort");
        public static readonly FieldNames.FieldName IsErrorToFlkField = new FieldNames.FieldName("IsErrorToFlk");
        public static readonly FieldNames.FieldName IsDeferredDeleteField = new FieldNames.FieldName("IsDeferredDelete");
        public static readonly FieldNames.FieldName CallCenterServerField = new FieldNames.FieldName("CallCenterServer");
        public static readonly FieldNames.FieldName IsReExpertiseAdditionalField = new FieldNames.FieldName("IsReExpertiseAdditional");
        public static readonly FieldNames.FieldName DefaultFlkLexemField = new FieldNames.FieldName("DefaultFlkLexem");
        /// <summary>
        /// Both MTR cashering columns spell MTR in capitals in storage, unlike the Mtr in their
        /// constant and property names.
        /// </summary>
        public static readonly FieldNames.FieldName IsManualMtrCasheringField = new FieldNames.FieldName("IsManualMTRCashering");
        public static readonly FieldNames.FieldName IsByDateMtrCasheringField = new FieldNames.FieldName("IsByDateMTRCashering");
        public static readonly FieldNames.FieldName IsZipActField = new FieldNames.FieldName("IsZipAct");
        public static readonly FieldNames.FieldName IsMtrResultsCheckField = new FieldNames.FieldName("IsMtrResultsCheck");
        public static readonly FieldNames.FieldName IsTransferToMtrField = new FieldNames.FieldName("IsTransferToMtr");
        public static readonly FieldNames.FieldName AlwaysCreateHoldedSchetField = new FieldNames.FieldName("AlwaysCreateHoldedSchet");
        public static readonly FieldNames.FieldName IsCloseReestrExpertiseField = new FieldNames.FieldName("IsCloseReestrExpertise");
        public static readonly FieldNames.FieldName SchetToIszlLexemField = new FieldNames.FieldName("SchetToIszlLexem");
        public static readonly FieldNames.FieldName IszlUnloadFolderField = new FieldNames.FieldName("IszlUnloadFolder");
        public static readonly FieldNames.FieldName IsGroupMedActField = new FieldNames.FieldName("IsGroupMedAct");
        public static readonly FieldNames.FieldName DisableReportPeriodCheckField = new FieldNames.FieldName("DisableReportPeriodCheck");
        public static readonly FieldNames.FieldName IsCasheringBySmoField = new FieldNames.FieldName("IsCasheringBySmo");
        public static readonly FieldNames.FieldName RCSVirtualHostField = new FieldNames.FieldName("RCSVirtualHost");
        public static readonly FieldNames.FieldName DisableGroupRequestByMoField = new FieldNames.FieldName("DisableGroupRequestByMo");
        public static readonly FieldNames.FieldName IsMtrLpuMeeEkmpCasheringField = new FieldNames.FieldName("IsMtrLpuMeeEkmpCashering");
        public static readonly FieldNames.FieldName IsCreateMedicalExpertiseByMekField = new FieldNames.FieldName("IsCreateMedicalExpertiseByMek");
        public static readonly FieldNames.FieldName RecalculateMtrSchetsHeaderByMekField = new FieldNames.FieldName("RecalculateMtrSchetsHeaderByMek");
        /// <summary>
        /// Stored as FOMSFolderListeningType. From this column through SankBy, the properties use
        /// the CodeValue type from the second value namespace rather than the one used for
        /// HistoryID, WaitTime and DiagrammServerPort.
        /// </summary>
        public static readonly FieldNames.FieldName FomsFolderListeningTypeField = new FieldNames.FieldName("FOMSFolderListeningType");
        public static readonly FieldNames.FieldName DoExpertiseField = new FieldNames.FieldName("DoExpertise");
        public static readonly FieldNames.FieldName ErzMaskField = new FieldNames.FieldName("ERZMask");
        public static readonly FieldNames.FieldName ErzMaskPpField = new FieldNames.FieldName("ERZMaskPP");
        public static readonly FieldNames.FieldName MoMtrActTypeField = new FieldNames.FieldName("MoMtrActType");
        public static readonly FieldNames.FieldName IsALRITOIdentificationField = new FieldNames.FieldName("IsALRITOIdentification");
        public static readonly FieldNames.FieldName IsALRITOIdentificationTempSchetField = new FieldNames.FieldName("IsALRITOIdentificationTempSchet");
        public static readonly FieldNames.FieldName DeleteSchetField = new FieldNames.FieldName("DeleteSchet");
        public static readonly FieldNames.FieldName AutoSelectMainErrorField = new FieldNames.FieldName("AutoSelectMainError");
        public static readonly FieldNames.FieldName StrafeModeField = new FieldNames.FieldName("StrafeMode");
        public static readonly FieldNames.FieldName SankByField = new FieldNames.FieldName("SankBy");
        /// <summary>
        /// Company, ChangeType and Changeset are the only columns whose properties have setters and
        /// whose getters add a conversion step before the cast. All the columns listed above them
        /// are read-only through this class.
        /// </summary>
        public static readonly FieldNames.FieldName CompanyField = new FieldNames.FieldName("Company");
        public static readonly FieldNames.FieldName ChangeTypeField = new FieldNames.FieldName("ChangeType");
        public static readonly FieldNames.FieldName ChangesetField = new FieldNames.FieldName("Changeset");

        #endregion

        #region Contructors

        /// <summary>Empty contructor</summary>
		public CompanySettingsHistory() : base("IES.COMPANY_SETTINGS_HISTORY") {}

        /// <summary>Init by name contructor</summary>
		protected CompanySettingsHistory(string DataName) : base(DataName) {}

        /// <summary>Init contructor</summary>
		protected CompanySettingsHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}

        /// <summary>Serialization contructor</summary>
        protected CompanySettingsHistory(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        #endregion

        #region Base Methods
        /// <summary>
        /// Binds the runtime's arguments to the protected init constructor by position: f becomes
        /// the object definition, s is the session passed on as the apartment, and ap is the
        /// primary key value. Because the override returns this class rather than a plain base
        /// instance, an object produced through it carries the typed properties below.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new CompanySettingsHistory(f, s, ap);
		}

		/// <summary>
		/// The copy is built from a single argument computed from the current instance. The only
		/// one-parameter constructor is the string data-name one, so that argument binds to it and
		/// reaches the base through base(DataName). Nothing else from this instance is passed along
		/// here.
		/// </summary>
		protected override EntityModels.EntityInstance Clone()
		{
			return new CompanySettingsHistory(Runtime2.EntityHelper.osj(this));
		}
        #endregion

		#region Properties
        /// <summary>
        /// Although this column is the record's own identifier, it is typed as a CodeValue from the
        /// same namespace as WaitTime and DiagrammServerPort. Changing that type here without
        /// matching what the runtime stores makes the cast fail.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue HistoryId
        {
            get
            {
                // Every scalar getter follows this shape. The current entity goes to
                // EntityAccess.phc, its result and the column literal go to the field accessor,
                // and the returned object is cast to the property type. A stored object of another
                // type raises InvalidCastException at the cast. The compiler cannot catch a
                // mistyped literal, so such a mistake shows up only when the getter runs.
                return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"HistoryID")));
            }
        }

        /// <summary>
        /// Exposes the related settings record only as an IdValue. Unlike Company, there is no
        /// typed object for it and no setter.
        /// </summary>
        public Types.IdValue CompanySettingsId
        {
            get
            {
                return ((Types.IdValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"CompanySettingsID")));
            }
        }

        /// <summary>
        /// Flag-typed properties such as this one have no setter, so these values can only be read
        /// through this class, never assigned.
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsOnline
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsOnline")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue GenNumberByFond
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"GenNumberByFond")));
            }
        }

        /// <summary>
        /// Text-typed properties only cast to TextValue. No trimming, default or empty-string
        /// handling happens in these getters, so callers get exactly what the field accessor
        /// returns.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue ServerName
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ServerName")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue RLogin
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RLogin")));
            }
        }

        /// <summary>
        /// RPassword and RCSPassword are plain TextValue columns like the server and queue names.
        /// Their getters return the stored value with no conversion step.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RPassword
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RPassword")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue QueueName
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"QueueName")));
            }
        }

        /// <summary>
        /// WaitTime is a CodeValue rather than a numeric type, and it uses the same CodeValue
        /// namespace as HistoryId. The CodeValue types from the two namespaces in this class are
        /// distinct types. Moving a property to the other one changes its cast, which then fails
        /// unless the stored type changes too.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue WaitTime
        {
            get
            {
                return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"WaitTime")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsIntegrationBus
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsIntegrationBus")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue IntegrationBusQueue
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IntegrationBusQueue")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue ALRITOValidation
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ALRITOValidation")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue AsksDirectory
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"AsksDirectory")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue AnswersDirectory
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"AnswersDirectory")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCreateMainMedicalActs
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCreateMainMedicalActs")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsDeleteTempSchets
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsDeleteTempSchets")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsSoulFinance
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsSoulFinance")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsLongSchetWait
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsLongSchetWait")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCanSendOuterResultToMO
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCanSendOuterResultToMO")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsDeleteFomsFiles
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsDeleteFomsFiles")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsALRITOIdentificationToLocal
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsALRITOIdentificationToLocal")));
            }
        }

        /// <summary>
        /// The RCS connection columns are split: server, user name and password sit together here,
        /// while RCSVirtualHost is declared much further down. All four are read as plain TextValue
        /// values.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue RCSServer
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RCSServer")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue RCSUserName
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RCSUserName")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue RCSPassword
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RCSPassword")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ServiceAddres
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ServiceAddres")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsFullTfomsCashering
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsFullTfomsCashering")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsOplistFLK
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsOplistFLK")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue CalculateWithOutHash
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"CalculateWithOutHash")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsUsingDiagram
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsUsingDiagram")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsSchema
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsSchema")));
            }
        }

        /// <summary>
        /// The property name uses Is, while the literal passed below is ISDeleteOuterAct, matching
        /// the constant rather than the property name.
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsDeleteOuterAct
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ISDeleteOuterAct")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue MtrProtocolName
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"MtrProtocolName")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsRewriteOutZapPolicy
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsRewriteOutZapPolicy")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue ErzPrefix
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ERZPrefix")));
            }
        }

        /// <summary>
        /// Reads the column GetFactFilter, not FactFilter. The property name drops the Get that the
        /// stored name carries.
        /// </summary>
        public __ne48c0643124cfecc19c98cff.TextValue FactFilter
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"GetFactFilter")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCreateMainSmoActs
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCreateMainSmoActs")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue DiagrammRabbitQueue
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DiagrammRabbitQueue")));
            }
        }

        /// <summary>
        /// The port is held as a CodeValue rather than an integer, so callers that need a number
        /// have to obtain it from the CodeValue themselves.
        /// </summary>
        public b1c603af8c644ee58514013cfeecb0ef.CodeValue DiagrammServerPort
        {
            get
            {
                return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DiagrammServerPort")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsErrorToFlk
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsErrorToFlk")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsDeferredDelete
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsDeferredDelete")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue CallCenterServer
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"CallCenterServer")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsReExpertiseAdditional
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsReExpertiseAdditional")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue DefaultFlkLexem
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DefaultFlkLexem")));
            }
        }

        /// <summary>
        /// The literal here is IsManualMTRCashering, with MTR in capitals, while the property
        /// spells Mtr. IsByDateMtrCashering below has the same difference.
        /// </summary>
        public __n3bc8671d28339bdca1440b46.FlagValue IsManualMtrCashering
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsManualMTRCashering")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsByDateMtrCashering
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsByDateMTRCashering")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsZipAct
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsZipAct")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsMtrResultsCheck
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsMtrResultsCheck")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsTransferToMtr
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsTransferToMtr")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue AlwaysCreateHoldedSchet
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"AlwaysCreateHoldedSchet")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCloseReestrExpertise
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCloseReestrExpertise")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue SchetToIszlLexem
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"SchetToIszlLexem")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue IszlUnloadFolder
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IszlUnloadFolder")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsGroupMedAct
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsGroupMedAct")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue DisableReportPeriodCheck
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DisableReportPeriodCheck")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCasheringBySmo
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCasheringBySmo")));
            }
        }

        public __ne48c0643124cfecc19c98cff.TextValue RCSVirtualHost
        {
            get
            {
                return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RCSVirtualHost")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue DisableGroupRequestByMo
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DisableGroupRequestByMo")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsMtrLpuMeeEkmpCashering
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsMtrLpuMeeEkmpCashering")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue IsCreateMedicalExpertiseByMek
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsCreateMedicalExpertiseByMek")));
            }
        }

        public __n3bc8671d28339bdca1440b46.FlagValue RecalculateMtrSchetsHeaderByMek
        {
            get
            {
                return ((__n3bc8671d28339bdca1440b46.FlagValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"RecalculateMtrSchetsHeaderByMek")));
            }
        }

        /// <summary>
        /// From here through SankBy, the properties cast to the CodeValue of the other namespace.
        /// The property name alone does not show which CodeValue a property uses, so check the
        /// declared type before comparing or combining code values across properties.
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue FomsFolderListeningType
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"FOMSFolderListeningType")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue DoExpertise
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DoExpertise")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ErzMask
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ERZMask")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue ErzMaskPp
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ERZMaskPP")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue MoMtrActType
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"MoMtrActType")));
            }
        }

        /// <summary>
        /// This is a CodeValue despite the Is prefix, whereas the related
        /// IsALRITOIdentificationToLocal and ALRITOValidation columns are FlagValues. It cannot be
        /// assumed to hold a plain yes-or-no value.
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue IsALRITOIdentification
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsALRITOIdentification")));
            }
        }

        /// <summary>
        /// Like IsALRITOIdentification, this is a code value despite the "Is" prefix.
        /// </summary>
        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue IsALRITOIdentificationTempSchet
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"IsALRITOIdentificationTempSchet")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue DeleteSchet
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"DeleteSchet")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue AutoSelectMainError
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"AutoSelectMainError")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue StrafeMode
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"StrafeMode")));
            }
        }

        public d750f4b30bed4173934c2a4d543d0eb1.CodeValue SankBy
        {
            get
            {
                return ((d750f4b30bed4173934c2a4d543d0eb1.CodeValue)(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"SankBy")));
            }
        }

        /// <summary>
        /// Unlike the scalar getters, this getter passes the raw field object through
        /// ValueConverter.ovy before casting it to Company2. A result of another type still raises
        /// InvalidCastException at the cast.
        /// </summary>
        public App.Company.Company2 Company
        {
            get
            {
                return ((App.Company.Company2)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"Company"))));
            }

            set
            {
                // The setter hands the value unchanged to ValueWriter, together with the same
                // field handle the getter uses. No null or type check happens in this class before
                // the write.
                Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"Company"),value);
            }
        }

        /// <summary>
        /// ChangeType uses the same read conversion and write path as Company. The cast target is
        /// the ChangeType type from its own namespace, so assigning a value of another type depends
        /// entirely on what the writer accepts.
        /// </summary>
        public __na163638cd1d6a9b32a37540a.ChangeType ChangeType
        {
            get
            {
                return ((__na163638cd1d6a9b32a37540a.ChangeType)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ChangeType"))));
            }

            set
            {
                Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"ChangeType"),value);
            }
        }

        public __n60129927f33ad0ebcf6a1002.ChangesetValue Changeset
        {
            get
            {
                // Changeset is read and written the same way as Company and ChangeType. The getter
                // and setter must name the same literal, or a write and the following read would
                // address different columns.
                return ((__n60129927f33ad0ebcf6a1002.ChangesetValue)(Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"Changeset"))));
            }

            set
            {
                Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this),"Changeset"),value);
            }
        }
        #endregion

		#region Instance

		/// <summary>Get factory instance</summary>
		/// <param name="f">Flag: the object is persistent(true)</param>
		/// <param name="s">Parent apartment (for cache)</param>
		public static CompanySettingsHistory Load(bool f = true, Domain.Session s = null)
        {
            // With no session, the instance comes from the factory call given the entity name and
            // the persistence flag, which defaults to true. With a session, it comes from the
            // loader tied to that session. The entity name is repeated here, in LoadWithSession
            // and in the parameterless constructor, so all copies have to match. A null result
            // passes through the cast as null, and an object of another class raises
            // InvalidCastException.
            if (s == null)	
                return (CompanySettingsHistory)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.COMPANY_SETTINGS_HISTORY", f);
            else
                return (CompanySettingsHistory)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.COMPANY_SETTINGS_HISTORY", f);
        }

        /// <summary>Get factory instance by id</summary>
        /// <param name="id">Object id</param>
        /// <param name="s">Parent apartment (for cache)</param>
        public static CompanySettingsHistory LoadWithSession(object id, Domain.Session s = null)
        {
            // The session is optional despite the method name. A null session sends the entity
            // name and id to EntityCreator.osz, while a given session routes them to the
            // EntityFinder call bound to that session. The result is cast the same way as in Load:
            // null stays null, and another class raises InvalidCastException.
            if (s == null)
                return (CompanySettingsHistory)Runtime2.EntityCreator.osz("IES.COMPANY_SETTINGS_HISTORY", id);
            else
                return (CompanySettingsHistory)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.COMPANY_SETTINGS_HISTORY", id);
        }
		#endregion
    }

    #endregion
}
