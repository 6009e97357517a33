using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using GEst.Attributes;
using GEst.Expression;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Объект базы данных: Случай ФСС
    /// </summary>
    [Serializable]
    public class FSS_SLUCH : IESDataObject
    {
        /// <summary>
        /// Название поля: FssSluchID
        /// </summary>
        public const string aFssSluchID = "FssSluchID";
        /// <summary>
        /// Название поля: DL
        /// </summary>
        public const string aDL = "DL";
        /// <summary>
        /// Название поля: MONAIM
        /// </summary>
        public const string aMONAIM = "MONAIM";
        /// <summary>
        /// Название поля: MOADR
        /// </summary>
        public const string aMOADR = "MOADR";
        /// <summary>
        /// Название поля: Status
        /// </summary>
        public const string chStatus = "Status";
        /// <summary>
        /// Название поля: FssZap
        /// </summary>
        public const string pFssZap = "FssZap";
        /// <summary>
        /// Название поля: SchetSluch
        /// </summary>
        public const string pSchetSluch = "SchetSluch";
        /// <summary>
        /// Название поля: InsuredPolicy
        /// </summary>
        public const string pInsuredPolicy = "InsuredPolicy";
        /// <summary>
        /// Название поля: FssPotentialSluchs
        /// </summary>
        public const string cFssPotentialSluchs = "FssPotentialSluchs";
        /// <summary>
        /// Название объекта: Случай ФСС
        /// </summary>
        public const string ObjectDescription = "Случай ФСС";
        /// <summary>
        /// Название сущности: IXRARIX.FSS_SLUCH
        /// </summary>
        public const string _Entity = "IXRARIX.FSS_SLUCH";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public FSS_SLUCH() : base("IXRARIX.FSS_SLUCH") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected FSS_SLUCH(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected FSS_SLUCH(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected FSS_SLUCH(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return FSS_SLUCH for casts in GetInstance and in FSS_POTENTIAL_SLUCH.FssSluch
            // to succeed.
            return new FSS_SLUCH(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName, so the entity name set by the caller is not replaced with _Entity.
            return new FSS_SLUCH(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Код случая ФСС
        /// </summary>
        public GuidField FssSluchID
        {
            // The key is a GuidField even though the summary calls it a string field.
            get { return (GuidField)Fields[aFssSluchID]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Дата получения файла
        /// </summary>
        public DateTimeField DL
        {
            // DL is a date/time field; the cast throws if it is stored under another field type.
            get { return (DateTimeField)Fields[aDL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Код организации с филиалом
        /// </summary>
        public StringField MONAIM
        {
            // MONAIM and MOADR are plain string fields; this class applies no format check to
            // them.
            get { return (StringField)Fields[aMONAIM]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Адрес организации
        /// </summary>
        public StringField MOADR
        {
            get { return (StringField)Fields[aMOADR]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля-выбора: Статус оплаты
        /// </summary>
        public ChoiceField Status
        {
            // Status holds 0, 1 or 2 as listed in _Status; unlike FSS_FILE, this class does not
            // add Status to the required attributes.
            get { return (ChoiceField)Fields[chStatus]; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Запись ФСС
        /// </summary>
        public FSS_ZAP FssZap
        {
            // Back-reference to the owning record; FSS_ZAP lists its cases in FssSluchs.
            get { return (FSS_ZAP)Fields[pFssZap].Value; }
            set { Fields[pFssZap].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Случай СМО
        /// </summary>
        public SCHET_SLUCH SchetSluch
        {
            // The linked case; it is null until set, and candidates for it are kept in
            // FssPotentialSluchs.
            get { return (SCHET_SLUCH)Fields[pSchetSluch].Value; }
            set { Fields[pSchetSluch].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Страховой полис
        /// </summary>
        public INSURED_POLICY InsuredPolicy
        {
            // Null when no policy is linked; callers must check before reading it.
            get { return (INSURED_POLICY)Fields[pInsuredPolicy].Value; }
            set { Fields[pInsuredPolicy].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр списка потомков: Возможные случаи ФСС
        /// </summary>
        public ChildList FssPotentialSluchs
        {
            // Child candidates; each one points back here through FssSluch.
            get { return (ChildList)Fields[cFssPotentialSluchs]; }
        }

        /// <summary>
        /// Возможные значения свойства Status
        /// </summary>
        public static class _Status
        {
            /// <summary>
            /// Codes: 0 
            /// Описание: Не оплачен (из-за фильтра)
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Codes: 1 
            /// Описание: Оплачен полностью
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// Codes: 2 
            /// Описание: Оплачен частично
            /// </summary>
            public const int _2 = 2;
        }

        /// <summary>
        /// Создает новый экземпляр объекта Случай ФСС
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static FSS_SLUCH GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // With isNew false an existing object is returned instead of a new one being made.
                return (FSS_SLUCH)GetInstance(_Entity, isNew);
            }
            else
            {
                // The object is created in the given apartment so that it is handled alongside the
                // caller's other objects.
                return (FSS_SLUCH)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Случай ФСС
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static FSS_SLUCH GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Lookup by stored key; the cast throws if the key belongs to another entity.
                return (FSS_SLUCH)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (FSS_SLUCH)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// Every StepString must match its field-name constant; a mismatch breaks any path built
        /// from it.
        /// </summary>
        public static readonly StepString siaFssSluchID = new StepString("FssSluchID");
        public static readonly StepString siaDL = new StepString("DL");
        public static readonly StepString siaMONAIM = new StepString("MONAIM");
        public static readonly StepString siaMOADR = new StepString("MOADR");
        public static readonly StepString sichStatus = new StepString("Status");
        public static readonly StepString sipFssZap = new StepString("FssZap");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
        public static readonly StepString sipInsuredPolicy = new StepString("InsuredPolicy");
        public static readonly StepString sicFssPotentialSluchs = new StepString("FssPotentialSluchs");
    }
}
