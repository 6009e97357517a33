using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Сущность. Настроек копирования сущности исходящего счета по МТР
    /// </summary>
    [Serializable]
    public class MTR_SCHET_OUT_COPY_TEMPLATE : OBJECT_COPY_TEMPLATE
    {
        #region Member

        #region Attribute
        /// <summary>
        /// Attribute key for PathToParent. It is stored as a plain string.
        /// </summary>
        public const string aPathToParent = "PathToParent";
        #endregion

        #region Pointer

        /// <summary>
		/// Сущность
		/// </summary>
        public const string pResultEntity = "ResultEntity";
        /// <summary>
		/// Настройки копирования сущности исходящего счета по МТР
		/// </summary>
        public const string pMtrSchetOutCopyTemplate = "MtrSchetOutCopyTemplate";
        #endregion

        #region ChildList
        /// <summary>
        /// Child-list key for AtributeCopyLexems. It must keep exactly this spelling to match the
        /// field name.
        /// </summary>
        public const string cAtributeCopyLexems = "AtributeCopyLexems";
        /// <summary>
		/// Настройки копирования сущности исходящего счета по МТР
		/// </summary>
        public const string cChMtrSchetOutCopyTemplates = "ChMtrSchetOutCopyTemplates";

        #endregion

        #region Entity info

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Сущность настроек сущности";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET_OUT_COPY_TEMPLATE";
        public const string ClassGUID = _Entity;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET_OUT_COPY_TEMPLATE() : base("IXRARIX.MTR_SCHET_OUT_COPY_TEMPLATE") { }

        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET_OUT_COPY_TEMPLATE(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET_OUT_COPY_TEMPLATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET_OUT_COPY_TEMPLATE(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region protected GetObject
        /// <summary>
        /// Must create MTR_SCHET_OUT_COPY_TEMPLATE so that the casts in GetInstance succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MTR_SCHET_OUT_COPY_TEMPLATE(od, apartment, pkValue); }
        /// <summary>
        /// Uses DataName so that subclasses keep their entity name.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new MTR_SCHET_OUT_COPY_TEMPLATE(DataName); }
        #endregion

        #region Properties
        /// <summary>
        /// Plain string field, read under the aPathToParent key.
        /// </summary>
        public StringField PathToParent { get { return (StringField)Fields[aPathToParent]; } }
        /// <summary>
        /// Сущность
        /// </summary>
        public ENTITIES ResultEntity
        {
            // The cast throws if the pointer holds an object that is not an ENTITIES.
            get { return (ENTITIES)Fields[pResultEntity].Value; }
            set { Fields[pResultEntity].Value = value; }
        }
        /// <summary>
        /// Настройки копирования сущности исходящего счета по МТР
        /// </summary>
        public MTR_SCHET_OUT_COPY_TEMPLATE MtrSchetOutCopyTemplate
        {
            // Points to another template of the same type. The ChMtrSchetOutCopyTemplates child
            // list holds templates of the same type.
            get { return (MTR_SCHET_OUT_COPY_TEMPLATE)Fields[pMtrSchetOutCopyTemplate].Value; }
            set { Fields[pMtrSchetOutCopyTemplate].Value = value; }
        }

        /// <summary>
        /// Read under the cAtributeCopyLexems key, which must stay spelled exactly as declared.
        /// </summary>
        public ChildList AtributeCopyLexems { get { return (ChildList)Fields[cAtributeCopyLexems]; } }
        /// <summary>
        /// Настройки копирования сущности исходящего счета по МТР
        /// </summary>
        public ChildList ChMtrSchetOutCopyTemplates { get { return (ChildList)Fields[cChMtrSchetOutCopyTemplates]; } }
        #endregion

        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_OUT_COPY_TEMPLATE
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_OUT_COPY_TEMPLATE</returns>
        static new public MTR_SCHET_OUT_COPY_TEMPLATE GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Chooses between the global factory and the given apartment.
            if (apartment == null)
                return (MTR_SCHET_OUT_COPY_TEMPLATE)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET_OUT_COPY_TEMPLATE)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_OUT_COPY_TEMPLATE
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_OUT_COPY_TEMPLATE</returns>
        static new public MTR_SCHET_OUT_COPY_TEMPLATE GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primary key, with the same apartment rule.
            if (apartment == null)
                return (MTR_SCHET_OUT_COPY_TEMPLATE)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET_OUT_COPY_TEMPLATE)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Steps

        /// <summary>
        /// Step for PathToParent, used where paths are built from steps.
        /// </summary>
        public static readonly StepString siaPathToParent = new StepString(aPathToParent);
        /// <summary>
		/// Сущность
		/// </summary>
        public static readonly StepString sipResultEntity = new StepString(pResultEntity);
        /// <summary>
		/// Настройки копирования сущности исходящего счета по МТР
		/// </summary>
        public static readonly StepString sipMtrSchetOutCopyTemplate = new StepString(pMtrSchetOutCopyTemplate);
        /// <summary>
        /// Step for the AtributeCopyLexems child list. It shares that list's spelling.
        /// </summary>
        public static readonly StepString sicAtributeCopyLexems = new StepString(cAtributeCopyLexems);
        /// <summary>
		/// Настройки копирования сущности исходящего счета по МТР
		/// </summary>
        public static readonly StepString sicChMtrSchetOutCopyTemplates = new StepString(cChMtrSchetOutCopyTemplates);
        #endregion
    }
}
