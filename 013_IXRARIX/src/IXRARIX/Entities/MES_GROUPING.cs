using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.MES_GROUPING

    /// <summary>
    /// Группировка КСГ
    /// </summary>
    [Serializable]
    public class MES_GROUPING : IESDataObject
    {
        #region Имена полей объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aMesGroupingID = "MesGroupingID";

        /// <summary>
        /// 
        /// (Код)
        /// </summary>
        public const string aMkbCode = "MkbCode";

        /// <summary>
        /// Сопутствующие диагнозы
        /// (Сопутствующие диагнозы)
        /// </summary>
        public const string aSur = "Sur";

        /// <summary>
        /// MKB
        /// (Группа маркеров тяжести №1)
        /// </summary>
        public const string aMkbCode2 = "MkbCode2";

        /// <summary>
        /// Возраст
        /// (Возраст)
        /// </summary>
        public const string chAge = "Age";

        /// <summary>
        /// Пол
        /// (Пол)
        /// </summary>
        public const string chSex = "Sex";

        /// <summary>
        /// Длительность
        /// (Длительность)
        /// </summary>
        public const string chLos = "Los";
        #endregion

        #region Имена связей объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public const string pMes = "Mes";
        #endregion

        #region Описание объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// Описание объекта IES.MES_GROUPING
        /// </summary>
        public const string ObjectDescription = "Группировка КСГ";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.MES_GROUPING
        /// </summary>
        public const string _Entity = "IES.MES_GROUPING";

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public MES_GROUPING()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected MES_GROUPING(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected MES_GROUPING(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected MES_GROUPING(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Instances are created as MES_GROUPING, and GetInstance casts them back to that type.
            return new MES_GROUPING(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName so copies share the description name of the source object.
            return new MES_GROUPING(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField MesGroupingID
        {
            get { return (GuidField)Fields[aMesGroupingID]; }
        }
        /// <summary>
        /// 
        /// (Код)
        /// </summary>
        public StringField MkbCode
        {
            // MkbCode, Sur and MkbCode2 are plain strings, so nothing here validates them against
            // the MKB reference book.
            get { return (StringField)Fields[aMkbCode]; }
        }
        /// <summary>
        /// Сопутствующие диагнозы
        /// (Сопутствующие диагнозы)
        /// </summary>
        public StringField Sur
        {
            get { return (StringField)Fields[aSur]; }
        }
        /// <summary>
        /// MKB
        /// (Группа маркеров тяжести №1)
        /// </summary>
        public StringField MkbCode2
        {
            get { return (StringField)Fields[aMkbCode2]; }
        }
        /// <summary>
        /// Возраст
        /// (Возраст)
        /// </summary>
        public ChoiceField Age
        {
            // Age, Sex and Los are choice fields. Their allowed integers are listed in the nested
            // _Age, _Sex and _Los classes.
            get { return (ChoiceField)Fields[chAge]; }
        }
        /// <summary>
        /// Пол
        /// (Пол)
        /// </summary>
        public ChoiceField Sex
        {
            get { return (ChoiceField)Fields[chSex]; }
        }
        /// <summary>
        /// Длительность
        /// (Длительность)
        /// </summary>
        public ChoiceField Los
        {
            get { return (ChoiceField)Fields[chLos]; }
        }
        #endregion

        #region Блок описания связей объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public IXRARIX.Entities.MES Mes
        {
            // Links the grouping rule to its parent MES. This link's key matches the parent's
            // MesGroupings child list.
            get { return (IXRARIX.Entities.MES)Fields[pMes].Value; }
            set { Fields[pMes].Value = value; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static MES_GROUPING GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static factory is used. Otherwise the given apartment
            // manages the new instance.
            if (apartment == null)
                return (MES_GROUPING)BaseObject.GetInstance(MES_GROUPING._Entity, isNew);
            else
                return (MES_GROUPING)apartment.GetInstance(MES_GROUPING._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта Группировка КСГ.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий Группировка КСГ.</returns>
        public static MES_GROUPING GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primary key. A bool argument would select the isNew overload instead.
            if (apartment == null)
                return (MES_GROUPING)BaseObject.GetInstance(MES_GROUPING._Entity, primaryKey);
            else
                return (MES_GROUPING)apartment.GetInstance(MES_GROUPING._Entity, primaryKey);
        }

        #region Перечислимые типы для полей объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// Содержит возможные значения поля IES.MES_GROUPING.Age
        /// </summary>
        public static class _Age
        {
            /// <summary>
            /// Age takes one of six values, from 1 to 6.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
            public const int _5 = 5;
            public const int _6 = 6;
        }

        /// <summary>
        /// Содержит возможные значения поля IES.MES_GROUPING.Los
        /// </summary>
        public static class _Los
        {
            /// <summary>
            /// Los takes one of four values, from 1 to 4.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _3 = 3;
            public const int _4 = 4;
        }

        /// <summary>
        /// Содержит возможные значения поля IES.MES_GROUPING.Sex
        /// </summary>
        public static class _Sex
        {
            /// <summary>
            /// Sex takes one of two values, 1 or 2. There is no zero or unset constant.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
        }
        #endregion

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.MES_GROUPING

        /// <summary>
        /// Содержит информацию о поле MesGroupingID объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesGroupingID = new StepString("MesGroupingID");

        /// <summary>
        /// Содержит информацию о поле MkbCode объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString siaMkbCode = new StepString("MkbCode");

        /// <summary>
        /// Содержит информацию о поле Sur объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString siaSur = new StepString("Sur");

        /// <summary>
        /// Содержит информацию о поле MkbCode2 объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString siaMkbCode2 = new StepString("MkbCode2");

        /// <summary>
        /// Содержит информацию о поле Age объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString sichAge = new StepString("Age");

        /// <summary>
        /// Содержит информацию о поле Sex объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString sichSex = new StepString("Sex");

        /// <summary>
        /// Содержит информацию о поле Los объекта IES.MES_GROUPING с типом поля StepString
        /// </summary>
        public static readonly StepString sichLos = new StepString("Los");
        #endregion

        #region Набор строковых идентификаторов связей для базовых объекта IXRARIX.MES_GROUPING

        /// <summary>
        /// Содержит информацию о связи Mes объекта IES.MES_GROUPING с типом связи StepObject
        /// </summary>
        public static readonly StepString sipMes = new StepString("Mes");
        #endregion
    }
    #endregion
}
