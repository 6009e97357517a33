/*
 * Wraps one record of the persistent entity "IXRARIX.SCHET_SLUCH_SANK_HISTORY" as a typed object
 * built on Common.Data.PersistentObjectBase. Each property finds its field by a literal name in
 * the collection returned by vcdp.EntityAccess.GetFields(this) and casts the result to a typed
 * value. Scalar attributes have only a getter. Reference attributes are turned into entities by
 * vcdp.ValueConverter.ToEntity when read and are written through vcdp.ValueWriter.SetValue. The
 * static Fetch and FetchFromObject helpers get instances either without a session or inside a
 * given Domain.Session, and the static constructor fills the FieldName members with the same
 * literal names the properties use.
 */
namespace Billing2
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using vcdp = Runtime2;
    
    
    /// <summary>
    /// Сумма, принятая к оплате СМО/ТФОМС
    /// </summary>
    [Serializable()]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code")]
    public partial class SchetSluchSankHistory : Common.Data.PersistentObjectBase
    {
        
        /// <summary>
        /// Создать экземпляр SCHET_SLUCH_SANK_HISTORY
        /// </summary>
        public SchetSluchSankHistory() : 
                base("IXRARIX.SCHET_SLUCH_SANK_HISTORY")
        {
        }
        
        /// <summary>
        /// Создать экземпляр SCHET_SLUCH_SANK_HISTORY
        /// </summary>
        /// <param name="DataName">Имя сущности по которой создается экземпляр</param>
        protected SchetSluchSankHistory(string DataName) : 
                base(DataName)
        {
        }
        
        /// <summary>
        /// Создать экземпляр SCHET_SLUCH_SANK_HISTORY
        /// </summary>
        /// <param name="od">Источник данных для экземпляра</param>
        /// <param name="apartment">Раздел приложения в котором осуществляется обработка экземпляра</param>
        /// <param name="pkValue">Значение первичного ключа для экземпляра</param>
        protected SchetSluchSankHistory(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
                base(od, apartment, pkValue)
        {
        }
        
        /// <summary>
        /// Создать экземпляр SCHET_SLUCH_SANK_HISTORY
        /// </summary>
        protected SchetSluchSankHistory(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }
        
        /// <summary>
        /// Factory hook for the base class. It builds this concrete type from an object definition,
        /// a session and a primary key value, so the base class gets a SchetSluchSankHistory rather
        /// than a bare PersistentObjectBase.
        /// </summary>
        protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition o, Domain.Session s, object ap)
        {
            return new Billing2.SchetSluchSankHistory(o, s, ap);
        }
        
        /// <summary>
        /// Copy hook for the base class. The new instance is built from what
        /// vcdp.EntityHelper.CreateNotAuthentPrototypeDO returns for this object, through the
        /// single-argument constructor.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new Billing2.SchetSluchSankHistory(vcdp.EntityHelper.CreateNotAuthentPrototypeDO(this));
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public CodeValues.CodeValue HistoryId
        {
            // Every read fetches the field collection again and looks up "HistoryID" by name. The
            // explicit cast throws InvalidCastException if the field object is not a
            // CodeValues.CodeValue. No setter is declared, so the property itself cannot be
            // reassigned.
            get
            {
                return ((CodeValues.CodeValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "HistoryID")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public TextValues.TextValue SCode
        {
            // Uses the same lookup as HistoryId with "S_CODE". This literal must match the string
            // given to SCodeField in the static constructor, or the two paths address different
            // fields.
            get
            {
                return ((TextValues.TextValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_CODE")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public MoneyValues.MoneyValue SSum
        {
            // S_SUM is read as a MoneyValue, as Fine is. The cast fails with InvalidCastException
            // if the field holds another value type.
            get
            {
                return ((MoneyValues.MoneyValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_SUM")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public TextValues.TextValue SCom
        {
            // Text attribute read under "S_COM". The pattern is the same as SCode: look up by
            // name, then cast.
            get
            {
                return ((TextValues.TextValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_COM")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public TextValues.TextValue SPerF
        {
            // Text attribute under "S_PER_F". The property name drops the underscores, but the
            // lookup string keeps them.
            get
            {
                return ((TextValues.TextValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_PER_F")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public TextValues.TextValue Expert
        {
            // Text attribute under "EXPERT". Only a getter is declared, like the other scalar
            // attributes.
            get
            {
                return ((TextValues.TextValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "EXPERT")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public DateValues.DateValue DateAct
        {
            // Read as a DateValue. It is the only date-typed attribute of this entity.
            get
            {
                return ((DateValues.DateValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "DATE_ACT")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public TextValues.TextValue NumAct
        {
            // The act number is held as text, not as a numeric value, so callers get a TextValue
            // here.
            get
            {
                return ((TextValues.TextValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "NUM_ACT")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public FlagValues.FlagValue IsDelete
        {
            // A FlagValue attribute. Note that IsSank below, despite its similar name, is a
            // CodeValue and not a flag.
            get
            {
                return ((FlagValues.FlagValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "IsDelete")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public CodeValues.CodeValue IsSank
        {
            // Read as CodeValues.CodeValue under "IS_SANK", the same value type as HistoryId.
            get
            {
                return ((CodeValues.CodeValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "IS_SANK")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public MoneyValues.MoneyValue Fine
        {
            // Second money attribute, under "Fine" in mixed case, unlike the upper-case "S_SUM".
            get
            {
                return ((MoneyValues.MoneyValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "Fine")));
            }
        }
        
        /// <summary>
        /// Атрибут
        /// </summary>
        public ClassifierCodes.CodeValue SIst
        {
            // Cast to ClassifierCodes.CodeValue, a different type from the CodeValues.CodeValue
            // used by HistoryId and IsSank. Swapping the two types breaks the cast at run time.
            get
            {
                return ((ClassifierCodes.CodeValue)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_IST")));
            }
        }
        
        /// <summary>
        /// объект SchetSluchSankID
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Billing.Sanctions.CaseSanction SchetSluchSankId
        {
            // Reference getter. The raw field object passes through vcdp.ValueConverter.ToEntity,
            // and the result is cast to CaseSanction. This field, SchetSluchSank and
            // SchetSluchSankLink all hold CaseSanction, but they are three separate stored fields.
            get
            {
                return ((Billing.Sanctions.CaseSanction)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSankID"))));
            }
            set
            {
                // The setter does not replace the field object. It hands the new value to
                // vcdp.ValueWriter.SetValue on the field found under the same name as the getter,
                // so both accessors must keep using "SchetSluchSankID".
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSankID"), value);
            }
        }
        
        /// <summary>
        /// объект SchetSluch
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Insurance.Claims.AccountCase SchetSluch
        {
            // Reference to an Insurance.Claims.AccountCase, read through ToEntity like every
            // reference property in this class.
            get
            {
                return ((Insurance.Claims.AccountCase)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluch"))));
            }
            set
            {
                // Writes through the "SchetSluch" field object. The getter and setter share this
                // literal.
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluch"), value);
            }
        }
        
        /// <summary>
        /// объект S_OSN
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public DenyReasons.DenyReason SOsn
        {
            // Stored under "S_OSN" but exposed as a DenyReasons.DenyReason entity.
            get
            {
                return ((DenyReasons.DenyReason)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_OSN"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_OSN"), value);
            }
        }
        
        /// <summary>
        /// объект SmoActItem
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public SmoActItems.SmoActItem SmoActItem
        {
            // Reference to a SmoActItems.SmoActItem. The property and the field have the same
            // name.
            get
            {
                return ((SmoActItems.SmoActItem)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SmoActItem"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SmoActItem"), value);
            }
        }
        
        /// <summary>
        /// объект MedicalError
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Medical.MedicalError MedicalError
        {
            // Reference to a Medical.MedicalError, read and written under "MedicalError".
            get
            {
                return ((Medical.MedicalError)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "MedicalError"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "MedicalError"), value);
            }
        }
        
        /// <summary>
        /// объект S_TIP
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Ixrarix.SankTypes.SankType STip
        {
            // Stored under "S_TIP" and converted to an Ixrarix.SankTypes.SankType entity.
            get
            {
                return ((Ixrarix.SankTypes.SankType)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_TIP"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "S_TIP"), value);
            }
        }
        
        /// <summary>
        /// объект SchetSluchAccomplished
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Medical.Billing.AccomplishedCaseInvoice SchetSluchAccomplished
        {
            // Reference to a Medical.Billing.AccomplishedCaseInvoice under
            // "SchetSluchAccomplished".
            get
            {
                return ((Medical.Billing.AccomplishedCaseInvoice)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchAccomplished"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchAccomplished"), value);
            }
        }
        
        /// <summary>
        /// объект SchetSluchSank
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public Billing.Sanctions.CaseSanction SchetSluchSank
        {
            // Second CaseSanction reference. It reads "SchetSluchSank", not "SchetSluchSankID", so
            // it is not interchangeable with SchetSluchSankId.
            get
            {
                return ((Billing.Sanctions.CaseSanction)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSank"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSank"), value);
            }
        }
        
        /// <summary>
        /// объект MedicalAct
        /// </summary>
        /// <remarks>
        /// Описание отсутствует.
        /// </remarks>
        public MedicalActs.MedicalAct MedicalAct
        {
            // Reference to a MedicalActs.MedicalAct under "MedicalAct".
            get
            {
                return ((MedicalActs.MedicalAct)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "MedicalAct"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "MedicalAct"), value);
            }
        }
        
        /// <summary>
        /// объект ChangeType
        /// </summary>
        /// <remarks>
        /// Типы изменении записей.
        /// </remarks>
        public ChangeTypes.ChangeType ChangeType
        {
            // Reference to a ChangeTypes.ChangeType under "ChangeType".
            get
            {
                return ((ChangeTypes.ChangeType)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "ChangeType"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "ChangeType"), value);
            }
        }
        
        /// <summary>
        /// объект Changeset
        /// </summary>
        /// <remarks>
        /// Набор изменений.
        /// </remarks>
        public Changesets.ChangesetValue Changeset
        {
            // Cast to Changesets.ChangesetValue after ToEntity, under "Changeset".
            get
            {
                return ((Changesets.ChangesetValue)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "Changeset"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "Changeset"), value);
            }
        }
        
        /// <summary>
        /// объект SchetSluchSankLink
        /// </summary>
        /// <remarks>
        /// Запись ссылка на Сумму, принятая к оплате.
        /// </remarks>
        public Billing.Sanctions.CaseSanction SchetSluchSankLink
        {
            // Third CaseSanction reference, stored under its own name "SchetSluchSankLink".
            get
            {
                return ((Billing.Sanctions.CaseSanction)(vcdp.ValueConverter.ToEntity(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSankLink"))));
            }
            set
            {
                vcdp.ValueWriter.SetValue(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSankLink"), value);
            }
        }
        
        /// <summary>
        /// Табличный объект SchetSluchSankExps
        /// </summary>
        public EntityCollections.EntityCollection SchetSluchSankExps
        {
            // Returns the field object itself cast to EntityCollection, with no ToEntity
            // conversion. With no setter, the collection instance cannot be swapped through this
            // property.
            get
            {
                return ((EntityCollections.EntityCollection)(vcdp.FieldAccessor.GetField(vcdp.EntityAccess.GetFields(this), "SchetSluchSankExps")));
            }
        }
        
        /// <summary>
        /// Gets an instance of this entity name. With no session it goes through
        /// vcdp.EntityFactory; otherwise it goes through vcdp.EntityLoader bound to the given
        /// session. force defaults to true and is passed on unchanged on both paths.
        /// </summary>
        public static SchetSluchSankHistory Fetch(bool force = true, Domain.Session apartment = null)
        {
            // The null check picks the path: null means no session, and any other value scopes the
            // call to that session.
            if ((apartment == null))
            {
                return ((Billing2.SchetSluchSankHistory)(vcdp.EntityFactory.GetInstance("IXRARIX.SCHET_SLUCH_SANK_HISTORY", force)));
            }
            // The entity name passed here is the same literal as the public constructor's base
            // call. The cast throws InvalidCastException if the loader returns another type for
            // this name.
            return ((Billing2.SchetSluchSankHistory)(vcdp.EntityLoader.GetInstance(apartment, "IXRARIX.SCHET_SLUCH_SANK_HISTORY", force)));
        }
        
        /// <summary>
        /// Looks up the record whose primary key is pkValue. It uses vcdp.EntityCreator when
        /// apartment is null and vcdp.EntityFinder within the session otherwise.
        /// </summary>
        public static SchetSluchSankHistory FetchFromObject(object pkValue, Domain.Session apartment = null)
        {
            if ((apartment == null))
            {
                return ((Billing2.SchetSluchSankHistory)(vcdp.EntityCreator.FindInstance("IXRARIX.SCHET_SLUCH_SANK_HISTORY", pkValue)));
            }
            // If the finder returns null, the reference cast lets it through, and the caller gets
            // null rather than an exception.
            return ((Billing2.SchetSluchSankHistory)(vcdp.EntityFinder.FindInstance(apartment, "IXRARIX.SCHET_SLUCH_SANK_HISTORY", pkValue)));
        }
        
        /// <summary>
        /// Runs once, before the type is first used, and assigns one FieldName per property,
        /// twenty-five in all: twelve scalar attributes, twelve references and one collection.
        /// </summary>
        static SchetSluchSankHistory()
        {
            // Literals are kept exactly as the accessors spell them, for example "HistoryID" with
            // a capital D although the property is HistoryId. Renaming a property must not change
            // these strings.
            HistoryIdField = new FieldNames.FieldName("HistoryID");
            SCodeField = new FieldNames.FieldName("S_CODE");
            SSumField = new FieldNames.FieldName("S_SUM");
            SComField = new FieldNames.FieldName("S_COM");
            SPerFField = new FieldNames.FieldName("S_PER_F");
            ExpertField = new FieldNames.FieldName("EXPERT");
            DateActField = new FieldNames.FieldName("DATE_ACT");
            NumActField = new FieldNames.FieldName("NUM_ACT");
            IsDeleteField = new FieldNames.FieldName("IsDelete");
            IsSankField = new FieldNames.FieldName("IS_SANK");
            FineField = new FieldNames.FieldName("Fine");
            SIstField = new FieldNames.FieldName("S_IST");
            // The reference fields start here, in the same order as the reference properties, from
            // SchetSluchSankID through SchetSluchSankLink.
            SchetSluchSankIdField = new FieldNames.FieldName("SchetSluchSankID");
            SchetSluchField = new FieldNames.FieldName("SchetSluch");
            SOsnField = new FieldNames.FieldName("S_OSN");
            SmoActItemField = new FieldNames.FieldName("SmoActItem");
            MedicalErrorField = new FieldNames.FieldName("MedicalError");
            STipField = new FieldNames.FieldName("S_TIP");
            SchetSluchAccomplishedField = new FieldNames.FieldName("SchetSluchAccomplished");
            SchetSluchSankField = new FieldNames.FieldName("SchetSluchSank");
            MedicalActField = new FieldNames.FieldName("MedicalAct");
            ChangeTypeField = new FieldNames.FieldName("ChangeType");
            ChangesetField = new FieldNames.FieldName("Changeset");
            SchetSluchSankLinkField = new FieldNames.FieldName("SchetSluchSankLink");
            // The collection field comes last, matching the one EntityCollection property above.
            SchetSluchSankExpsField = new FieldNames.FieldName("SchetSluchSankExps");
        }
    }
}
