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
    /// Объект базы данных: Позиция на оплату
    /// </summary>
    [Serializable]
    public class PAY_ITEM : IESDataObject
    {
        /// <summary>
        /// Название поля: PayItemID
        /// </summary>
        public const string aPayItemID = "PayItemID";
        /// <summary>
        /// Название поля: ED_COL
        /// </summary>
        public const string aED_COL = "ED_COL";
        /// <summary>
        /// Название поля: Code
        /// </summary>
        public const string aCode = "Code";
        /// <summary>
        /// Название поля: EconomicSchet
        /// </summary>
        public const string pEconomicSchet = "EconomicSchet";
        /// <summary>
        /// Название поля: SchetSluch
        /// </summary>
        public const string pSchetSluch = "SchetSluch";
        /// <summary>
        /// Название объекта: Позиция на оплату
        /// </summary>
        public const string ObjectDescription = "Позиция на оплату";
        /// <summary>
        /// Название сущности: IXRARIX.PAY_ITEM
        /// </summary>
        public const string _Entity = "IXRARIX.PAY_ITEM";

        /// <summary>
        /// Конструктор. Создает новый объект и инициализирует его
        /// </summary>
        public PAY_ITEM() : base("IXRARIX.PAY_ITEM") { }

        /// <summary>
        /// Конструктор. Создает объект с данным именем и инициализирует его
        /// </summary>
        protected PAY_ITEM(string DataName) : base(DataName) { }

        /// <summary>
        /// Конструктор. Создает объект на базе другого объекта
        /// </summary>
        protected PAY_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        /// <summary>
        /// Конструктор. Создает сериализованный объект
        /// </summary>
        protected PAY_ITEM(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides in this class must return PAY_ITEM and not a base type, so that objects
            // the framework builds for this entity can be cast to PAY_ITEM by GetInstance and by
            // callers.
            return new PAY_ITEM(od, apartment, pkValue);
        }

        /// <summary>
        /// Метод создает объект
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            // Passes DataName through rather than the _Entity constant, so an instance built under
            // another data name keeps that name.
            return new PAY_ITEM(base.DataName);
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Код позиции на оплату
        /// </summary>
        public GuidField PayItemID
        {
            // The key must match aPayItemID and the field must be stored as a GuidField; otherwise
            // the cast throws InvalidCastException when the property is read.
            get { return (GuidField)Fields[aPayItemID]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: ED_COL
        /// </summary>
        public DecimalField ED_COL
        {
            // The cast is to DecimalField, so the stored ED_COL field must be decimal-typed or
            // reading throws.
            get { return (DecimalField)Fields[aED_COL]; }
        }

        /// <summary>
        /// Свойство: Экземпляр строкового поля: Идентификатор. Два первых символа - номер таблицы: 0101001 или 0202010 или 0112008 или 0113001 или 0114002
        /// </summary>
        public StringField Code
        {
            // The property returns the field object and not its string, so callers read or write
            // the value through that field.
            get { return (StringField)Fields[aCode]; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Баланс
        /// </summary>
        public ECONOMIC_SCHET EconomicSchet
        {
            // Returns the referenced object, not the field. An unset link casts as null, and a
            // value of another type throws InvalidCastException.
            get { return (ECONOMIC_SCHET)Fields[pEconomicSchet].Value; }
            // Whatever is assigned is stored in the field as is; this setter does no type check.
            set { Fields[pEconomicSchet].Value = value; }
        }

        /// <summary>
        /// Свойство: Экземпляр объектной ссылки: Случай СМО
        /// </summary>
        public OMS_SCHET_SLUCH SchetSluch
        {
            // The link is typed OMS_SCHET_SLUCH here, while FSS entities link SchetSluch as
            // SCHET_SLUCH; code moving values between them must respect the types.
            get { return (OMS_SCHET_SLUCH)Fields[pSchetSluch].Value; }
            set { Fields[pSchetSluch].Value = value; }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Позиция на оплату
        /// </summary>
        /// <param name="isNew">If true, создается новый объект, иначе возвращается созданный ранее объект</param>		
        public static PAY_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
        {
            // With no apartment the static base lookup is used; with one, the object comes from
            // that apartment, so choose to match the context the caller works in.
            if (apartment == null)
            {
                return (PAY_ITEM)GetInstance(_Entity, isNew);
            }
            else
            {
                // The cast throws if the apartment returns an object that is not a PAY_ITEM for
                // this entity name.
                return (PAY_ITEM)apartment.GetInstance(_Entity, isNew);
            }
        }

        /// <summary>
        /// Создает новый экземпляр объекта Позиция на оплату
        /// </summary>
        /// <param name="primaryKey">Ключ возвращаемого экземпляра объекта в хранилище</param>
        public static PAY_ITEM GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment == null)
            {
                // This overload takes the stored primary key; the cast throws if the result is
                // some other type.
                return (PAY_ITEM)GetInstance(_Entity, primaryKey);
            }
            else
            {
                return (PAY_ITEM)apartment.GetInstance(_Entity, primaryKey);
            }
        }

        /// <summary>
        /// The StepString texts repeat the field-name constants above, so a field rename must
        /// update both or expression paths stop matching.
        /// </summary>
        public static readonly StepString siaPayItemID = new StepString("PayItemID");
        public static readonly StepString siaED_COL = new StepString("ED_COL");
        public static readonly StepString siaCode = new StepString("Code");
        public static readonly StepString sipEconomicSchet = new StepString("EconomicSchet");
        public static readonly StepString sipSchetSluch = new StepString("SchetSluch");
    }
}
