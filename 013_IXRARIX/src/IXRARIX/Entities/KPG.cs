using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.KPG

    /// <summary>
    /// Классификатор КПГ
    /// </summary>
    [Serializable]
    public class KPG : IESDataObject
    {
        #region Имена полей объекта IXRARIX.KPG

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aKpgID = "KpgID";

        /// <summary>
        /// Код
        /// (Код)
        /// (Уникальный идентификатор)
        /// </summary>
        public const string aCode = "Code";

        /// <summary>
        /// Наименование
        /// (Наименование)
        /// </summary>
        public const string aName = "Name";

        /// <summary>
        /// По первому году
        /// (По первому году)
        /// </summary>
        public const string aDay1 = "Day1";

        /// <summary>
        /// По второму году
        /// (По второму году)
        /// </summary>
        public const string aDay2 = "Day2";

        /// <summary>
        /// По третьему году
        /// (По третьему году)
        /// </summary>
        public const string aDay3 = "Day3";

        /// <summary>
        /// По четвертому году
        /// (По четвертому году)
        /// </summary>
        public const string aDay4 = "Day4";
        #endregion

        #region Имена дочерних объектов объекта IXRARIX.KPG

        /// <summary>
        /// Возможные сообщения
        /// (Возможные сообщения)
        /// </summary>
        public const string cMess = "Mess";
        #endregion

        #region Описание объекта IXRARIX.KPG

        /// <summary>
        /// Описание объекта IES.KPG
        /// </summary>
        public const string ObjectDescription = "Классификатор КПГ";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.KPG
        /// </summary>
        public const string _Entity = "IES.KPG";

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public KPG()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected KPG(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected KPG(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected KPG(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Метод создания нового экземпляра объекта с параметрами.
        /// </summary>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяющий те же данные.</param>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Used by the framework to create an instance bound to a given description, apartment
            // and primary key. Returning a different type here would break the KPG casts in both
            // GetInstance overloads.
            return new KPG(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Passes this instance's DataName rather than _Entity, so an object created through
            // the protected DataName constructor yields copies with the same description name.
            return new KPG(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.KPG

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField KpgID
        {
            // Each accessor casts the entry from Fields to a concrete field type. If the object
            // description declares KpgID with another field type, this cast throws
            // InvalidCastException at runtime.
            get { return (GuidField)Fields[aKpgID]; }
        }
        /// <summary>
        /// Код
        /// (Код)
        /// (Уникальный идентификатор)
        /// </summary>
        public IntField Code
        {
            // Code is read as IntField here, while MES.Code is a StringField. The two key spaces
            // differ even though both constants are named "Code".
            get { return (IntField)Fields[aCode]; }
        }
        /// <summary>
        /// Наименование
        /// (Наименование)
        /// </summary>
        public StringField Name
        {
            get { return (StringField)Fields[aName]; }
        }
        /// <summary>
        /// По первому году
        /// (По первому году)
        /// </summary>
        public IntField Day1
        {
            // Day1 to Day4 follow the same pattern and are stored as separate integer fields, one
            // per year. Adding a fifth year needs a new constant, accessor and StepString.
            get { return (IntField)Fields[aDay1]; }
        }
        /// <summary>
        /// По второму году
        /// (По второму году)
        /// </summary>
        public IntField Day2
        {
            get { return (IntField)Fields[aDay2]; }
        }
        /// <summary>
        /// По третьему году
        /// (По третьему году)
        /// </summary>
        public IntField Day3
        {
            get { return (IntField)Fields[aDay3]; }
        }
        /// <summary>
        /// По четвертому году
        /// (По четвертому году)
        /// </summary>
        public IntField Day4
        {
            get { return (IntField)Fields[aDay4]; }
        }
        #endregion

        #region Блок описания дочерних объектов объекта IXRARIX.KPG

        /// <summary>
        /// Возможные сообщения
        /// (Возможные сообщения)
        /// </summary>
        public ChildList Mess
        {
            // Mess is a child list, not a scalar field, yet it is read from the same Fields
            // collection under the cMess key, so that key must stay distinct from all field names.
            get { return (ChildList)Fields[cMess]; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static KPG GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static BaseObject factory is used. Otherwise the instance
            // is created inside the given apartment, which then manages it.
            if (apartment == null)
                return (KPG)BaseObject.GetInstance(KPG._Entity, isNew);
            else
                return (KPG)apartment.GetInstance(KPG._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта КПГ.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий КПГ.</returns>
        public static KPG GetInstance(object primaryKey, Apartment apartment = null)
        {
            // This overload differs from the bool one only by parameter type. A boolean primary
            // key would bind to the isNew overload, so primaryKey must not be a bool.
            if (apartment == null)
                return (KPG)BaseObject.GetInstance(KPG._Entity, primaryKey);
            else
                return (KPG)apartment.GetInstance(KPG._Entity, primaryKey);
        }

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.KPG

        /// <summary>
        /// Содержит информацию о поле KpgID объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaKpgID = new StepString("KpgID");

        /// <summary>
        /// Содержит информацию о поле Code объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaCode = new StepString("Code");

        /// <summary>
        /// Содержит информацию о поле Name объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaName = new StepString("Name");

        /// <summary>
        /// Содержит информацию о поле Day1 объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaDay1 = new StepString("Day1");

        /// <summary>
        /// Содержит информацию о поле Day2 объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaDay2 = new StepString("Day2");

        /// <summary>
        /// Содержит информацию о поле Day3 объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaDay3 = new StepString("Day3");

        /// <summary>
        /// Содержит информацию о поле Day4 объекта IES.KPG с типом поля StepString
        /// </summary>
        public static readonly StepString siaDay4 = new StepString("Day4");
        #endregion

        #region Набор строковых идентификаторов дочерних объектов для базовых объекта IXRARIX.KPG

        /// <summary>
        /// Содержит информацию о дочернем объекте Mess объекта IES.KPG
        /// </summary>
        public static readonly StepString sicMess = new StepString("Mess");
        #endregion
    }
    #endregion
}
