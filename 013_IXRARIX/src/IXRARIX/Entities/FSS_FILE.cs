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
    /// Объект базы данных: Файл от ФСС
    /// </summary>
    [Serializable]
    public class FSS_FILE : FILE
    {
        /// <summary>
        /// Название поля: KPS_NUM
        /// </summary>
        public const string aKPS_NUM = "KPS_NUM";
        /// <summary>
        /// Название поля: NFSS
        /// </summary>
        public const string aNFSS = "NFSS";
        /// <summary>
        /// Название поля: CloseDate
        /// </summary>
        public const string aCloseDate = "CloseDate";
        /// <summary>
        /// Название поля: LoadDate
        /// </summary>
        public const string aLoadDate = "LoadDate";
        /// <summary>
        /// Название поля: LoadTime
        /// </summary>
        public const string aLoadTime = "LoadTime";
        /// <summary>
        /// Название поля: Status
        /// </summary>
        public const string chStatus = "Status";
        /// <summary>
        /// Название поля: Users
        /// </summary>
        public const string pUsers = "Users";
        /// <summary>
        /// Название поля: FssZaps
        /// </summary>
        public const string cFssZaps = "FssZaps";
        /// <summary>
        /// Название объекта: Файл от ФСС
        /// </summary>
        public const string ObjectDescription = "Файл от ФСС";
        /// <summary>
        /// Название сущности: IXRARIX.FSS_FILE
        /// </summary>
        public const string _Entity = "IXRARIX.FSS_FILE";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public FSS_FILE() : base("IXRARIX.FSS_FILE") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected FSS_FILE(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected FSS_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected FSS_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Must return FSS_FILE so that FSS_FILE casts in GetInstance and FssZap.FssFile
            // succeed.
            return new FSS_FILE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Keeps the current DataName, so subclasses created through the string constructor
            // keep their own entity name.
            return new FSS_FILE(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр целочисленного поля: Номер записи в КПС
        /// </summary>
        public IntField KPS_NUM
        {
            // KPS_NUM must be stored as an int field; another field type makes this cast throw.
            get { return (IntField)Fields[aKPS_NUM]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Указывается номер в реестре документовв СМО
        /// </summary>
        public StringField NFSS
        {
            get { return (StringField)Fields[aNFSS]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Указывается дата закрытия отчетного периода
        /// </summary>
        public DateTimeField CloseDate
        {
            // CloseDate, LoadDate and LoadTime are all DateTimeField, so date and time are held in
            // separate fields that each carry a full DateTime.
            get { return (DateTimeField)Fields[aCloseDate]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Дата создания файла
        /// </summary>
        public DateTimeField LoadDate
        {
            get { return (DateTimeField)Fields[aLoadDate]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля даты и времени: Время создания файла
        /// </summary>
        public DateTimeField LoadTime
        {
            get { return (DateTimeField)Fields[aLoadTime]; }
        }

        /// <summary>
        /// Свойство: Экземпляр поля-выбора: Статус
        /// </summary>
        public ChoiceField Status
        {
            // Status holds an int code; the valid values are the constants in _Status: 0 and 1.
            get { return (ChoiceField)Fields[chStatus]; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Пользователь, создавший документ
        /// </summary>
        public USERS Users
        {
            // Returns null when no user is linked; callers must check before use.
            get { return (USERS)Fields[pUsers].Value; }
            set { Fields[pUsers].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр списка потомков: Записи
        /// </summary>
        public ChildList FssZaps
        {
            // Child records of this file; each FSS_ZAP points back here through its FssFile
            // reference.
            get { return (ChildList)Fields[cFssZaps]; }
        }

        /// <summary>
        /// Возможные значения свойства Status
        /// </summary>
        public static class _Status
        {
            /// <summary>
            /// Codes: 0 
            /// Описание: Открыт
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Codes: 1 
            /// Описание: Закрыт
            /// </summary>
            public const int _1 = 1;
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл от ФСС
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static FSS_FILE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Without an apartment the static base registry is used; with isNew false an
                // existing object is returned instead of a new one.
                return (FSS_FILE)GetInstance(_Entity, isNew);
            }
            else
            {
                // The apartment overload keeps the object in the caller's apartment, so it is
                // handled together with the caller's other objects there.
                return (FSS_FILE)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Файл от ФСС
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static FSS_FILE GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // Lookup by primary key; the cast throws InvalidCastException if the stored entity
                // is not an FSS_FILE.
                return (FSS_FILE)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (FSS_FILE)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// Метод создает путь к атрибутам, отвечающим за обязательность заполнения
        /// </summary>
        /// <returns>Коллекция путей к этим атрибутам</returns>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Starts from the base FILE rules so that required attributes inherited from FILE are
            // kept.
            PathsCollection result = base.GetRequiredAttributes(context);
            // Status is made required only in a CommandValidationContext; in other validation
            // contexts it may stay empty.
            if (context is CommandValidationContext)
            {
                // The path is rooted at this entity with StepAs and then steps to Status through
                // sichStatus, which must stay in sync with chStatus.
                result.Add(new Path(new ILexem[]{
					new StepAs(_Entity),
                	sichStatus
				}));
            }
            // When the context check fails, only the inherited required paths are returned.
            return result;
        }

        /// <summary>
        /// These path steps repeat the field-name constants; renaming a field without updating its
        /// StepString breaks paths such as the required Status path above.
        /// </summary>
        public static readonly StepString siaKPS_NUM = new StepString("KPS_NUM");
        public static readonly StepString siaNFSS = new StepString("NFSS");
        public static readonly StepString siaCloseDate = new StepString("CloseDate");
        public static readonly StepString siaLoadDate = new StepString("LoadDate");
        public static readonly StepString siaLoadTime = new StepString("LoadTime");
        public static readonly StepString sichStatus = new StepString("Status");
        public static readonly StepString sipUsers = new StepString("Users");
        public static readonly StepString sicFssZaps = new StepString("FssZaps");
    }
}
