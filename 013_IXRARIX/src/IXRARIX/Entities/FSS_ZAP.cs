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
    /// Объект базы данных: Запись ФСС
    /// </summary>
    [Serializable]
    public class FSS_ZAP : IESDataObject
    {
        /// <summary>
        /// Название поля: FssZapID
        /// </summary>
        public const string aFssZapID = "FssZapID";
        /// <summary>
        /// Название поля: FAM
        /// </summary>
        public const string aFAM = "FAM";
        /// <summary>
        /// Название поля: IM
        /// </summary>
        public const string aIM = "IM";
        /// <summary>
        /// Название поля: OT
        /// </summary>
        public const string aOT = "OT";
        /// <summary>
        /// Название поля: DR
        /// </summary>
        public const string aDR = "DR";
        /// <summary>
        /// Название поля: SUDL
        /// </summary>
        public const string aSUDL = "SUDL";
        /// <summary>
        /// Название поля: NUDL
        /// </summary>
        public const string aNUDL = "NUDL";
        /// <summary>
        /// Название поля: DUDL
        /// </summary>
        public const string aDUDL = "DUDL";
        /// <summary>
        /// Название поля: VUDL
        /// </summary>
        public const string aVUDL = "VUDL";
        /// <summary>
        /// Название поля: DS
        /// </summary>
        public const string aDS = "DS";
        /// <summary>
        /// Название поля: STRAH
        /// </summary>
        public const string aSTRAH = "STRAH";
        /// <summary>
        /// Название поля: DIAG
        /// </summary>
        public const string aDIAG = "DIAG";
        /// <summary>
        /// Название поля: FssFile
        /// </summary>
        public const string pFssFile = "FssFile";
        /// <summary>
        /// Название поля: FssSluchs
        /// </summary>
        public const string cFssSluchs = "FssSluchs";
        /// <summary>
        /// Название объекта: Запись ФСС
        /// </summary>
        public const string ObjectDescription = "Запись ФСС";
        /// <summary>
        /// Название сущности: IXRARIX.FSS_ZAP
        /// </summary>
        public const string _Entity = "IXRARIX.FSS_ZAP";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public FSS_ZAP() : base("IXRARIX.FSS_ZAP") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected FSS_ZAP(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected FSS_ZAP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected FSS_ZAP(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return FSS_ZAP so that GetInstance and FSS_SLUCH.FssZap can cast the result.
            return new FSS_ZAP(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Keeps the given DataName rather than forcing _Entity.
            return new FSS_ZAP(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Код записи ФСС
        /// </summary>
        public GuidField FssZapID
        {
            // A GuidField, although the summary calls it a string field; the cast depends on the
            // stored type.
            get { return (GuidField)Fields[aFssZapID]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Фамилия застрахованного
        /// </summary>
        public StringField FAM
        {
            // FAM, IM and OT are stored as separate string fields; nothing here joins them or
            // requires any of them.
            get { return (StringField)Fields[aFAM]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Имя застрахованного
        /// </summary>
        public StringField IM
        {
            get { return (StringField)Fields[aIM]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Отчество застрахованного
        /// </summary>
        public StringField OT
        {
            get { return (StringField)Fields[aOT]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Дата рождения
        /// </summary>
        public DateTimeField DR
        {
            // DR, DUDL and DS are DateTimeField; a field stored under a different type makes the
            // cast throw.
            get { return (DateTimeField)Fields[aDR]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Серия удостоверения личности
        /// </summary>
        public StringField SUDL
        {
            // SUDL, NUDL and VUDL are string fields; this class does not check their format.
            get { return (StringField)Fields[aSUDL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Номер удостоверения личности
        /// </summary>
        public StringField NUDL
        {
            get { return (StringField)Fields[aNUDL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Дата выдачи
        /// </summary>
        public DateTimeField DUDL
        {
            get { return (DateTimeField)Fields[aDUDL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Вид удостоверения
        /// </summary>
        public StringField VUDL
        {
            get { return (StringField)Fields[aVUDL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Дата последнего изменения
        /// </summary>
        public DateTimeField DS
        {
            get { return (DateTimeField)Fields[aDS]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Номер полиса
        /// </summary>
        public StringField STRAH
        {
            // The policy number is stored as text here; the FSS_SLUCH.InsuredPolicy link is a
            // separate field.
            get { return (StringField)Fields[aSTRAH]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Жалоба / Диагноз
        /// </summary>
        public StringField DIAG
        {
            // DIAG is free text; this class sets no length or format rule for it.
            get { return (StringField)Fields[aDIAG]; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Файл от ФСС
        /// </summary>
        public FSS_FILE FssFile
        {
            // Reference to the owning file; FSS_FILE lists its records in FssZaps.
            get { return (FSS_FILE)Fields[pFssFile].Value; }
            set { Fields[pFssFile].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр списка потомков: Случаи ФСС
        /// </summary>
        public ChildList FssSluchs
        {
            // Child cases of this record; each FSS_SLUCH points back here through FssZap.
            get { return (ChildList)Fields[cFssSluchs]; }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Запись ФСС
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static FSS_ZAP GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Without an apartment the static base registry is used; with isNew false an
                // earlier object is returned.
                return (FSS_ZAP)GetInstance(_Entity, isNew);
            }
            else
            {
                // The apartment overload keeps the object in the caller's apartment.
                return (FSS_ZAP)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Запись ФСС
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static FSS_ZAP GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Lookup by primary key; the cast throws if the stored object is not an FSS_ZAP.
                return (FSS_ZAP)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (FSS_ZAP)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// These path-step texts must stay in sync with the field-name constants above.
        /// </summary>
        public static readonly StepString siaFssZapID = new StepString("FssZapID");
        public static readonly StepString siaFAM = new StepString("FAM");
        public static readonly StepString siaIM = new StepString("IM");
        public static readonly StepString siaOT = new StepString("OT");
        public static readonly StepString siaDR = new StepString("DR");
        public static readonly StepString siaSUDL = new StepString("SUDL");
        public static readonly StepString siaNUDL = new StepString("NUDL");
        public static readonly StepString siaDUDL = new StepString("DUDL");
        public static readonly StepString siaVUDL = new StepString("VUDL");
        public static readonly StepString siaDS = new StepString("DS");
        public static readonly StepString siaSTRAH = new StepString("STRAH");
        public static readonly StepString siaDIAG = new StepString("DIAG");
        public static readonly StepString sipFssFile = new StepString("FssFile");
        public static readonly StepString sicFssSluchs = new StepString("FssSluchs");
    }
}
