using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Исправленный счет МТР
    /// </summary>
    [Serializable]
    public class MTR_SCHET_CORRECT : MTR_SCHET
    {
        #region Member

        #region Entity info

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Исправленный счет МТР";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET_CORRECT";

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET_CORRECT() : base("IXRARIX.MTR_SCHET_CORRECT") { }

        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET_CORRECT(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET_CORRECT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET_CORRECT(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion

        #region protected GetObject
        /// <summary>
        /// Must create MTR_SCHET_CORRECT so that the casts in this class's GetInstance succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MTR_SCHET_CORRECT(od, apartment, pkValue); }
        /// <summary>
        /// Keeps DataName so that a derived entity is not turned into this one.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new MTR_SCHET_CORRECT(DataName); }
        #endregion



        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_CORRECT
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_CORRECT</returns>
        static new public MTR_SCHET_CORRECT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Chooses between the global factory and the apartment. The cast requires _Entity to
            // map to MTR_SCHET_CORRECT.
            if (apartment == null)
                return (MTR_SCHET_CORRECT)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET_CORRECT)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_CORRECT
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_CORRECT</returns>
        static new public MTR_SCHET_CORRECT GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primary key, with the same apartment rule.
            if (apartment == null)
                return (MTR_SCHET_CORRECT)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET_CORRECT)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region Styles

        /// <summary>
        /// Вернуть тип стиля для формы
        /// </summary>
        /// <param name="styleType">Тип стиля</param> 
        /// <param name="context">Контекст </param>
        /// <returns>Тип стиля</returns>
        public override string GetStyle(string styleType, string context)
        {
            //ИМЯ_ТИПА_СТИЛЯ - цвет элемента
            if (styleType == "COLOR_TYPE")
            {
                // Status 1 is treated as cancelled and gets the greyed colour. Every other status,
                // null included, is not checked and falls to the else branch.
                if (Status.Value == 1)//отменён
                {
                    // Corrected bills are always coloured in the purple family here and never fall
                    // back to the base style for COLOR_TYPE.
                    return "PURPLEGREY";
                }
                else
                {
                    return "PURPLETEXT";
                }
            }
            else
                return base.GetStyle(styleType, context);
        }
        #endregion
    }
}
