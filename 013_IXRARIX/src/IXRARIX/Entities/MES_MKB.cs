using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.MES_MKB

    /// <summary>
    /// Соответствия МКБ и КСГ
    /// </summary>
    [Serializable]
    public class MES_MKB : IESDataObject
    {
        #region Имена полей объекта IXRARIX.MES_MKB

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aMesMkbID = "MesMkbID";
        #endregion

        #region Имена связей объекта IXRARIX.MES_MKB

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public const string pMes = "Mes";

        /// <summary>
        /// 
        /// (МКБ)
        /// </summary>
        public const string pMkb = "Mkb";
        #endregion

        #region Описание объекта IXRARIX.MES_MKB

        /// <summary>
        /// Описание объекта IES.MES_MKB
        /// </summary>
        public const string ObjectDescription = "Соответствия МКБ и КСГ";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.MES_MKB
        /// </summary>
        public const string _Entity = "IES.MES_MKB";

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public MES_MKB()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected MES_MKB(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected MES_MKB(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected MES_MKB(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Creates the link record as MES_MKB, and GetInstance casts it to that type.
            return new MES_MKB(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName so copies share the description name.
            return new MES_MKB(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.MES_MKB

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField MesMkbID
        {
            // The record's own identifier. The MES/MKB pairing itself is carried only by the two
            // links below.
            get { return (GuidField)Fields[aMesMkbID]; }
        }
        #endregion

        #region Блок описания связей объекта IXRARIX.MES_MKB

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public IXRARIX.Entities.MES Mes
        {
            // Links this record to its parent MES. Nothing here prevents two records from linking
            // the same MES and MKB pair.
            get { return (IXRARIX.Entities.MES)Fields[pMes].Value; }
            set { Fields[pMes].Value = value; }
        }
        /// <summary>
        /// 
        /// (МКБ)
        /// </summary>
        public IXRARIX.Entities.MKB Mkb
        {
            // Casts the linked object to MKB. If anything else is stored under the Mkb key,
            // reading this property throws.
            get { return (IXRARIX.Entities.MKB)Fields[pMkb].Value; }
            set { Fields[pMkb].Value = value; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static MES_MKB GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static factory is used. Otherwise the given apartment
            // manages the new instance.
            if (apartment == null)
                return (MES_MKB)BaseObject.GetInstance(MES_MKB._Entity, isNew);
            else
                return (MES_MKB)apartment.GetInstance(MES_MKB._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта Соответствия МКБ и КСГ.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий Соответствия МКБ и КСГ.</returns>
        public static MES_MKB GetInstance(object primaryKey, Apartment apartment = null)
        {
            // A bool primaryKey would select the isNew overload instead of loading a record.
            if (apartment == null)
                return (MES_MKB)BaseObject.GetInstance(MES_MKB._Entity, primaryKey);
            else
                return (MES_MKB)apartment.GetInstance(MES_MKB._Entity, primaryKey);
        }

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.MES_MKB

        /// <summary>
        /// Содержит информацию о поле MesMkbID объекта IES.MES_MKB с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesMkbID = new StepString("MesMkbID");
        #endregion

        #region Набор строковых идентификаторов связей для базовых объекта IXRARIX.MES_MKB

        /// <summary>
        /// Содержит информацию о связи Mes объекта IES.MES_MKB с типом связи StepObject
        /// </summary>
        public static readonly StepString sipMes = new StepString("Mes");

        /// <summary>
        /// Содержит информацию о связи Mkb объекта IES.MES_MKB с типом связи StepObject
        /// </summary>
        public static readonly StepString sipMkb = new StepString("Mkb");
        #endregion
    }
    #endregion
}
