using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;

namespace IXRARIX.Entities
{
    /// <summary>
    /// Исходящий счет по МТР
    /// </summary>
    [Serializable]
    public class MTR_SCHET_OUT : MTR_SCHET
    {
        /// <summary>
        /// Статусы счета (SCHET.Status).
        /// </summary>
        public enum Statuses
        {
            Closed = SCHET._Status._1
        }

        #region Member

        #region Attribute
        /// <summary>
        /// Признак оплаты счета
        /// </summary>
        public const string aIsPayForMO = "IsPayForMO";
        /// <summary>
        /// Признак загрузки ответа
        /// </summary>
        public const string aIsReverseLoaded = "IsReverseLoaded";
        #endregion

        #region Choice

        /// <summary>
        /// Отраженная бизнес-роль исходящего счета по МТР
        /// </summary>
        public static class _RealType
        {
            /// <summary>
            /// Значение: обычный МиР (0)
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// Значение: агрегированный МиР (1)
            /// </summary>
            public const int _1 = 1;
        }
        /// <summary>
		/// Отраженная бизнес-роль исходящего счета по МТР
		/// </summary>
        public const string chRealType = "RealType";
        #endregion

        #region Pointer

        /// <summary>
        /// Pointer key to the clinic. It must match the field name in the entity description.
        /// </summary>
        public const string pCODE_MO = "CODE_MO";
        /// <summary>
        /// Pointer key to a V006 medical-terms record, read through V006MedicalTerms.
        /// </summary>
        public const string pV006MedicalTerms = "V006MedicalTerms";
        #endregion

        #region ChildList
        /// <summary>
		/// Исходящие счета по МТР
		/// </summary>
        public const string cMtrSchetOutLinks = "MtrSchetOutLinks";

        #endregion

        #region Entity info

        /// <summary>
        /// Описание сущности
        /// </summary>
        public new const string ObjectDescription = "Исходящий счет по МТР";
        /// <summary>
        /// Имя сущности
        /// </summary>
        new public const string _Entity = "IXRARIX.MTR_SCHET_OUT";

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public MTR_SCHET_OUT() : base("IXRARIX.MTR_SCHET_OUT") { }

        /// <summary>
        /// Конструктор для наследников
        /// </summary>
        /// <param name="DataName">Имя сущности</param>
        protected MTR_SCHET_OUT(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор для myISAM объектов
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Квартира</param>
        /// <param name="pkValue">Значение первичного или уникального ключа</param>
        protected MTR_SCHET_OUT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="info">Объект для хранения сериализованных данных</param>
        /// <param name="context">Источник и назначение данных</param>
        protected MTR_SCHET_OUT(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region protected GetObject
        /// <summary>
        /// Must create MTR_SCHET_OUT so that the casts in GetInstance succeed.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new MTR_SCHET_OUT(od, apartment, pkValue); }
        /// <summary>
        /// Uses DataName so that subclasses keep their entity name.
        /// </summary>
        protected override BaseObject KernelGetObject() { return new MTR_SCHET_OUT(DataName); }
        #endregion

        #region Properties
        /// <summary>
        /// Признак оплаты счета
        /// </summary>
        public BoolField IsPayForMO { get { return (BoolField)Fields[aIsPayForMO]; } }
        /// <summary>
        /// Признак загрузки ответа
        /// </summary>
        public BoolField IsReverseLoaded { get { return (BoolField)Fields[aIsReverseLoaded]; } }
        /// <summary>
        /// Отраженная бизнес-роль исходящего счета по МТР
        /// </summary>
        public ChoiceField RealType { get { return (ChoiceField)Fields[chRealType]; } }
        /// <summary>
        /// The cast throws if the field holds an object that is not an F003_MO.
        /// </summary>
        public F003_MO CODE_MO
        {
            get { return (F003_MO)Fields[pCODE_MO].Value; }
            set { Fields[pCODE_MO].Value = value; }
        }
        /// <summary>
        /// Same cast rule as CODE_MO, for V006_MEDICAL_TERMS.
        /// </summary>
        public V006_MEDICAL_TERMS V006MedicalTerms
        {
            get { return (V006_MEDICAL_TERMS)Fields[pV006MedicalTerms].Value; }
            set { Fields[pV006MedicalTerms].Value = value; }
        }

        /// <summary>
        /// Исходящие счета по МТР
        /// </summary>
        public ChildList MtrSchetOutLinks { get { return (ChildList)Fields[cMtrSchetOutLinks]; } }
        #endregion

        #region GetInstance
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_OUT
        /// </summary>
        /// <param name="isNew">Флаг нового экземпляра объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_OUT</returns>
        static new public MTR_SCHET_OUT GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // Chooses between the global factory and the given apartment.
            if (apartment == null)
                return (MTR_SCHET_OUT)BaseObject.GetInstance(_Entity, isNew);
            else
                return (MTR_SCHET_OUT)apartment.GetInstance(_Entity, isNew);
        }
        /// <summary>
        /// Создать экземпляр объекта MTR_SCHET_OUT
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта MTR_SCHET_OUT</returns>
        static new public MTR_SCHET_OUT GetInstance(object primaryKey, Apartment apartment = null)
        {
            // Loads by primary key, with the same apartment rule.
            if (apartment == null)
                return (MTR_SCHET_OUT)BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (MTR_SCHET_OUT)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion

        #region GetRequiredAttributes
        /// <summary>
        /// Получить выражения для вычисляемых реквизитов
        /// </summary>
        /// <param name="context">Контекст выборки обязательных атрибутов</param>
        /// <returns>Набор обязательных атрибутов</returns>	
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // Keeps the base set and adds RealType, which GetStyle reads, along with SchetMain.
            PathsCollection requiredAttributes = base.GetRequiredAttributes(context);

            requiredAttributes.Add(new Path(new StepAs(_Entity), sichRealType));
            requiredAttributes.Add(new Path(new StepAs(_Entity), SCHET.sipSchetMain));

            return requiredAttributes;
        }
        #endregion
        #region Steps

        /// <summary>
		/// Признак оплаты счета
		/// </summary>
        public static readonly StepString siaIsPayForMO = new StepString(aIsPayForMO);
        /// <summary>
		/// Признак загрузки ответа
		/// </summary>
        public static readonly StepString siaIsReverseLoaded = new StepString(aIsReverseLoaded);
        /// <summary>
		/// Отраженная бизнес-роль исходящего счета по МТР
		/// </summary>
        public static readonly StepString sichRealType = new StepString(chRealType);
        /// <summary>
        /// Step for the CODE_MO pointer. It is used where paths are built from steps.
        /// </summary>
        public static readonly StepString sipCODE_MO = new StepString(pCODE_MO);
        /// <summary>
        /// Step for the V006MedicalTerms pointer.
        /// </summary>
        public static readonly StepString sipV006MedicalTerms = new StepString(pV006MedicalTerms);
        /// <summary>
		/// Исходящие счета по МТР
		/// </summary>
        public static readonly StepString sicMtrSchetOutLinks = new StepString(cMtrSchetOutLinks);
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
                //Выделяем отрицательный счет
                if (SchetKind.Value == IXRARIX.Entities.SCHET._SchetKind._1 && RealType.Value == _RealType._0)
                {
                    // Kinds 1, 2 and 3 are coloured only when RealType is 0. Within each, status 1
                    // (cancelled) gives the grey variant.
                    if (Status.Value == IXRARIX.Entities.SCHET._Status._1)//отменён
                    {
                        // Kind 1 with RealType 0 and status 1 gives PURPLEGREY. A status other
                        // than 1 gives PURPLETEXT.
                        return "PURPLEGREY";
                    }
                    else
                    {
                        return "PURPLETEXT";
                    }
                }

                // Kinds 2 and 3 share the blue colours, so changing one without the other makes
                // them differ in the list.
                if (SchetKind.Value == IXRARIX.Entities.SCHET._SchetKind._2 && RealType.Value == _RealType._0)
                {
                    if (Status.Value == IXRARIX.Entities.SCHET._Status._1)//отменён
                    {
                        return "BLUEGREY";
                    }
                    else
                    {
                        return "BLUE";
                    }
                }

                // Same colours as kind 2.
                if (SchetKind.Value == IXRARIX.Entities.SCHET._SchetKind._3 && RealType.Value == _RealType._0)
                {
                    if (Status.Value == IXRARIX.Entities.SCHET._Status._1)//отменён
                    {
                        return "BLUEGREY";
                    }
                    else
                    {
                        return "BLUE";
                    }
                }
            }

            // RealType 1, any other kind, and style types other than COLOR_TYPE all get the base
            // style.
            return base.GetStyle(styleType, context);
        }
        #endregion
    }
}
