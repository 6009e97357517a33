/*
 * Defines COMPLAINT_ITEM, one component of a complaint, as an IESDataObject whose values live in
 * the base Fields collection and are reached through typed accessors keyed by string constants.
 * The static StepString members carry captions, choice lists and display rules as attributes, and
 * they serve as keys for validation paths and error entries. Objects come from the GetInstance
 * overloads, which go through an Apartment when one is given and through BaseObject otherwise,
 * while KernelGetObject lets the base create the same concrete type. Initialize sets the default
 * Status, and GetRequiredAttributes names the paths InternalValidate reads, including the sibling
 * items of the parent complaint that the priority check needs.
 */
namespace IXRARIX.Entities {
    using System;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Security.Cryptography.X509Certificates;
    
    using RaldaVia.Common;
    using GEst;
    using GEst.Description;
    using GEst.Common;
    using GEst.Common.Fields;
    using GEst.Common.Collections;
    using GEst.Expression;
    
    // Составляющая жалобы за лечение.
    // В жалобу может входить несколько составляющих, каждая из которых имеет приоритет, дату начала и дату окончания лечения.
    // В составляющую жалобы входят поля:
    // USL_OK - вид лечения
    // VID_MP - вид медицинской помощи
    // PROFILE_MP - профиль МП
    // Text - суть жалобы
    // Actions - фактические действия
    // ConsiderationDate - дата рассмотрения
    // RepayDate - дата возврата денежных средств
    // RepaySum - сумма возврата
    // Priority - приоритет
    // Status - положительный/отрицательный исход
    // IsDisp - диспансеризация
    // MoralPay - компенсация морального вреда
    // SUM_VOZM - сумма, на которую снижена оплата
    // IsRefusalDrugs - отказ за лекарственное средство
    // Note - примечание
    // Initiator - инициатор
    // ComplaintReason - причина жалобы
    // Каждая составляющая жалобы привязана к организации, на которую подается жалоба:
    // - ТФОМС
    // - СМО
    // - МО
    [System.Serializable()]
    [ReportUses(needField=COMPLAINT_ITEM.aComplaintItemID, caption="COMPLAINT_ITEM", usings="IES.REESTR_ITEM.ComplaintItems;IES.SMO_ACT_ITEM.ComplaintItems;IES.KIT_COMPLAINT_ITEM.ComplaintItemID;IES.ARCHIVE_ACKNOWLEDG.ComplaintItem;IES.ARCHIVE_ACKNOWLEDG.AnswerComplaintItem;IES.ARCHIVE.ComplaintItem;IES.ARCHIVE.AnswerComplaintItem;IES.COMPLAINT_ITEM_SAI.ComplaintItem")] // SEND TO REPGEN
    public class COMPLAINT_ITEM : IESDataObject {
        
        /// <summary>
        /// Step names for the fields. Their attributes supply captions, choice labels and display
        /// rules, and the same members key the paths in GetRequiredAttributes and the error entries
        /// written by InternalValidate. Identifier marks ComplaintItemID as the key field.
        /// </summary>
        [Identifier(aComplaintItemID)]
        [FieldDescription("Идентификатор", "Идентификатор в базе данных")]
        public static readonly StepString siaComplaintItemID = new StepString(aComplaintItemID);
        
        /// <summary>
        /// DateBegin and DateEnd are checked as a pair in InternalValidate: when both are set, a
        /// start later than the end flags both fields.
        /// </summary>
        [FieldDescription("Дата начала лечения", "Дата начала лечения")]
        public static readonly StepString siaDateBegin = new StepString(aDateBegin);
        
        // Дата завершения лечения
        [FieldDescription("Дата завершения лечения", "Дата завершения лечения")]
        public static readonly StepString siaDateEnd = new StepString(aDateEnd);
        
        // Суть жалобы
        [FieldDescription("Суть жалобы", "Суть жалобы")]
        public static readonly StepString siaText = new StepString(aText);
        
        // Фактические дейсвия
        [FieldDescription("Фактические дейсвия", "Фактические дейсвия")]
        public static readonly StepString siaActions = new StepString(aActions);
        
        // Дата рассмотрения
        [FieldDescription("Дата рассмотрения", "Дата рассмотрения")]
        [FieldDetermination("$context(Time:ValidationDetermination):validateTime", true)]
        public static readonly StepString siaConsiderationDate = new StepString(aConsiderationDate);
        
        // Дата возврата
        [FieldDescription("Дата возврата денежных средств", "Дата возврата денежных средств")]
        [FieldDetermination("$context(Time:ValidationDetermination):validateTime", true)]
        public static readonly StepString siaRepayDate = new StepString(aRepayDate);
        
        // Сумма к возврату
        [FieldDescription("Сумма к возврату", "Сумма к возврату")]
        public static readonly StepString siaRepaySum = new StepString(aRepaySum);
        
        // Приоритет
        [FieldDescription("Приоритет", "Приоритет")]
        [FieldDetermination("$context(Time:ValidationDetermination):validateTime", true)]
        public static readonly StepString siaPriority = new StepString(aPriority);
        
        // ДИСПАНСЕРИЗАЦИЯ
        [FieldDescription("Не было проведено должное медицинское освидетельствование при диспансеризации", "Не было проведено должное медицинское освидетельствование при диспансеризации")]
        public static readonly StepString siaIsDisp = new StepString(aIsDisp);
        
        // Компенсация морального вреда
        [FieldDescription("Компенсация морального вреда", "Компенсация морального вреда")]
        public static readonly StepString siaMoralPay = new StepString(aMoralPay);
        
        // Сумма на которую снижена оплата
        [FieldDescription("Сумма на которую снижена оплата", "Сумма на которую снижена оплата")]
        public static readonly StepString siaSUM_VOZM = new StepString(aSUM_VOZM);
        
        // Отказ за лекарственное средство
        [FieldDescription("Отказ за лекарственное средство", "Отказ за лекарственное средство")]
        public static readonly StepString siaIsRefusalDrugs = new StepString(aIsRefusalDrugs);
        
        // Примечание
        [FieldDescription("Примечание", "Примечание")]
        public static readonly StepString siaNote = new StepString(aNote);
        
        /// <summary>
        /// Two choices: 0 is a positive outcome for the insured and 1 a negative one. The
        /// Determination attribute pairs the value _Status._1 with Visible false, and Initialize
        /// makes _Status._1 the default for new items.
        /// </summary>
        [FieldDescription("Статус обработки", "Статус обработки")]
        [ChoiceField(
            _Status._0, "Положительный исход для застрахованного",
            _Status._1, "Отрицательный исход для застрахованного"
        )]
        [Determination("Value", _Status._1, "Visible", false)]
        public static readonly StepString sichStatus = new StepString(chStatus);
        
        /// <summary>
        /// Three choices, 0 to 2 from _Result. No rule in this class reads this field.
        /// </summary>
        [FieldDescription("Решение по рассмотрению замечания", "Решение по рассмотрению замечания")]
        [ChoiceField(
            _Result._0, "Претензия обоснована",
            _Result._1, "Требуется взаимодействие с медицинской организацией",
            _Result._2, "Претензия необоснована"
        )]
        public static readonly StepString sichResult = new StepString(chResult);
        
        /// <summary>
        /// Two choices from _Justification. Validation in this class does not read this field.
        /// </summary>
        [FieldDescription("Правомерность", "Правомерность")]
        [ChoiceField(
            _Justification._0, "Правомерно",
            _Justification._1, "Неправомерно"
        )]
        public static readonly StepString sichJustification = new StepString(chJustification);
        
        /// <summary>
        /// _ResolveWay._1, resolution in court, is the value both Initiator rules in
        /// InternalValidate test. With it Initiator is required, and without it Initiator must stay
        /// empty.
        /// </summary>
        [FieldDescription("Способ разрешения", "Способ разрешения")]
        [ChoiceField(
            _ResolveWay._0, "В досудебном порядке",
            _ResolveWay._1, "В судебном порядке"
        )]
        public static readonly StepString sichResolveWay = new StepString(chResolveWay);
        
        /// <summary>
        /// Forms the repayment group with RepayDate and RepaySum. InternalValidate accepts the
        /// three only when all are empty or all are filled.
        /// </summary>
        [FieldDescription("Возврат денежных средств", "Возврат денежных средств")]
        [ChoiceField(
            _RepayOrg._0, "Страховая представила в медицинскую",
            _RepayOrg._1, "Медицинская организация пересчитала"
        )]
        public static readonly StepString sichRepayOrg = new StepString(chRepayOrg);
        
        /// <summary>
        /// The reference step names carry no attributes here. Each is paired with a get/set
        /// accessor that reads the referenced object from the field's Value or writes it there.
        /// </summary>
        public static readonly StepString sipUSL_OK = new StepString(pUSL_OK);
        
        /// <summary>
        /// Start of the route to the parent complaint. GetRequiredAttributes and the priority check
        /// both go from here to COMPLAINT_ORGANIZATION.Complaint and on to every organization and
        /// item of that complaint.
        /// </summary>
        public static readonly StepString sipComplaintOrganization = new StepString(pComplaintOrganization);
        
        public static readonly StepString sipComplaintReason = new StepString(pComplaintReason);
        
        /// <summary>
        /// Only the Code of the initiator is requested for validation. InternalValidate itself
        /// checks only whether the reference is null.
        /// </summary>
        public static readonly StepString sipInitiator = new StepString(pInitiator);
        
        public static readonly StepString sipVID_MP = new StepString(pVID_MP);
        
        public static readonly StepString sipPROFILE_MP = new StepString(pPROFILE_MP);
        
        public static readonly StepString sicComplaintItemSais = new StepString(cComplaintItemSais);
        
        #region Choices
        /// <summary>
        /// Integer codes for the choice fields. The values line up with the labels in the
        /// ChoiceField attributes above, and they are what each ChoiceField's Value is compared
        /// with.
        /// </summary>
        public static class _Justification {
            public const int _0 = 0; // Правомерно
            public const int _1 = 1; // Неправомерно
        }
        
        public static class _RepayOrg {
            public const int _0 = 0; // Страховая представила
            public const int _1 = 1; // Медицинская организация пересчитала
        }
        
        public static class _ResolveWay {
            public const int _0 = 0; // В досудебном порядке
            public const int _1 = 1; // В судебном порядке
        }
        
        public static class _Result {
            public const int _0 = 0; // Обоснована
            public const int _1 = 1; // Требуется
            public const int _2 = 2; // Необоснована
        }
        
        public static class _Status {
            public const int _0 = 0; // Положительный
            public const int _1 = 1; // Отрицательный
        }
        
        #endregion
        
        #region Constructor
        /// <summary>
        /// Creates a new object bound by name to the IES.COMPLAINT_ITEM entity.
        /// </summary>
        public COMPLAINT_ITEM() : 
                base(_Entity) {
        }
        #endregion
        
        #region RestoreAndConstructor
        public const string ObjectDescription = @"Составляющая жалобы";
        /// <summary>
        /// _Entity is the name passed to the base constructor and to both GetInstance overloads.
        /// </summary>
        public const string _Entity = @"IES.COMPLAINT_ITEM";
        
        /// <summary>
        /// Restore constructors used by the KernelGetObject overrides and by serialization. They
        /// only forward their arguments to the base.
        /// </summary>
        protected COMPLAINT_ITEM(string DataName) : 
                base(DataName) {
        }
        
        protected COMPLAINT_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : 
                base(od, apartment, pkValue) {
        }
        
        /// <summary> Конструктор для десериализации.</summary>
        protected COMPLAINT_ITEM(SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// The base calls this factory to create this concrete type from a description, an
        /// apartment and a primary key.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
            return new COMPLAINT_ITEM(od, apartment, pkValue);
        }
        
        /// <summary>
        /// Creates another instance with the same DataName as this one.
        /// </summary>
        protected override BaseObject KernelGetObject() {
            return new COMPLAINT_ITEM(this.DataName);
        }
        
        /// <summary>
        /// A call with no arguments binds to this overload, because the key overload needs
        /// primaryKey. isNew is passed on unchanged. A null apartment sends the request to
        /// BaseObject.GetInstance and any other apartment handles it itself. The result is cast, so
        /// an object of another type throws InvalidCastException, while null passes through.
        /// </summary>
        public static COMPLAINT_ITEM GetInstance(bool isNew = true, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ITEM)(BaseObject.GetInstance(_Entity, isNew)));
            }
            return ((COMPLAINT_ITEM)(apartment.GetInstance(_Entity, isNew)));
        }
        
        /// <summary>
        /// Looks up an existing item by primary key. Like the overload above, it goes through the
        /// given apartment, or through BaseObject when none is given.
        /// </summary>
        public static COMPLAINT_ITEM GetInstance(object primaryKey, Apartment apartment = null) {
            if ((apartment == null)) {
                return ((COMPLAINT_ITEM)(BaseObject.GetInstance(_Entity, primaryKey)));
            }
            return ((COMPLAINT_ITEM)(apartment.GetInstance(_Entity, primaryKey)));
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Each accessor casts the entry of the base Fields collection named by its constant. If
        /// the entry there is of another field type, the access throws InvalidCastException.
        /// </summary>
        public const string aComplaintItemID = @"ComplaintItemID"; // @"Идентификатор";
        public GuidField ComplaintItemID {
            get {
                return ((GuidField)(this.Fields[aComplaintItemID]));
            }
        }
        
        public const string aDateBegin = @"DateBegin"; // @"Дата начала лечения";
        public DateTimeField DateBegin {
            get {
                return ((DateTimeField)(this.Fields[aDateBegin]));
            }
        }
        
        public const string aDateEnd = @"DateEnd"; // @"Дата завершения лечения";
        public DateTimeField DateEnd {
            get {
                return ((DateTimeField)(this.Fields[aDateEnd]));
            }
        }
        
        public const string aText = @"Text"; // @"Суть жалобы";
        public StringField Text {
            get {
                return ((StringField)(this.Fields[aText]));
            }
        }
        
        public const string aActions = @"Actions"; // @"Фактические дейсвия";
        public StringField Actions {
            get {
                return ((StringField)(this.Fields[aActions]));
            }
        }
        
        public const string aConsiderationDate = @"ConsiderationDate"; // @"Дата рассмотрения";
        public DateTimeField ConsiderationDate {
            get {
                return ((DateTimeField)(this.Fields[aConsiderationDate]));
            }
        }
        
        public const string aRepayDate = @"RepayDate"; // @"Дата возврата";
        public DateTimeField RepayDate {
            get {
                return ((DateTimeField)(this.Fields[aRepayDate]));
            }
        }
        
        public const string aRepaySum = @"RepaySum"; // @"Сумма к возврату";
        public DecimalField RepaySum {
            get {
                return ((DecimalField)(this.Fields[aRepaySum]));
            }
        }
        
        /// <summary>
        /// Priority must differ from the Priority of every other item in the same complaint, across
        /// all of its organizations. InternalValidate enforces this.
        /// </summary>
        public const string aPriority = @"Priority"; // @"Приоритет";
        public IntField Priority {
            get {
                return ((IntField)(this.Fields[aPriority]));
            }
        }
        
        public const string aIsDisp = @"IsDisp"; // @"Не было проведено должное";
        public BoolField IsDisp {
            get {
                return ((BoolField)(this.Fields[aIsDisp]));
            }
        }
        
        public const string aMoralPay = @"MoralPay"; // @"Компенсация морального вреда";
        public DecimalField MoralPay {
            get {
                return ((DecimalField)(this.Fields[aMoralPay]));
            }
        }
        
        public const string aSUM_VOZM = @"SUM_VOZM"; // @"Сумма на которую снижена оплата";
        public DecimalField SUM_VOZM {
            get {
                return ((DecimalField)(this.Fields[aSUM_VOZM]));
            }
        }
        
        public const string aIsRefusalDrugs = @"IsRefusalDrugs"; // @"Отказ за лекарственное";
        public BoolField IsRefusalDrugs {
            get {
                return ((BoolField)(this.Fields[aIsRefusalDrugs]));
            }
        }
        
        public const string aNote = @"Note"; // @"Примечание";
        public StringField Note {
            get {
                return ((StringField)(this.Fields[aNote]));
            }
        }
        
        public const string chStatus = @"Status"; // @"Статус обработки";
        public ChoiceField Status {
            get {
                return ((ChoiceField)(this.Fields[chStatus]));
            }
        }
        
        public const string chResult = @"Result"; // @"Решение по рассмотрению";
        public ChoiceField Result {
            get {
                return ((ChoiceField)(this.Fields[chResult]));
            }
        }
        
        public const string chJustification = @"Justification"; // @"Правомерность";
        public ChoiceField Justification {
            get {
                return ((ChoiceField)(this.Fields[chJustification]));
            }
        }
        
        public const string chResolveWay = @"ResolveWay"; // @"Способ разрешения";
        public ChoiceField ResolveWay {
            get {
                return ((ChoiceField)(this.Fields[chResolveWay]));
            }
        }
        
        public const string chRepayOrg = @"RepayOrg"; // @"Возврат денежных средств";
        public ChoiceField RepayOrg {
            get {
                return ((ChoiceField)(this.Fields[chRepayOrg]));
            }
        }
        
        /// <summary>
        /// Unlike the scalar accessors, these return the referenced object itself, cast from the
        /// field's Value, and have setters that assign it.
        /// </summary>
        public const string pUSL_OK = @"USL_OK"; // @"Вид лечения";
        public V006_MEDICAL_TERMS USL_OK {
            get {
                return ((V006_MEDICAL_TERMS)(this.Fields[pUSL_OK].Value));
            }
            set {
                this.Fields[pUSL_OK].Value = value;
            }
        }
        
        /// <summary>
        /// The owning organization. Its Complaint is the route InternalValidate uses to reach the
        /// sibling items.
        /// </summary>
        public const string pComplaintOrganization = @"ComplaintOrganization"; // @"Организация, на которую подается жалоба";
        public COMPLAINT_ORGANIZATION ComplaintOrganization {
            get {
                return ((COMPLAINT_ORGANIZATION)(this.Fields[pComplaintOrganization].Value));
            }
            set {
                this.Fields[pComplaintOrganization].Value = value;
            }
        }
        
        public const string pComplaintReason = @"ComplaintReason"; // @"Причина жалобы";
        public COMPLAINT_REASON ComplaintReason {
            get {
                return ((COMPLAINT_REASON)(this.Fields[pComplaintReason].Value));
            }
            set {
                this.Fields[pComplaintReason].Value = value;
            }
        }
        
        /// <summary>
        /// Must be set exactly when ResolveWay is _ResolveWay._1. InternalValidate flags a mismatch
        /// in either direction.
        /// </summary>
        public const string pInitiator = @"Initiator"; // @"Инициатор";
        public COMPLAINT_INITIATOR Initiator {
            get {
                return ((COMPLAINT_INITIATOR)(this.Fields[pInitiator].Value));
            }
            set {
                this.Fields[pInitiator].Value = value;
            }
        }
        
        public const string pVID_MP = @"VID_MP"; // @"Вид медицинской помощи";
        public V008_MEDICAL_TYPE VID_MP {
            get {
                return ((V008_MEDICAL_TYPE)(this.Fields[pVID_MP].Value));
            }
            set {
                this.Fields[pVID_MP].Value = value;
            }
        }
        
        public const string pPROFILE_MP = @"PROFILE_MP"; // @"Профиль";
        public V002_PROFILE PROFILE_MP {
            get {
                return ((V002_PROFILE)(this.Fields[pPROFILE_MP].Value));
            }
            set {
                this.Fields[pPROFILE_MP].Value = value;
            }
        }
        
        public const string cComplaintItemSais = @"ComplaintItemSais"; // @"Элементы актов, связанные со жалобой";
        public ChildList ComplaintItemSais {
            get {
                return ((ChildList)(this.Fields[cComplaintItemSais]));
            }
        }
        #region Processing children
        #endregion Processing children
        #endregion
        
        /// <summary>
        /// Runs the base initialization first and then defaults Status to 1, which is _Status._1,
        /// the negative outcome for the insured.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            this.Status.Value = 1;
        }
        
        /// <summary>
        /// Получение коллекции параметров, на которые необходимо положиться при валидации объекта.
        /// All parameters must be initialized.
        /// </summary>
        /// <param name="context">Контекст требуемых параметров: валидация, вычисление вычисляемых полей и т.п.</param>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context) {
            // Starts from the base paths. Only for a ValidationContext does it add the values
            // InternalValidate reads, so they are in place before validation runs. Other contexts
            // get the base list unchanged.
            PathsCollection result = base.GetRequiredAttributes(context);
            if ((context is ValidationContext)) {
                result.Add(siaConsiderationDate);
                result.Add(siaRepayDate);
                result.Add(sichResolveWay);
                result.Add(new Path(sipInitiator, COMPLAINT_INITIATOR.siaCode));
                result.Add(siaRepaySum);
                result.Add(sichRepayOrg);
                // Path from this item up to its organization and complaint, across all of the
                // complaint's organizations and down to each item's Priority. It matches the
                // nested loops of the priority check.
                result.Add(new Path(sipComplaintOrganization, COMPLAINT_ORGANIZATION.sipComplaint, COMPLAINT.sicComplaintOrganizations, COMPLAINT_ORGANIZATION.sicComplaintItems, siaPriority));
            }
            return result;
        }
        
        protected override ValidateErrorsCollection InternalValidate(ValidationContext context) {
            // Builds on the base errors. Each rule below adds messages keyed by this object and a
            // step name, and no rule stops the ones after it.
            ValidateErrorsCollection result = base.InternalValidate(context);
            // Applies only when both dates are set, and equal dates pass. For example, a start
            // date five days after the end date puts the same message on both DateBegin and
            // DateEnd.
            if ((!DateBegin.IsNull && (!DateEnd.IsNull && (DateBegin.Value > DateEnd.Value)))) {
                result[this, siaDateBegin] = "Дата начала лечения не может быть больше даты завершения лечения";
                result[this, siaDateEnd] = "Дата начала лечения не может быть больше даты завершения лечения";
            }
            // A repayment dated before the consideration date is flagged on RepayDate only.
            // Same-day values pass, and the check is skipped if either field is empty.
            if ((!ConsiderationDate.IsNull && !RepayDate.IsNull && ConsiderationDate.Value > RepayDate.Value)) {
                result[this, siaRepayDate] = "Дата возврата денежных средств не может быть меньше даты рассмотрения";
            }
            // An Initiator is rejected unless ResolveWay is _ResolveWay._1. An empty ResolveWay
            // counts as not in court.
            if ((Initiator != null && (ResolveWay.IsNull || ResolveWay.Value != _ResolveWay._1))) {
                result[this, sipInitiator] = "Это поле заполняется только в в случаях, разрешенных в судебном порядке";
            }
            // The three repayment fields are all or nothing. The condition is true only for a mix
            // of empty and filled fields, and then each empty one is flagged. For example, if only
            // RepaySum is filled, RepayOrg and RepayDate are flagged.
            if (!(RepayOrg.IsNull && RepayDate.IsNull && RepaySum.IsNull) && 
                    !(!RepayOrg.IsNull && !RepayDate.IsNull && !RepaySum.IsNull)) {
                if (RepayOrg.IsNull) {
                    result[this, sichRepayOrg] = "Это поле должно быть заполнено";
                }
                if (RepayDate.IsNull) {
                    result[this, siaRepayDate] = "При возврате денежных средств дата должна быть указана";
                }
                if (RepaySum.IsNull) {
                    result[this, siaRepaySum] = "Это поле должно быть заполнено";
                }
            }
            // Priority uniqueness is checked only when Priority is set and the item belongs to an
            // organization that has a complaint. The search covers every item of every
            // organization of that complaint.
            if (!Priority.IsNull && ComplaintOrganization != null && ComplaintOrganization.Complaint != null) {
                foreach(COMPLAINT_ORGANIZATION organization in ComplaintOrganization.Complaint.ComplaintOrganizations) {
                    foreach(COMPLAINT_ITEM item in organization.ComplaintItems) {
                        // Comparing primary keys rather than references skips this item even when
                        // the list holds a different instance for it.
                        if (!PrimaryKey.Equals(item.PrimaryKey) && 
                            (Priority.Value == item.Priority.Value)) {
                            result[this, siaPriority] = "Уже существует причина жалобы с таким приоритетом, укажите другой";
                            // break leaves only the inner loop, so the outer loop still visits the
                            // remaining organizations.
                            break;
                        }
                    }
                }
            }
            // Mirror of the earlier Initiator rule: resolution in court with no Initiator is
            // flagged. The two conditions exclude each other, so at most one of them writes to
            // sipInitiator.
            if ((!this.ResolveWay.IsNull && this.ResolveWay.Value == _ResolveWay._1 && Initiator == null )) { 
                result[this, sipInitiator] = "При судебном разрешении обязательно указывать инициатора судебного разбирательства";
            }
            return result;
        }
    }
}
