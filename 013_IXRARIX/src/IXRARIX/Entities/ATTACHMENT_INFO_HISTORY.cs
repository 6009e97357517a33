/*
 * Describes one history entry of attachment information as a data object whose values live in the
 * inherited Fields collection, keyed by the string constants declared first. Scalar and choice
 * properties return the typed field object found under their key. The four reference properties
 * instead read and write the referenced entity through that field's Value. Instances come from the
 * static GetInstance overloads, which ask either the inherited lookup or a given Apartment for the
 * entity named by _Entity and cast the result back to this class. The KernelGetObject overrides
 * let the base create new objects of this concrete type.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Информация о прикреплении - история изменений
    /// </summary>
    [Serializable]
    public class ATTACHMENT_INFO_HISTORY : IESDataObject
    {
        // Имена полей, для ссылки
        public const string aAttachmentInfoID = "AttachmentInfoID";
        /// <summary>
        /// Together with the key above, these name the stored fields, and each typed property below
        /// indexes Fields with one of them. The a, ch and p prefixes separate plain fields, choice
        /// fields and references to other entities.
        /// </summary>
        public const string aArea = "Area";
        public const string aCode = "Code";
        public const string aAttachDate = "AttachDate";
        public const string aRequestDate = "RequestDate";
        public const string aRequestNumber = "RequestNumber";
        public const string aDateCreate = "DateCreate";
        public const string aMisAttachmentID = "MisAttachmentID";
        public const string aHistoryID = "HistoryID";
        /// <summary>
        /// Choice field key whose allowed integers are listed in the nested _AttacmentType class.
        /// The spelling is part of the key and is repeated in the AttacmentType property and in
        /// sichAttacmentType.
        /// </summary>
        public const string chAttacmentType = "AttacmentType";
        /// <summary>
        /// Тип объекта
        /// </summary>
        public const string chMoType = "MoType";
        /// <summary>
        /// Причина
        /// </summary>
        public const string chCause = "Cause";
        /// <summary>
        /// Keys for references to other entities. Their properties get and set the referenced
        /// object through the field's Value rather than returning the field itself.
        /// </summary>
        public const string pInsured = "Insured";
        public const string pMo = "Mo";
        public const string pChangeType = "ChangeType";
        public const string pChangeset = "Changeset";
        /// <summary>
        /// Human-readable name of the entity, the same text as the class summary.
        /// </summary>
        public const string ObjectDescription = "Информация о прикреплении - история изменений";
        /// <summary>
        /// Entity name handed to the base by the public constructor and used by both GetInstance
        /// overloads to pick this type, so changing it changes which entity those calls request.
        /// </summary>
        public const string _Entity = "IES.ATTACHMENT_INFO_HISTORY";

        // Конструкторы

        public ATTACHMENT_INFO_HISTORY() : base(_Entity) { }

        /// <summary>
        /// Used by the parameterless KernelGetObject to build another object under the current
        /// object's DataName.
        /// </summary>
        protected ATTACHMENT_INFO_HISTORY(string DataName) : base(DataName) { }

        /// <summary>
        /// Used by the KernelGetObject overload that receives a description, an apartment and a
        /// primary key value.
        /// </summary>
        protected ATTACHMENT_INFO_HISTORY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Passes serialized data to the base so the [Serializable] type can be rebuilt through the
        /// base's serialization path.
        /// </summary>
        protected ATTACHMENT_INFO_HISTORY(SerializationInfo info, StreamingContext context) : base(info, context) { }

        // Методы
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) => new ATTACHMENT_INFO_HISTORY(od, apartment, pkValue);

        /// <summary>
        /// Both overrides construct this exact class. A subclass that does not override them again
        /// would get ATTACHMENT_INFO_HISTORY objects, not its own type, from the base's creation
        /// path.
        /// </summary>
        protected override BaseObject KernelGetObject() => new ATTACHMENT_INFO_HISTORY(DataName);

        // Поля
        /// <summary>
        /// Информация о прикреплении
        /// </summary>
        public GuidField AttachmentInfoID
        {
            // Each field property looks the field up by key on every call and casts it. If the
            // field stored under that key is of another type, the cast throws
            // InvalidCastException.
            get => (GuidField)Fields[aAttachmentInfoID];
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
        /// Порядковый номер записи (ROWNUMBER)
        /// </summary>
        public IntField HistoryID
        {
            get => (IntField)Fields[aHistoryID];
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
        /// Причина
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
        /// <summary>
        /// Тип изменения объекта
        /// </summary>
        public ENUMS ChangeType { get => (ENUMS)Fields[pChangeType].Value; set => Fields[pChangeType].Value = value; }
        /// <summary>
        /// Набор изменений относительно предыдущего объекта
        /// </summary>
        public CHANGESET Changeset { get => (CHANGESET)Fields[pChangeset].Value; set => Fields[pChangeset].Value = value; }

        // Выражения
        public static readonly StepString siaAttachmentInfoID = new StepString("AttachmentInfoID");
        /// <summary>
        /// These expressions repeat the field-name literals instead of reusing the constants above,
        /// so renaming a field means updating both the constant and its StepString.
        /// </summary>
        public static readonly StepString siaArea = new StepString("Area");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString siaAttachDate = new StepString("AttachDate");
        public static readonly StepString siaRequestDate = new StepString("RequestDate");
        public static readonly StepString siaRequestNumber = new StepString("RequestNumber");
        public static readonly StepString siaDateCreate = new StepString("DateCreate");
        public static readonly StepString siaMisAttachmentID = new StepString("MisAttachmentID");
        public static readonly StepString siaHistoryID = new StepString("HistoryID");
        public static readonly StepString sichAttacmentType = new StepString("AttacmentType");
        public static readonly StepString sichMoType = new StepString("MoType");
        public static readonly StepString sichCause = new StepString("Cause");
        public static readonly StepString sipInsured = new StepString("Insured");
        public static readonly StepString sipMo = new StepString("Mo");
        public static readonly StepString sipChangeType = new StepString("ChangeType");
        public static readonly StepString sipChangeset = new StepString("Changeset");

        // Константы
        public static class _AttacmentType
        {
            /// <summary>
            /// Integer values of the AttacmentType choice field: two options, 0 and 1.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
        }

        public static class _MoType
        {
            /// <summary>
            /// Three MoType options, 0 to 2.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
        }

        public static class _Cause
        {
            /// <summary>
            /// Four Cause options, 0 to 3. The cancellation entity's Cause has one more, up to 4.
            /// </summary>
            public const int _0 = 0;
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
        }

        // Экземпляр объекта
        public static ATTACHMENT_INFO_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Without an apartment, the inherited static GetInstance resolves the entity by name;
            // otherwise the apartment does. isNew is passed through unchanged. Either result is
            // cast to this class, which throws InvalidCastException if the returned object is of
            // another type.
            if (apartment == null)
                return (ATTACHMENT_INFO_HISTORY)GetInstance(_Entity, isNew);
            else
                return (ATTACHMENT_INFO_HISTORY)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Same branching, but by primary key. A bool argument binds to the isNew overload, because
        /// bool is a better match than object. A key that is itself a bool would therefore be taken
        /// as isNew.
        /// </summary>
        public static ATTACHMENT_INFO_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
                return (ATTACHMENT_INFO_HISTORY)GetInstance(_Entity, primaryKey);
            else
                return (ATTACHMENT_INFO_HISTORY)apartment.GetInstance(_Entity, primaryKey);
        }
    }
}
