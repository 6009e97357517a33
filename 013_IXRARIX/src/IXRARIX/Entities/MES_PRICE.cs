using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.MES_PRICE

    /// <summary>
    /// Стоимость МЭС
    /// </summary>
    [Serializable]
    public class MES_PRICE : IESDataObject
    {
        #region Имена полей объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aMesPriceID = "MesPriceID";

        /// <summary>
        /// Год
        /// (Год)
        /// </summary>
        public const string aPriceYear = "PriceYear";

        /// <summary>
        /// Месяц
        /// (Месяц)
        /// </summary>
        public const string aPriceMonth = "PriceMonth";

        /// <summary>
        /// Код МЭС
        /// (Код МЭС)
        /// </summary>
        public const string aMes = "Mes";

        /// <summary>
        /// МЭС - цена
        /// (МЭС - цена)
        /// </summary>
        public const string aPrice = "Price";

        /// <summary>
        /// МЭС/дни
        /// (МЭС/дни)
        /// </summary>
        public const string aMesDay = "MesDay";
        #endregion

        #region Имена связей объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Тип Организации
        /// (Тип Организации)
        /// </summary>
        public const string pMoType = "MoType";
        #endregion

        #region Описание объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Описание объекта IES.MES_PRICE
        /// </summary>
        public const string ObjectDescription = "Стоимость МЭС";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.MES_PRICE
        /// </summary>
        public const string _Entity = "IES.MES_PRICE";
        public const string ObjectName = _Entity;

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public MES_PRICE()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected MES_PRICE(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected MES_PRICE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected MES_PRICE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Creates the price record as MES_PRICE, the type GetInstance casts to.
            return new MES_PRICE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName so copies share the description name.
            return new MES_PRICE(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField MesPriceID
        {
            get { return (GuidField)Fields[aMesPriceID]; }
        }
        /// <summary>
        /// Год
        /// (Год)
        /// </summary>
        public IntField PriceYear
        {
            // Year and month are separate integers. Nothing here limits PriceMonth to the range 1
            // to 12.
            get { return (IntField)Fields[aPriceYear]; }
        }
        /// <summary>
        /// Месяц
        /// (Месяц)
        /// </summary>
        public IntField PriceMonth
        {
            get { return (IntField)Fields[aPriceMonth]; }
        }
        /// <summary>
        /// Код МЭС
        /// (Код МЭС)
        /// </summary>
        public StringField Mes
        {
            // Here "Mes" is a string field holding a code, not a link to MES as in the other
            // entities. sipMes does not exist in this class, and siaMes names this string field.
            get { return (StringField)Fields[aMes]; }
        }
        /// <summary>
        /// МЭС - цена
        /// (МЭС - цена)
        /// </summary>
        public DecimalField Price
        {
            // Price is decimal, so amounts are kept without binary floating-point rounding.
            get { return (DecimalField)Fields[aPrice]; }
        }
        /// <summary>
        /// МЭС/дни
        /// (МЭС/дни)
        /// </summary>
        public IntField MesDay
        {
            get { return (IntField)Fields[aMesDay]; }
        }
        #endregion

        #region Блок описания связей объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Тип Организации
        /// (Тип Организации)
        /// </summary>
        public IXRARIX.Entities.MO_TYPE MoType
        {
            // Links the price to an organisation type. The cast expects MO_TYPE or null.
            get { return (IXRARIX.Entities.MO_TYPE)Fields[pMoType].Value; }
            set { Fields[pMoType].Value = value; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static MES_PRICE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static factory is used. Otherwise the given apartment
            // manages the new instance.
            if (apartment == null)
                return (MES_PRICE)BaseObject.GetInstance(MES_PRICE._Entity, isNew);
            else
                return (MES_PRICE)apartment.GetInstance(MES_PRICE._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта Стоимость МЭС.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий Стоимость МЭС.</returns>
        public static MES_PRICE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // A bool primaryKey would select the isNew overload instead of loading a record.
            if (apartment == null)
                return (MES_PRICE)BaseObject.GetInstance(MES_PRICE._Entity, primaryKey);
            else
                return (MES_PRICE)apartment.GetInstance(MES_PRICE._Entity, primaryKey);
        }

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.MES_PRICE

        /// <summary>
        /// Содержит информацию о поле MesPriceID объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesPriceID = new StepString("MesPriceID");

        /// <summary>
        /// Содержит информацию о поле PriceYear объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaPriceYear = new StepString("PriceYear");

        /// <summary>
        /// Содержит информацию о поле PriceMonth объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaPriceMonth = new StepString("PriceMonth");

        /// <summary>
        /// Содержит информацию о поле Mes объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaMes = new StepString("Mes");

        /// <summary>
        /// Содержит информацию о поле Price объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaPrice = new StepString("Price");

        /// <summary>
        /// Содержит информацию о поле MesDay объекта IES.MES_PRICE с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesDay = new StepString("MesDay");
        #endregion

        #region Набор строковых идентификаторов связей для базовых объекта IXRARIX.MES_PRICE

        /// <summary>
        /// Содержит информацию о связи MoType объекта IES.MES_PRICE с типом связи StepObject
        /// </summary>
        public static readonly StepString sipMoType = new StepString("MoType");
        #endregion
    }
    #endregion
}
