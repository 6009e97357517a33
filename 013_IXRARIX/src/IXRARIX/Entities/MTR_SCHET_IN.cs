using GEst.Description;
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
    /// <summary>
	/// Входящий счет по МТР
	/// </summary>
    [Serializable]
    public class MTR_SCHET_IN : MTR_SCHET
    {
        #region Member
        
        #region Fields
        /// <summary>
		/// Результаты по входящему счету по МТР
		/// </summary>
        public const string cSchetResultss = "SchetResultss";
        #endregion
        #region Entity info
        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Входящий счет по МТР";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET_IN";
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET_IN() : base("IXRARIX.MTR_SCHET_IN") { }
        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET_IN(string DataName) : base(DataName) { }
        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET_IN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET_IN(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
        #region protected GetObject
        /// <summary>
        /// Получить новый экземпляр объекта
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        /// <returns>Новый экземпляр объекта</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Called by the framework to create an object for a known description, apartment and
            // key. It must return this exact type, otherwise the casts in GetInstance fail with
            // InvalidCastException.
            return new MTR_SCHET_IN(od, apartment, pkValue);
        }
        /// <summary>
        /// Получить новый экземпляр объекта
        /// </summary>
        /// <returns>Новый экземпляр объекта</returns>
        protected override BaseObject KernelGetObject()
        {
            // Passes DataName on rather than the fixed entity name, so an object created from a
            // subclass stays bound to that subclass's entity.
            return new MTR_SCHET_IN(DataName);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Результаты по входящему счету по МТР
        /// </summary>
        public ChildList SchetResultss
        {
            // The child list is read by the string key cSchetResultss, so that constant must match
            // the field name in the entity description.
            get { return (ChildList)Fields[cSchetResultss]; }
        }

        #endregion
        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_IN
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_IN</returns>
        static public new MTR_SCHET_IN GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment the global BaseObject factory is used; otherwise the object is
            // created inside the given apartment. The result is cast to MTR_SCHET_IN, so _Entity
            // must resolve to this class.
            if (apartment == null)
                return (MTR_SCHET_IN)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET_IN)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_IN
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_IN</returns>
        static public new MTR_SCHET_IN GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Same apartment rule as above, but the lookup is by primary key instead of creating a
            // new object.
            if (apartment == null)
                return (MTR_SCHET_IN)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET_IN)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
        #region Steps
        /// <summary>
        /// Marked new because a base class declares a member with the same name; it hides that
        /// member and does not override it.
        /// </summary>
        static public new readonly StepString sicSchetResultss = new StepString(cSchetResultss);
        #endregion
    }
}
