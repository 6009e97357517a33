/*
 * Defines a data object for cancelling registration actions, with its values held in the inherited
 * Fields collection under the string keys declared first. Typed properties fetch and cast those
 * fields by key. The Insured and Mo references are read and written through the field's Value. The
 * static GetInstance overloads obtain an instance for the _Entity name through either the
 * inherited lookup or a supplied Apartment, and the KernelGetObject overrides let the base create
 * objects of this concrete class. The Initialize override calls the base implementation and then
 * fills in the creation time and default choice values.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Отмена регистрационных действий
    /// </summary>
    [Serializable]
    public class CANCEL_ATTACHMENT_INFO : IESDataObject
    {
        // Имена полей, для ссылки
        public const string aDocDate = "DocDate";
        /// <summary>
        /// Keys into Fields, one per stored field, used by the typed properties below. The a, ch
        /// and p prefixes mark plain fields, choice fields and references to other entities.
        /// </summary>
        public const string aArea = "Area";
        public const string aCode = "Code";
        public const string aAttachDate = "AttachDate";
        public const string aRequestDate = "RequestDate";
        public const string aRequestNumber = "RequestNumber";
        public const string aCancelAttachmentInfoID = "CancelAttachmentInfoID";
        public const string aDateCreate = "DateCreate";
        public const string aMisAttachmentID = "MisAttachmentID";
        public const string aDocNumber = "DocNumber";
        public const string aWeltelinID = "WeltelinID";
        /// <summary>
        /// Choice field key with its allowed integers in _AttacmentType. Its spelling is shared
        /// with the AttacmentType property and sichAttacmentType.
        /// </summary>
        public const string chAttacmentType = "AttacmentType";
        /// <summary>
        /// Тип объекта
        /// </summary>
        public const string chMoType = "MoType";
        /// <summary>
        /// Вид документа
        /// </summary>
        public const string chCause = "Cause";
        /// <summary>
        /// Reference keys. Their properties exchange the referenced entity through the field's
        /// Value instead of exposing the field.
        /// </summary>
        public const string pInsured = "Insured";
        public const string pMo = "Mo";
        public const string ObjectDescription = "Отмена регистрационных действий";
        /// <summary>
        /// Entity name that the public constructor passes to the base and both GetInstance
        /// overloads use to request this type.
        /// </summary>
        public const string _Entity = "IES.CANCEL_ATTACHMENT_INFO";

        // Конструкторы

        public CANCEL_ATTACHMENT_INFO() : base(_Entity) { }

        /// <summary>
        /// Lets the parameterless KernelGetObject create another object under the current DataName.
        /// </summary>
        protected CANCEL_ATTACHMENT_INFO(string DataName) : base(DataName) { }

        /// <summary>
        /// Serves the KernelGetObject overload that takes a description, an apartment and a primary
        /// key value.
        /// </summary>
        protected CANCEL_ATTACHMENT_INFO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Forwards serialized data to the base constructor so the [Serializable] class can be
        /// rebuilt.
        /// </summary>
        protected CANCEL_ATTACHMENT_INFO(SerializationInfo info, StreamingContext context) : base(info, context) { }

        // Методы
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new CANCEL_ATTACHMENT_INFO(od, apartment, pkValue);

        /// <summary>
        /// Both overrides create this exact class, so a derived class must override them again to
        /// get instances of its own type.
        /// </summary>
        protected override BaseObject KernelGetObject() => new CANCEL_ATTACHMENT_INFO(DataName);

        // Поля
        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTimeField DocDate
        {
            // Each property looks up its field by key on every access and casts it. A field of
            // another type under the key makes the cast throw InvalidCastException.
            get => (DateTimeField)Fields[aDocDate];
        }
        /// <summary>
        /// Код субъекта РФ
        /// </summary>
        public IntField Area
        {
            get => (IntField)Fields[aArea];
        }
        /// <summary>
        /// Код подразделения
        /// </summary>
        public StringField Code
        {
            get => (StringField)Fields[aCode];
        }
        /// <summary>
        /// Дата прикрепления застрахованных лиц (ДАТАПРИКР)
        /// </summary>
        public DateTimeField AttachDate
        {
            get => (DateTimeField)Fields[aAttachDate];
        }
        /// <summary>
        /// Дата заявления о выборе СМО (ДАТАЗАЯВЛД)
        /// </summary>
        public DateTimeField RequestDate
        {
            get => (DateTimeField)Fields[aRequestDate];
        }
        /// <summary>
        /// Номер заявления о выборе СМО (НОМЕРЗАЯВЛД)
        /// </summary>
        public StringField RequestNumber
        {
            get => (StringField)Fields[aRequestNumber];
        }
        /// <summary>
        /// Идентификатор аннулирования
        /// </summary>
        public GuidField CancelAttachmentInfoID
        {
            get => (GuidField)Fields[aCancelAttachmentInfoID];
        }
        /// <summary>
        /// Дата создания записи (DATACREATE)
        /// </summary>
        public DateTimeField DateCreate
        {
            get => (DateTimeField)Fields[aDateCreate];
        }
        /// <summary>
        /// Идентификатор СМО (ММИФ)
        /// </summary>
        public StringField MisAttachmentID
        {
            get => (StringField)Fields[aMisAttachmentID];
        }
        /// <summary>
        /// Номер документа
        /// </summary>
        public StringField DocNumber
        {
            get => (StringField)Fields[aDocNumber];
        }
        /// <summary>
        /// Код ФИАС
        /// </summary>
        public StringField WeltelinID
        {
            get => (StringField)Fields[aWeltelinID];
        }
        /// <summary>
        /// Тип прикрепления (Тип записи) (TYPEREC)
        /// </summary>
        public ChoiceField AttacmentType
        {
            get => (ChoiceField)Fields[chAttacmentType];
        }
        /// <summary>
        /// Тип объекта
        /// </summary>
        public ChoiceField MoType
        {
            get => (ChoiceField)Fields[chMoType];
        }
        /// <summary>
        /// Вид документа
        /// </summary>
        public ChoiceField Cause
        {
            get => (ChoiceField)Fields[chCause];
        }
        /// <summary>
        /// Застрахованный
        /// </summary>
        public INSURED Insured { get => (INSURED)Fields[pInsured].Value; set => Fields[pInsured].Value = value; }
        /// <summary>
        /// Учреждение
        /// </summary>
        public F003_MO Mo { get => (F003_MO)Fields[pMo].Value; set => Fields[pMo].Value = value; }

        // Выражения
        public static readonly StepString siaDocDate = new StepString("DocDate");
        /// <summary>
        /// The expressions repeat the key literals instead of referencing the constants, so a
        /// renamed field needs both its constant and its StepString updated.
        /// </summary>
        public static readonly StepString siaArea = new StepString("Area");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString siaAttachDate = new StepString("AttachDate");
        public static readonly StepString siaRequestDate = new StepString("RequestDate");
        public static readonly StepString siaRequestNumber = new StepString("RequestNumber");
        public static readonly StepString siaCancelAttachmentInfoID = new StepString("CancelAttachmentInfoID");
        public static readonly StepString siaDateCreate = new StepString("DateCreate");
        public static readonly StepString siaMisAttachmentID = new StepString("MisAttachmentID");
        public static readonly StepString siaDocNumber = new StepString("DocNumber");
        public static readonly StepString siaWeltelinID = new StepString("WeltelinID");
        public static readonly StepString sichAttacmentType = new StepString("AttacmentType");
        public static readonly StepString sichMoType = new StepString("MoType");
        public static readonly StepString sichCause = new StepString("Cause");
        public static readonly StepString sipInsured = new StepString("Insured");
        public static readonly StepString sipMo = new StepString("Mo");

        // Константы
        public static class _AttacmentType
        {
            /// <summary>
            /// Two AttacmentType options, 0 and 1. Initialize picks 0.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        public static class _MoType
        {
            /// <summary>
            /// Three MoType options, 0 to 2. Initialize picks 0.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        public static class _Cause
        {
            /// <summary>
            /// Five Cause options, 0 to 4, one more than the history entity's Cause. Initialize
            /// picks 2.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }

        // Экземпляр объекта
        public static CANCEL_ATTACHMENT_INFO GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Without an apartment, the inherited static GetInstance resolves _Entity; otherwise
            // the given apartment does. isNew is passed through. The result is cast to this class,
            // and a returned object of another type throws InvalidCastException.
            if (apartment == null)
                return (CANCEL_ATTACHMENT_INFO)GetInstance(_Entity, isNew);
            else
                return (CANCEL_ATTACHMENT_INFO)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Primary-key variant with the same branching. A bool argument binds to the isNew overload
        /// above, since bool matches it better than object, so a bool key would not reach this
        /// method.
        /// </summary>
        public static CANCEL_ATTACHMENT_INFO GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (CANCEL_ATTACHMENT_INFO)GetInstance(_Entity, primaryKey);
            else
                return (CANCEL_ATTACHMENT_INFO)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Выполняет действие при объявлении объекта.
        /// </summary>
        protected override void Initialize()
        {
            // The base runs first, so the defaults below overwrite anything it assigned to the
            // same fields.
            base.Initialize();

            // DateTime.Now is the machine's local time, not UTC, taken when Initialize runs.
            DateCreate.Value = DateTime.Now;
            // Literal 0 equals _AttacmentType._0. It is written as a number, so it must be kept in
            // step with that constant by hand.
            AttacmentType.Value = 0;
            // Literal 2 equals _Cause._2, inside this entity's 0 to 4 range for Cause.
            Cause.Value = 2;
            // Literal 0 equals _MoType._0, the first of the three MoType options.
            MoType.Value = 0;
        }
    }
}
