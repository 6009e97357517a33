/*
 * Defines a persistent record type bound to the data name "IES.SCHET_ZAP", whose properties read
 * and write named fields of the underlying entity instead of holding state of their own. Plain
 * values are fetched by field name and cast to typed value wrappers. References to other entities
 * go through ValueConverter.ToEntity when read and ValueWriter.SetValue when written, and three
 * child lists are exposed as EntityCollection. Static Create and CreateFromObject build or look up
 * instances, through a Session when one is given. Overridden base hooks add column sets to
 * validation results, pick a colour from the linked cases and build two full-name strings from
 * three name parts each.
 */
using System;
using System.Runtime.Serialization;
using App.InsurancePolicy;
using Coloring;
using Columns;
using Common.Data;
using Data2;
using DateValues;
using DocumentTypes;
using Domain;
using EntityCollections;
using EntityModels;
using FieldContexts;
using FieldNames;
using FlagValues;
using HealthInsurer.Registry;
using Ies.OmsTypes;
using IesDictionaries;
using IesPolicyModels;
using Insurance.Claims;
using InsuranceEntities;
using KeyAttributes;
using Medical.Billing;
using MedicalBilling;
using MedicalBilling.ActItems;
using Parameters;
using Runtime2;
using TextValues;
using Types;
using ValidationResults;

namespace InsuranceClaimsExport
{
    /// <summary>
    /// Serializable; the constructor taking SerializationInfo and StreamingContext hands both to
    /// the base, so a deserialized instance is rebuilt through the base rather than by code in this
    /// class.
    /// </summary>
    [Serializable]
    public class InvoiceRecord : PersistentObjectBase
    {
        /// <summary>
        /// Each key holds the same string that a property below passes to FieldAccessor.GetField.
        /// The properties repeat the literal instead of reading the key, so renaming a field means
        /// editing both places, or the key and the property will address different fields.
        /// </summary>
        public static readonly FieldName SchetZapIdKey = new FieldName("SchetZapID");
        public static readonly FieldName PolicySeriesKey = new FieldName("SPOLIS");
        public static readonly FieldName PolicyNumberKey = new FieldName("NPOLIS");
        public static readonly FieldName NewbornFlagKey = new FieldName("NOVOR");
        public static readonly FieldName RecordNumberKey = new FieldName("N_ZAP");
        public static readonly FieldName PatientLastNameKey = new FieldName("FAM");
        public static readonly FieldName PatientFirstNameKey = new FieldName("IM");
        public static readonly FieldName PatientMiddleNameKey = new FieldName("OT");
        public static readonly FieldName BirthDateKey = new FieldName("DR");
        public static readonly FieldName ProxyLastNameKey = new FieldName("FAM_P");
        public static readonly FieldName ProxyFirstNameKey = new FieldName("IM_P");
        public static readonly FieldName ProxyMiddleNameKey = new FieldName("OT_P");
        public static readonly FieldName ProxyBirthDateKey = new FieldName("DR_P");
        public static readonly FieldName BirthplaceKey = new FieldName("MR");
        public static readonly FieldName DocumentSeriesKey = new FieldName("DOCSER");
        public static readonly FieldName DocumentNumberKey = new FieldName("DOCNUM");
        public static readonly FieldName InsuranceNumberKey = new FieldName("SNILS");
        public static readonly FieldName BirthplaceOkatoKey = new FieldName("OKATOG");
        public static readonly FieldName ResidenceOkatoKey = new FieldName("OKATOP");
        public static readonly FieldName ProxyCommentKey = new FieldName("COMENTP");
        public static readonly FieldName OkatoCodeKey = new FieldName("ST_OKATO");
        public static readonly FieldName NewbornDocumentKey = new FieldName("VNOV_D");
        public static readonly FieldName DataReliabilityKey = new FieldName("DOST");
        public static readonly FieldName ProxyDataReliabilityKey = new FieldName("DOST_P");
        public static readonly FieldName IsDeletedKey = new FieldName("IsDelete");
        public static readonly FieldName DocumentDateKey = new FieldName("DOCDATE");
        public static readonly FieldName DocumentIssuerKey = new FieldName("DOCORG");
        public static readonly FieldName MatchKeyKey = new FieldName("MatchKey");
        public static readonly FieldName PolicyTypeKey = new FieldName("VPOLIS");
        public static readonly FieldName PaymentKey = new FieldName("W");
        public static readonly FieldName ProxyPaymentKey = new FieldName("W_P");
        public static readonly FieldName DocumentTypeKey = new FieldName("DOCTYPE");
        public static readonly FieldName InvoiceKey = new FieldName("Schet");
        public static readonly FieldName InsuredPolicyKey = new FieldName("InsuredPolicy");
        public static readonly FieldName PolicyKey = new FieldName("Policy");
        /// <summary>
        /// This string has to stay identical, letter for letter, to the literal that
        /// LastInsuranceAffiliation reads and writes further down; nothing in the code ties the two
        /// together.
        /// </summary>
        public static readonly FieldName LastInsuranceAffiliationKey = new FieldName("LastInsuranceAffilatiion");
        public static readonly FieldName OuterPolicyKey = new FieldName("OuterPolicy");
        public static readonly FieldName InsurerKey = new FieldName("SMO");
        /// <summary>
        /// CasesKey is also the first step of the column path Cases, ActItems, Item that
        /// GetValidationErrors adds for ColoredRecord contexts.
        /// </summary>
        public static readonly FieldName CompletedCasesKey = new FieldName("SchetSluchAccomplished");
        public static readonly FieldName CasesKey = new FieldName("SchetSluchs");
        public static readonly FieldName InsuranceAffiliationsKey = new FieldName("InsuranceAffilatiions");
        public static readonly FieldName InsuranceAffiliationHistoryKey = new FieldName("InsuranceAffiliationHistorys");
        /// <summary>
        /// These two names are the ones ApplyFullName compares against. No property in this class
        /// exposes these fields; their text is produced in ApplyFullName from the three name parts.
        /// </summary>
        public static readonly FieldName FioKey = new FieldName("FIO");
        public static readonly FieldName FioProxyKey = new FieldName("FIO_P");

        /// <summary>
        /// Binds the instance to the data name "IES.SCHET_ZAP", the same string that Create and
        /// CreateFromObject pass to the factory and the loaders.
        /// </summary>
        public InvoiceRecord()
            : base("IES.SCHET_ZAP")
        {
        }
        
        /// <summary>
        /// Lets a derived class, or CreateCopy, supply a data name other than the fixed
        /// "IES.SCHET_ZAP".
        /// </summary>
        protected InvoiceRecord(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Used by CreateRecord so that the object definition, session and primary key reach the
        /// base unchanged.
        /// </summary>
        protected InvoiceRecord(ObjectDefinition pkHolder, Session apartment, object pkValue)
            : base(pkHolder, apartment, pkValue)
        {
        }

        /// <summary>
        /// Конструктор, используемый для десериализации данных объекта
        /// </summary>
        /// <param name="info">Объект сериализации</param>
        /// <param name="context">Контекст сериализации (Remoting, Persistent, Cloned)</param>
        protected InvoiceRecord(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Создает новый экземпляр объекта
        /// </summary>
        /// <param name="pkHolder">Описание создаваемого объекта</param>
        /// <param name="apartment">Привязка создаваемого объекта</param>
        /// <param name="pkValue">Действительный первичный ключ</param>
        /// <returns>Новый объект</returns>
        protected override EntityInstance CreateRecord(ObjectDefinition pkHolder, Session apartment, object pkValue)
        {
            // The override returns this type rather than the base, so records built for a known
            // key expose the typed properties below.
            return new InvoiceRecord(pkHolder, apartment, pkValue);
        }

        protected override EntityInstance CreateCopy()
        {
            // The copy takes its data name from EntityHelper.GetDataName(this) instead of the
            // fixed string, and no key or session is passed on, only the name.
            return new InvoiceRecord(EntityHelper.GetDataName(this));
        }

        
        /// <summary>
        /// Идентификатор сведений о законченном случае
        /// 
        /// </summary>
        public IdValue SchetZapId
        {
            get
            {
                // Every plain getter follows this pattern: fetch this record's fields, look one up
                // by its literal name and cast the result. A field of another type makes the
                // explicit cast throw InvalidCastException, while a null result passes through as
                // null.
                return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetZapID");
            }
        }
        /// <summary>
        /// Серия полиса ОМС
        /// 
        /// </summary>
        public TextValue PolicySeries
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SPOLIS");
            }
        }
        /// <summary>
        /// Номер полиса ОМС (старого образца)
        /// 
        /// </summary>
        public TextValue PolicyNumber
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NPOLIS");
            }
        }
        /// <summary>
        /// Вставлять, если  ребенок родился до 23.08.2010.
        /// 
        /// </summary>
        public TextValue NewbornFlag
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NOVOR");
            }
        }
        /// <summary>
        /// Номер записи в реестре счетов
        /// 
        /// </summary>
        public NumberValues.CodeValue RecordNumber
        {
            get
            {
                // NumberValues.CodeValue is a different type from the CodeValues.CodeValue used by
                // MatchKey, although the simple names match. The namespace qualifier decides which
                // one the cast expects.
                return (NumberValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "N_ZAP");
            }
        }
        /// <summary>
        /// Фамилия пациента
        /// 
        /// </summary>
        public TextValue PatientLastName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FAM");
            }
        }
        /// <summary>
        /// Имя пациента
        /// 
        /// </summary>
        public TextValue PatientFirstName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IM");
            }
        }
        /// <summary>
        /// Отчество пациента
        /// 
        /// </summary>
        public TextValue PatientMiddleName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OT");
            }
        }
        /// <summary>
        /// Дата рождения пациента
        /// 
        /// </summary>
        public DateValue BirthDate
        {
            get
            {
                // Date fields are cast to DateValue. The wrapper itself is returned, so callers
                // check IsNull on it, as ApplyFullName does for the name parts.
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DR");
            }
        }
        /// <summary>
        /// Фамилия представителя пациента
        /// 
        /// </summary>
        public TextValue ProxyLastName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "FAM_P");
            }
        }
        /// <summary>
        /// Имя представителя пациента
        /// 
        /// </summary>
        public TextValue ProxyFirstName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IM_P");
            }
        }
        /// <summary>
        /// Отчество представителя пациента
        /// 
        /// </summary>
        public TextValue ProxyMiddleName
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OT_P");
            }
        }
        /// <summary>
        /// Дата рождения представителя пациента
        /// 
        /// </summary>
        public DateValue ProxyBirthDate
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DR_P");
            }
        }
        /// <summary>
        /// Место рождения пациента
        /// 
        /// </summary>
        public TextValue Birthplace
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MR");
            }
        }
        /// <summary>
        /// Серия документа
        /// 
        /// </summary>
        public TextValue DocumentSeries
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCSER");
            }
        }
        /// <summary>
        /// Номер документа
        /// 
        /// </summary>
        public TextValue DocumentNumber
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCNUM");
            }
        }
        /// <summary>
        /// Страховой номер индивидуального лицевого счета пациента
        /// 
        /// </summary>
        public TextValue InsuranceNumber
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SNILS");
            }
        }
        /// <summary>
        /// ОКАТО места  жительства пациента
        /// 
        /// </summary>
        public TextValue BirthplaceOkato
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OKATOG");
            }
        }
        /// <summary>
        /// ОКАТО места пребывания пациента
        /// 
        /// </summary>
        public TextValue ResidenceOkato
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OKATOP");
            }
        }
        /// <summary>
        /// Комментарий
        /// 
        /// </summary>
        public TextValue ProxyComment
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "COMENTP");
            }
        }
        /// <summary>
        /// ОКАТО территории страхования
        /// 
        /// </summary>
        public TextValue OkatoCode
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ST_OKATO");
            }
        }
        /// <summary>
        /// вес при рождении (для детей первого года жизни)
        /// 
        /// </summary>
        public NumberValues.CodeValue NewbornDocument
        {
            get
            {
                return (NumberValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "VNOV_D");
            }
        }
        /// <summary>
        /// Код надёжности идентификации пациента
        /// 
        /// </summary>
        public TextValue DataReliability
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOST");
            }
        }
        public TextValue ProxyDataReliability
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOST_P");
            }
        }
        /// <summary>
        /// Статус удаления
        /// 
        /// </summary>
        public FlagValue IsDeleted
        {
            get
            {
                // Cast to FlagValue. Unlike the AccountCase check in GetColorForKey, this property
                // is a value wrapper and not a bool.
                return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsDelete");
            }
        }
        /// <summary>
        /// Дата выдачи документа
        /// 
        /// </summary>
        public DateValue DocumentDate
        {
            get
            {
                return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCDATE");
            }
        }
        /// <summary>
        /// Кем выдан документ
        /// 
        /// </summary>
        public TextValue DocumentIssuer
        {
            get
            {
                return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCORG");
            }
        }
        public CodeValues.CodeValue MatchKey
        {
            get
            {
                // The cast targets CodeValues.CodeValue. Swapping it for the NumberValues type of
                // the same simple name would make every read throw.
                return (CodeValues.CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "MatchKey");
            }
        }
        public OmsTypeEntity PolicyType
        {
            get
            {
                // Reference getters differ from the plain ones: the raw field goes through
                // ValueConverter.ToEntity before the cast, so the caller receives the linked
                // entity rather than the field wrapper.
                return (OmsTypeEntity)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "VPOLIS"));
            }
            
            set
            {
                // Setters hand the same looked-up field and the new entity to
                // ValueWriter.SetValue; the getter and setter therefore address one field through
                // one shared name.
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "VPOLIS"), value);
            }
        }
        public Sex Payment
        {
            get
            {
                // Typed as Sex, so the entity converted from this field has to be a Sex, or null,
                // for the cast to succeed.
                return (Sex)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "W"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "W"), value);
            }
        }
        public Sex ProxyPayment
        {
            get
            {
                return (Sex)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "W_P"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "W_P"), value);
            }
        }
        public DocumentType DocumentType
        {
            get
            {
                return (DocumentType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCTYPE"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "DOCTYPE"), value);
            }
        }
        public BillingStatement Invoice
        {
            get
            {
                // This is the reference that GetValidationErrors adds as its own column set for
                // every context that is not a SaveOptions.ValidationContext.
                return (BillingStatement)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"), value);
            }
        }
        public InsurancePolicyRecord Policy
        {
            get
            {
                return (InsurancePolicyRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Policy"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Policy"), value);
            }
        }
        public SmoRecord Insurer
        {
            get
            {
                return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SMO"), value);
            }
        }
        public AccomplishedCaseInvoice CompletedCases
        {
            get
            {
                return (AccomplishedCaseInvoice)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
            }
        }
        public EntityCollection Cases
        {
            get
            {
                // Collection properties skip ValueConverter.ToEntity and return the field object
                // itself cast to EntityCollection. They have no setter.
                return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchs");
            }
        }
        public EntityCollection InsuranceAffiliations
        {
            get
            {
                return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuranceAffilatiions");
            }
        }
        public EntityCollection InsuranceAffiliationHistory
        {
            get
            {
                return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "InsuranceAffiliationHistorys");
            }
        }
        /// <summary>
        /// Создает объект 'IES.SCHET_ZAP'
        /// </summary>
        /// <returns>Объект 'IES.SCHET_ZAP'</returns>
        public static InvoiceRecord Create(bool lazy = true, Session track = null)
        {
            // Without a session the factory creates the object from the data name alone. With one,
            // EntityLoader.Load is asked through that session. The lazy flag reaches both paths
            // unchanged, and the result is cast, so an object of another type makes the cast
            // throw.
            if (track == null)
                return (InvoiceRecord)EntityFactory.Create("IES.SCHET_ZAP", lazy);
            else
                return (InvoiceRecord)EntityLoader.Load(track, "IES.SCHET_ZAP", lazy);
        }
        public static InvoiceRecord CreateFromObject(object pkValue, Session track = null)
        {
            // Same split as Create, but for an existing key: without a session EntityCreator.Get
            // is used, otherwise EntityFinder.Find scoped to the session.
            if (track == null)
                return (InvoiceRecord)EntityCreator.Get("IES.SCHET_ZAP", pkValue);
            else
                return (InvoiceRecord)EntityFinder.Find(track, "IES.SCHET_ZAP", pkValue);
        }
        public override ValidationResult GetValidationErrors(Validation.ValidationContext loadOptions)
        {
            // The base result comes first, and both additions below are made to that same object,
            // which is what gets returned.
            ValidationResult res = base.GetValidationErrors(loadOptions);
            // For a ColoredRecord context, the path from the cases through their act items to each
            // item is added, giving GetColorForKey case data to inspect.
            if (loadOptions is ColoredRecord)
            {
                PropertyAdder.Add(res, new ColumnSet(new ParameterValue[]{CasesKey, AccountCase.ActItemsKey, ActItem.ItemKey}));
            }
            // The Invoice column is added for any context except a SaveOptions.ValidationContext.
            // A ColoredRecord context that is not a save context therefore receives both column
            // sets, while a save context that is not ColoredRecord receives only the base result.
            if (!((loadOptions is SaveOptions.ValidationContext)))
            {
                PropertyAdder.Add(res, new ColumnSet((KeyAttributeInfo)InvoiceKey));
            }
            return res;
        }
        public override string GetColorForKey(string attrColorType, string Color)
        {
            // Only the "COLOR_TYPE" kind is decided here; any other kind is passed to the base.
            if (attrColorType == "COLOR_TYPE")
            {
                // With no cases the loop is skipped and the method falls through to return null.
                if (Cases.Count > 0)
                {
                    bool found = false;
                    // foreach casts each element to AccountCase, so an element of any other type
                    // throws InvalidCastException during the loop.
                    foreach (AccountCase sluch in Cases)
                    {
                        // Cases without a linked Case are ignored entirely: they neither mark the
                        // record green nor stop it turning red.
                        if (sluch.Case != null)
                        {
                            // The first linked Case whose IsDelete equals true ends the search
                            // with "RED", even if earlier cases were fine. For example, cases [no
                            // Case, live Case, deleted Case] give "RED".
                            if (sluch.Case.IsDelete == true)
                            {
                                return "RED";
                            }
                            // Records that at least one linked Case was seen and was not deleted;
                            // it is reached only while no deleted one has appeared yet.
                            found = true;
                        }
                    }
                    // "GREEN" needs at least one linked Case and none deleted. For example, [no
                    // Case, live Case] gives "GREEN", while [no Case] alone gives null.
                    if (found)
                    {
                        return "GREEN";
                    }
                }
                // null is returned both for an empty case list and for a list whose entries all
                // lack a linked Case.
                return null;
            }
            else
            {
                // For any other colour kind, both arguments go to the base unchanged.
                return base.GetColorForKey(attrColorType, Color);
            }
        }
        
        #region Внутренний механизм, используемый программистом для создания некоторых структур данных. (Каноническое имя объекта: 'IXRARIX.SCHET_ZAP').
        
        protected override void ApplyFullName(FieldContext attrValue, FieldName opt)
        {
            // The choice is made by the name of the field being filled; the opt argument is used
            // only on the base path.
            string cased = attrValue.Field.Name;
            if (cased == "FIO")
            {
                // Last, first and middle names are joined with single spaces, and a null part
                // becomes empty while its spaces stay. Last "A", first null and middle "C"
                // therefore give "A  C" with two spaces, and three null parts give two spaces
                // alone.
                ValueWriter.SetValue(attrValue, string.Concat(new string[]
                {
                    PatientLastName.IsNull() ? string.Empty : StringFormatter.Format(PatientLastName),
                    " ",
                    PatientFirstName.IsNull() ? string.Empty : StringFormatter.Format(PatientFirstName),
                    " ",
                    PatientMiddleName.IsNull() ? string.Empty : StringFormatter.Format(PatientMiddleName)
                }));
            }
            else if (cased == "FIO_P")
            {
                // Same joining rule as above, applied to the representative's three name fields
                // instead of the patient's.
                ValueWriter.SetValue(attrValue, string.Concat(new string[]
                {
                    ProxyLastName.IsNull() ? string.Empty : StringFormatter.Format(ProxyLastName),
                    " ",
                    ProxyFirstName.IsNull() ? string.Empty : StringFormatter.Format(ProxyFirstName),
                    " ",
                    ProxyMiddleName.IsNull() ? string.Empty : StringFormatter.Format(ProxyMiddleName)
                }));
            }
            else
            {
                // Every field name other than the two handled here is left to the base
                // implementation.
                base.ApplyFullName(attrValue, opt);
            }
        }

        #endregion

        public InsuranceAffiliation LastInsuranceAffiliation
        {
            get
            {
                // Reads the field under the literal that LastInsuranceAffiliationKey also holds.
                // The converted entity has to be an InsuranceAffiliation, or null, for the cast to
                // succeed.
                return (InsuranceAffiliation)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "LastInsuranceAffilatiion"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "LastInsuranceAffilatiion"), value);
            }
        }
        public OuterPolicy OuterPolicy
        {
            get
            {
                // The property shares its name with its own type, OuterPolicy; inside the class,
                // the cast refers to the type.
                return (OuterPolicy)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterPolicy"));
            }
            
            set
            {
                ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterPolicy"), value);
            }
        }
    }
}
