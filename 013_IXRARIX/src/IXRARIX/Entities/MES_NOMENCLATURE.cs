using System;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
    #region Пространство имен классов для элементов объекта IXRARIX.MES_NOMENCLATURE

    /// <summary>
    /// Сооттветствие КСГ и Номенклатуры
    /// </summary>
    [Serializable]
    public class MES_NOMENCLATURE : IESDataObject
    {
        #region Имена полей объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public const string aMesNomenclatureID = "MesNomenclatureID";

        /// <summary>
        /// Комментарий
        /// (Комментарий)
        /// </summary>
        public const string aComment = "Comment";
        #endregion

        #region Имена связей объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public const string pMes = "Mes";

        /// <summary>
        /// 
        /// (Номенклатура)
        /// </summary>
        public const string pNomenclature = "Nomenclature";
        #endregion

        #region Описание объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// Описание объекта IES.MES_NOMENCLATURE
        /// </summary>
        public const string ObjectDescription = "Сооттветствие КСГ и Номенклатуры";
        #endregion

        /// <summary>
        /// Имя описания базового объекта IES.MES_NOMENCLATURE
        /// </summary>
        public const string _Entity = "IES.MES_NOMENCLATURE";

        /// <summary>
        /// Конструктор объекта 
        /// </summary>
        public MES_NOMENCLATURE()
            : base(_Entity)
        {}
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="DataName">Имя описания объекта</param>
        protected MES_NOMENCLATURE(string DataName)
            : base(DataName)
        { }

        /// <summary>
        /// Конструктор объекта по первичному ключу.
        /// </summary>
        /// <remarks>Если для представленного в экземпляре значения первичного ключа в базе данных объекта нет, значит создается новый экземпляр</remarks>
        /// <param name="od">Описание объекта.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="pkValue">Значение первичного ключа, определяет те же данные.</param>
        protected MES_NOMENCLATURE(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue) { }

        /// <summary>
        /// Десериализация объекта.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected MES_NOMENCLATURE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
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
            // Creates the record as MES_NOMENCLATURE, the type GetInstance casts to.
            return new MES_NOMENCLATURE(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создания нового экземпляра объекта.
        /// </summary>
        /// <returns>Новый экземпляр объекта.</returns>
        protected override BaseObject KernelGetObject()
        {
            // Keeps DataName so copies share the description name.
            return new MES_NOMENCLATURE(this.DataName);
        }

        #region Блок описания полей объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// Идентификатор записи
        /// (Идентификатор записи)
        /// </summary>
        public GuidField MesNomenclatureID
        {
            get { return (GuidField)Fields[aMesNomenclatureID]; }
        }
        /// <summary>
        /// Комментарий
        /// (Комментарий)
        /// </summary>
        public StringField Comment
        {
            // Comment is the only data field apart from the identifier. The pairing is held in the
            // Mes and Nomenclature links.
            get { return (StringField)Fields[aComment]; }
        }
        #endregion

        #region Блок описания связей объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// 
        /// (КСГ)
        /// </summary>
        public IXRARIX.Entities.MES Mes
        {
            // Links this record to its parent MES.
            get { return (IXRARIX.Entities.MES)Fields[pMes].Value; }
            set { Fields[pMes].Value = value; }
        }
        /// <summary>
        /// 
        /// (Номенклатура)
        /// </summary>
        public IXRARIX.Entities.V001_NOMENCLATURE Nomenclature
        {
            // Casts the linked object to V001_NOMENCLATURE. A mismatched type stored under this
            // key throws when read.
            get { return (IXRARIX.Entities.V001_NOMENCLATURE)Fields[pNomenclature].Value; }
            set { Fields[pNomenclature].Value = value; }
        }
        #endregion

        /// <summary>
        /// Создает новый экземпляр объекта для последующего добавления в базу.
        /// </summary>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <param name="isNew">Отметка о том, что создать объект с типом доступа создание.</param>
        /// <returns>Новый созданный объект.</returns>
        public static MES_NOMENCLATURE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With a null apartment the static factory is used. Otherwise the given apartment
            // manages the new instance.
            if (apartment == null)
                return (MES_NOMENCLATURE)BaseObject.GetInstance(MES_NOMENCLATURE._Entity, isNew);
            else
                return (MES_NOMENCLATURE)apartment.GetInstance(MES_NOMENCLATURE._Entity, isNew);
        }

        /// <summary>
        /// Создает новый экземпляр объекта с типом доступа редактирование загружая данные из базы данных.
        /// </summary>
        /// <param name="primaryKey">Значение первичного ключа для объекта Сооттветствие КСГ и Номенклатуры.</param>
        /// <param name="apartment">Контейнер, который будет управлять созданным экземпляром объекта.</param>
        /// <returns>Новый созданный объект, представляющий Сооттветствие КСГ и Номенклатуры.</returns>
        public static MES_NOMENCLATURE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // A bool primaryKey would select the isNew overload instead of loading a record.
            if (apartment == null)
                return (MES_NOMENCLATURE)BaseObject.GetInstance(MES_NOMENCLATURE._Entity, primaryKey);
            else
                return (MES_NOMENCLATURE)apartment.GetInstance(MES_NOMENCLATURE._Entity, primaryKey);
        }

        #region Набор строковых идентификаторов полей для базовых объектов IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// Содержит информацию о поле MesNomenclatureID объекта IES.MES_NOMENCLATURE с типом поля StepString
        /// </summary>
        public static readonly StepString siaMesNomenclatureID = new StepString("MesNomenclatureID");

        /// <summary>
        /// Содержит информацию о поле Comment объекта IES.MES_NOMENCLATURE с типом поля StepString
        /// </summary>
        public static readonly StepString siaComment = new StepString("Comment");
        #endregion

        #region Набор строковых идентификаторов связей для базовых объекта IXRARIX.MES_NOMENCLATURE

        /// <summary>
        /// Содержит информацию о связи Mes объекта IES.MES_NOMENCLATURE с типом связи StepObject
        /// </summary>
        public static readonly StepString sipMes = new StepString("Mes");

        /// <summary>
        /// Содержит информацию о связи Nomenclature объекта IES.MES_NOMENCLATURE с типом связи StepObject
        /// </summary>
        public static readonly StepString sipNomenclature = new StepString("Nomenclature");
        #endregion
    }
    #endregion
}
