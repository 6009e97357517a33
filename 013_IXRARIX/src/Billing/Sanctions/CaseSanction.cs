/*
 * Models one sanction record on an account case, stored under the IXRARIX.SCHET_SLUCH_SANK
 * definition, and checks it before it is saved. Each property looks up its field by a literal name
 * string through FieldAccessor. Reference properties convert the stored value with
 * ValueConverter.ToEntity when read and store it with ValueWriter.SetValue when written. Both
 * static factories create or find the record globally when no Session is given, and inside that
 * session otherwise. Initialize fills in defaults. ValidateSanctions then checks the deny-reason
 * flags, the sanction type code and the sum against the amounts already billed.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Types;
using Values;
using Runtime2;
using SmoActItems;
using Insurance.Claims;
using Medical;
using Medical.Billing;
using MedicalActs;
using Ixrarix.SankTypes;
using DenyReasons;
using Columns;
using Parameters;

namespace Billing.Sanctions
{
    /// <summary>
    /// The attribute lets instances be serialized; the protected constructor taking
    /// SerializationInfo supports that path.
    /// </summary>
    [Serializable]
    public class CaseSanction : PersistentObjectBase
    {
        /// <summary>
        /// Binds the entity to the IXRARIX.SCHET_SLUCH_SANK definition; the factory methods below
        /// use the same name.
        /// </summary>
        public CaseSanction()
            : base("IXRARIX.SCHET_SLUCH_SANK")
        {
        }

        /// <summary>
        /// Takes an explicit definition name, so Clone can build a new instance under the same name
        /// as the source.
        /// </summary>
        protected CaseSanction(string DataName)
            : base(DataName)
        {
        }

        /// <summary>
        /// Binds an instance to a definition, session and primary key value; CreateInstance reaches
        /// this constructor.
        /// </summary>
        protected CaseSanction(ObjectDefinition od, Session apartment, Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected CaseSanction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The base class calls this when it materializes a CaseSanction for a loaded row, so the
        /// concrete type is kept.
        /// </summary>
        protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, Object ap)
        {
            return new CaseSanction(f, s, ap);
        }

        protected override EntityInstance Clone()
        {
            // Only the definition name is carried over; field values are not set here.
            return new CaseSanction(EntityHelper.GetDataName(this));
        }

        #region Attributes

        /// <summary>
        /// Each key's string matches the literal used by the matching property getter below, so a
        /// renamed column must be changed in both places.
        /// </summary>
        public static readonly FieldName schetSluchSankIdKey = new FieldName("SchetSluchSankID");
        public static readonly FieldName sCodeKey = new FieldName("S_CODE");
        public static readonly FieldName sSumKey = new FieldName("S_SUM");
        public static readonly FieldName sComKey = new FieldName("S_COM");
        public static readonly FieldName sPerFKey = new FieldName("S_PER_F");
        public static readonly FieldName expertKey = new FieldName("EXPERT");
        public static readonly FieldName dateActKey = new FieldName("DATE_ACT");
        public static readonly FieldName numActKey = new FieldName("NUM_ACT");
        public static readonly FieldName isDeleteKey = new FieldName("IsDelete");
        public static readonly FieldName isSankKey = new FieldName("IS_SANK");
        public static readonly FieldName fineKey = new FieldName("Fine");
        ///<summary>
        /// Отметка, что запись создана пользователем
        ///</summary>
        public static readonly FieldName createdByUserKey = new FieldName("CreatedByUser");
        public static readonly FieldName sIstKey = new FieldName("S_IST");
        public static readonly FieldName schetSluchKey = new FieldName("SchetSluch");
        public static readonly FieldName sOsnKey = new FieldName("S_OSN");
        public static readonly FieldName smoActItemKey = new FieldName("SmoActItem");
        public static readonly FieldName medicalErrorKey = new FieldName("MedicalError");
        public static readonly FieldName sTipKey = new FieldName("S_TIP");
        public static readonly FieldName schetSluchAccomplishedKey = new FieldName("SchetSluchAccomplished");
        public static readonly FieldName schetSluchSankKey = new FieldName("SchetSluchSank");
        public static readonly FieldName medicalActKey = new FieldName("MedicalAct");
        public static readonly FieldName schetSluchSankLinkKey = new FieldName("SchetSluchSankLink");
        public static readonly FieldName schetSluchSankExpsKey = new FieldName("SchetSluchSankExps");
        public static readonly FieldName schetSluchSankHistorysKey = new FieldName("SchetSluchSankHistorys");

        #endregion Attributes

        #region Getters and Setters

        /// <summary>
        /// Scalar properties are read-only and return the field's value object; callers change the
        /// value through that object rather than through a setter.
        /// </summary>
        public IdValue SchetSluchSankId
        {
            get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankID"); }
        }

        public TextValue SCode
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_CODE"); }
        }

        public MoneyValue SSum
        {
            get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_SUM"); }
        }

        public TextValue SCom
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_COM"); }
        }

        public TextValue SPerF
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_PER_F"); }
        }

        public TextValue Expert
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "EXPERT"); }
        }

        public DateValue DateAct
        {
            get { return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "DATE_ACT"); }
        }

        public TextValue NumAct
        {
            get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "NUM_ACT"); }
        }

        public FlagValue IsDelete
        {
            get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsDelete"); }
        }

        public FlagValue IsSank
        {
            get { return (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IS_SANK"); }
        }

        public MoneyValue Fine
        {
            get { return (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Fine"); }
        }

        public CodeValue SIst
        {
            get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "S_IST"); }
        }

        /// <summary>
        /// Reference properties return null or the linked entity; the setter stores the entity into
        /// the same named field.
        /// </summary>
        public AccountCase SchetSluch
        {
            get { return (AccountCase)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value); }
        }

        public DenyReason SOsn
        {
            get { return (DenyReason)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_OSN")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_OSN"), value); }
        }

        public SmoActItem SmoActItem
        {
            get { return (SmoActItem)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SmoActItem"), value); }
        }

        public MedicalError MedicalError
        {
            get { return (MedicalError)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalError")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalError"), value); }
        }

        public SankType STip
        {
            get { return (SankType)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_TIP")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "S_TIP"), value); }
        }

        public AccomplishedCaseInvoice SchetSluchAccomplished
        {
            get { return (AccomplishedCaseInvoice)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchAccomplished"), value); }
        }

        /// <summary>
        /// SchetSluchSank and SchetSluchSankLink both point back to this type, so one sanction can
        /// reference another.
        /// </summary>
        public CaseSanction SchetSluchSank
        {
            get { return (CaseSanction)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSank")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSank"), value); }
        }

        public MedicalAct MedicalAct
        {
            get { return (MedicalAct)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalAct")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalAct"), value); }
        }

        public CaseSanction SchetSluchSankLink
        {
            get { return (CaseSanction)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankLink")); }
            set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankLink"), value); }
        }

        /// <summary>
        /// Returns the child collection held in the field, not a copy built here.
        /// </summary>
        public EntityCollection SchetSluchSankExps
        {
            get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankExps"); }
        }

        public EntityCollection SchetSluchSankHistorys
        {
            get { return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluchSankHistorys"); }
        }

        #endregion

        /// <summary>
        /// f is passed through unchanged to the initializer; with s null the object is made outside
        /// any session.
        /// </summary>
        public static CaseSanction Create(bool f = true, Session s = null)
        {
            if (s == null)
                return (CaseSanction)EntityFactory.InitPIObject("IXRARIX.SCHET_SLUCH_SANK", f);
            return (CaseSanction)EntityLoader.InitPIObjectInSession(s, "IXRARIX.SCHET_SLUCH_SANK", f);
        }

        /// <summary>
        /// f is the unique identifier to look up; the session overload restricts the lookup to s.
        /// </summary>
        public static CaseSanction CreateFromObject(System.Object f, Session s = null)
        {
            if (s == null)
                return (CaseSanction)EntityCreator.GetPIObjectByUid("IXRARIX.SCHET_SLUCH_SANK", f);
            return (CaseSanction)EntityFinder.GetPIObjectByUidInSession(s, "IXRARIX.SCHET_SLUCH_SANK", f);
        }

        /// <summary>
        /// base.Initialize runs first so that the defaults set here come after the base setup.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // SetDefaultValue gives new records S_IST = 1 and IsDelete = false.
            this.SIst.SetDefaultValue(1);
            this.IsDelete.SetDefaultValue(false);
        }

        /// <summary>
        /// The base result is always computed; the extra columns are added only for the entity
        /// validation context.
        /// </summary>
        public override Validation.ValidationResult Validate(Validation.ValidationContext f)
        {
            var res = base.Validate(f);

            // Any other context type gets the base result back with no extra columns.
            if (!(f is EntityValidation.ValidationContext)) return res;

            // Each ColumnSet pairs a reference key with the referenced entity's display key, so
            // the result carries a readable value for S_OSN, S_TIP and SchetSluchAccomplished.
            PropertyAdder.AddColumns(res, new ColumnSet(new ParameterValue[] { sOsnKey, DenyReason.displayKey }));
            PropertyAdder.AddColumns(res, new ColumnSet(new ParameterValue[] { sTipKey, SankType.displayKey }));
            PropertyAdder.AddColumns(res, new ColumnSet(new ParameterValue[] { schetSluchAccomplishedKey, AccomplishedCaseInvoice.displayKey }));
            return res;
        }

        /// <summary>
        /// The checks are independent, so one record can collect several errors, sometimes on both
        /// S_OSN and S_TIP.
        /// </summary>
        protected override EntityValidation.ValidationResult ValidateSanctions(EntityValidation.ValidationContext f)
        {
            var res = base.ValidateSanctions(f);

            // FK is used as a bit set: an error is added only when both bit 2 and bit 4 are clear.
            // For example FK = 1 gives 1 & 2 = 0 and 1 & 4 = 0, so it fails; FK = 2, 4 or 6
            // passes.
            if (this.SOsn != null
                && (PiToInt(this.SOsn.FK) & 2) != 2
                && (PiToInt(this.SOsn.FK) & 4) != 4)
                CFA.AddError(res, this, sOsnKey, "Эта форма предназначена для ввода МЭЭ и ЭКМП, санкции МЭК недопустимы");

            // A sanction type whose Code converts to 1 is rejected on the S_TIP field whatever the
            // deny reason is.
            if (this.STip != null
                && PiToInt(this.STip.Code) == 1)
                CFA.AddError(res, this, sTipKey, "Эта форма предназначена для ввода МЭЭ и ЭКМП, санкции МЭК недопустимы");

            // For type code 2, the deny reason must have bit 2 set. For example FK = 4 gives 4 & 2
            // = 0, so both fields get an error.
            if (this.SOsn != null && (PiToInt(this.SOsn.FK) & 2) != 2
                && this.STip != null && PiToInt(this.STip.Code) == 2)
            {
                // The same message goes on both fields so that each input shows the conflict.
                CFA.AddError(res, this, sOsnKey, "Основание отказа не применяется для МЭЭ");
                CFA.AddError(res, this, sTipKey, "Основание отказа не применяется для МЭЭ");
            }

            // For type code 3, bit 4 is required. FK = 2 gives 2 & 4 = 0 and fails, while FK = 6
            // passes.
            if (this.SOsn != null && (PiToInt(this.SOsn.FK) & 4) != 4
                && this.STip != null && PiToInt(this.STip.Code) == 3)
            {
                CFA.AddError(res, this, sOsnKey, "Основание отказа не применяется для ЭКМП");
                CFA.AddError(res, this, sTipKey, "Основание отказа не применяется для ЭКМП");
            }

            // The sum checks run only when S_SUM holds a value; an empty sum skips them.
            if (!this.SSum.IsNull)
            {
                // && binds tighter than ||, so the sum is compared with each linked amount that is
                // present, and one excess is enough. For example S_SUM 500 with MedicalAct.Sum 400
                // fails; MedicalAct null and SchetSluch.Sum 600 passes.
                if (this.MedicalAct != null
                        && this.SSum.Value > this.MedicalAct.Sum.Value
                    || this.SchetSluch != null
                        && this.SSum.Value > this.SchetSluch.Sum.Value)
                    CFA.AddError(res, this, sSumKey, "Сумма санкции не может превышать сумму выставленную");
            }

            // The errors collected above are added to the base result, which is returned.
            return res;
        }
    }
}
