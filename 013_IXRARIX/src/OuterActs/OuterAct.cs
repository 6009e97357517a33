/*
 * Maps a row of IXRARIX.OUTER_ACT onto an object with read-only accessors for its identifier, load
 * date, claimed and withheld money sums and a correction flag. It also has settable foreign keys
 * to the invoice, the user and the attached OuterActFile. Each accessor looks up its field by a
 * string name at call time, and the static constructor builds a matching FieldName for each one,
 * so a renamed column has to be changed in both places. The framework creates instances through
 * CreateFromRecord and CreateClone, and callers obtain them through Create or FindByKey.
 */
using System;
using Accounts;
using Common.Data;
using Data2;
using Dates;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using Flags;
using MedicalBilling;
using Money;
using OuterActFiles;
using Runtime2;
using Types;

namespace OuterActs
{
    /// <summary>
    /// External act bound to IXRARIX.OUTER_ACT. It holds the sums claimed from the medical
    /// organisation and the sums withheld by each kind of control, and links to the invoice, the
    /// user and the attached file.
    /// </summary>
    [Serializable]
    public class OuterAct : PersistentObjectBase
    {
        /// <summary>
        /// The twelve static FieldName fields mirror the string keys used by the accessors below,
        /// with the same casing, such as "OuterActID" and "SUMMAV". They are assigned only in the
        /// static constructor.
        /// </summary>
        public static readonly FieldName OuterActIdField;
        public static readonly FieldName LoadDateField;
        public static readonly FieldName SummaVField;
        public static readonly FieldName SummaPField;
        public static readonly FieldName SankMekField;
        public static readonly FieldName SankMeeField;
        public static readonly FieldName SankEkmpField;
        public static readonly FieldName IsCreatedCorrectField;
        public static readonly FieldName SchetField;
        public static readonly FieldName UsersField;
        public static readonly FieldName OuterActFileField;
        public static readonly FieldName OuterActItemsField;

        public OuterAct() : base("IXRARIX.OUTER_ACT") { }
        protected OuterAct(string DataName) : base(DataName) { }
        protected OuterAct(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue) { }
        protected OuterAct(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Builds the OuterAct for a given definition, session and primary key. The protected
        /// constructor it calls passes all three to the base type.
        /// </summary>
        protected override EntityInstance CreateFromRecord(ObjectDefinition od, Session apartment, object pkValue)
        {
            return new OuterAct(od, apartment, pkValue);
        }
        /// <summary>
        /// Builds a fresh instance from only the data name of this one; this method passes no field
        /// values across.
        /// </summary>
        protected override EntityInstance CreateClone()
        {
            return new OuterAct(EntityHelper.GetDataName(this));
        }
        /// <summary>
        /// Идентификатор акта
        /// </summary>
        public IdValue OuterActId
        {
            // Getter-only accessors like this one return the field object itself, and the class
            // offers no setter for these columns.
            get => (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterActID");
        }
        /// <summary>
        /// Дата выгрузки
        /// </summary>
        public DateValue LoadDate
        {
            get => (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadDate");
        }
        /// <summary>
        /// Сумма предъявленных к оплате средств МО для МЭК
        /// </summary>
        public MoneyValue SummaV
        {
            // SummaV and SummaP hold the sums presented for payment, while SankMek, SankMee and
            // SankEkmp hold the sums withheld for each kind of control. The class stores them as
            // separate fields and computes no totals or checks between them.
            get => (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMMAV");
        }
        /// <summary>
        /// Cумма предъявленных к оплате услуг МО для МЭП
        /// </summary>
        public MoneyValue SummaP
        {
            get => (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SUMMAP");
        }
        /// <summary>
        /// Cумма снятых средств МО по МЭК.
        /// </summary>
        public MoneyValue SankMek
        {
            get => (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEK");
        }
        /// <summary>
        /// Сумма снятых средств МО по МЭЭ
        /// </summary>
        public MoneyValue SankMee
        {
            get => (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_MEE");
        }
        /// <summary>
        /// Сумма снятых средств МО по ЭКМП
        /// </summary>
        public MoneyValue SankEkmp
        {
            get => (MoneyValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "SANK_EKMP");
        }
        /// <summary>
        /// Был ли сформирован корректирующий счёт
        /// </summary>
        public FlagValue IsCreatedCorrect
        {
            // This class only exposes the flag; nothing here sets it.
            get => (FlagValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "IsCreatedCorrect");
        }
        /// <summary>
        /// Счёт
        /// </summary>
        public BillingStatement Schet
        {
            get => (BillingStatement)ValueConverter.ToForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"));
            set => ValueWriter.SetForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "Schet"), value);
        }
        /// <summary>Пользователи</summary>
        public User Users
        {
            get => (User)ValueConverter.ToForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"));
            set => ValueWriter.SetForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value);
        }
        /// <summary>Файлы приложения акта</summary>
        public OuterActFile OuterActFile
        {
            // Together with OuterActFile.OuterAct this forms a link in each direction between act
            // and file. Each side is stored in its own field, and this class does not keep the two
            // in step.
            get => (OuterActFile)ValueConverter.ToForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterActFile"));
            set => ValueWriter.SetForeignKey(FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterActFile"), value);
        }
        public EntityCollection OuterActItems
        {
            // Returned as the untyped EntityCollection held in the field, with no setter and no
            // element type enforced here.
            get => (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "OuterActItems");
        }
        /// <summary>
        /// When s is null the session-less ScanFirst path is used, otherwise EntityLoader.GetRow on
        /// that session. The cast throws InvalidCastException if the returned object is not an
        /// OuterAct.
        /// </summary>
        public static OuterAct Create(bool ToCache = true, Session s = null)
        {
            if (s == null)
                return (OuterAct)EntityFactory.ScanFirst("IXRARIX.OUTER_ACT", ToCache);
            return (OuterAct)EntityLoader.GetRow(s, "IXRARIX.OUTER_ACT", ToCache);
        }
        /// <summary>
        /// Uses EntityCreator.FoundRow without a session and EntityFinder.FindRow with one. A null
        /// result is returned as null, and any other non-OuterAct result fails the cast.
        /// </summary>
        public static OuterAct FindByKey(object pkValue, Session s = null)
        {
            if (s == null)
                return (OuterAct)EntityCreator.FoundRow("IXRARIX.OUTER_ACT", pkValue);
            return (OuterAct)EntityFinder.FindRow(s, "IXRARIX.OUTER_ACT", pkValue);
        }
        static OuterAct()
        {
            OuterActIdField = new FieldName("OuterActID");
            LoadDateField = new FieldName("LoadDate");
            SummaVField = new FieldName("SUMMAV");
            SummaPField = new FieldName("SUMMAP");
            SankMekField = new FieldName("SANK_MEK");
            SankMeeField = new FieldName("SANK_MEE");
            SankEkmpField = new FieldName("SANK_EKMP");
            IsCreatedCorrectField = new FieldName("IsCreatedCorrect");
            SchetField = new FieldName("Schet");
            UsersField = new FieldName("Users");
            OuterActFileField = new FieldName("OuterActFile");
            OuterActItemsField = new FieldName("OuterActItems");
        }
    }
}
