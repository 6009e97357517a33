namespace IXRARIX.Entities
{
    using System;
    using System.Runtime.Serialization;
    using System.Data.SqlTypes;
    using RaldaVia;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using GEst.Common;

    /// <summary>
    /// Класс объекта IES.FRZL_STATUS_DATA Страховая принадлежность
    /// </summary>
    [Serializable]
    public class FRZL_STATUS_DATA : IESDataObject
    {
        /// <summary>
        /// Атрибут FrzlStatusDataID
        /// </summary>
        public const string aFrzlStatusDataID = "FrzlStatusDataID";
        /// <summary>
        /// Атрибут Fio
        /// </summary>
        public const string aFio = "Fio";
        /// <summary>
        /// Атрибут BirthDay
        /// </summary>
        public const string aBirthDay = "BirthDay";
        /// <summary>
        /// Атрибут PolicyType
        /// </summary>
        public const string aPolicyType = "PolicyType";
        /// <summary>
        /// Атрибут PolicySer
        /// </summary>
        public const string aPolicySer = "PolicySer";
        /// <summary>
        /// Атрибут PolicyNumEnp
        /// </summary>
        public const string aPolicyNumEnp = "PolicyNumEnp";
        /// <summary>
        /// Атрибут PolicyStatus
        /// </summary>
        public const string aPolicyStatus = "PolicyStatus";
        /// <summary>
        /// Атрибут Smo
        /// </summary>
        public const string aSmo = "Smo";
        /// <summary>
        /// Атрибут Terr
        /// </summary>
        public const string aTerr = "Terr";
        /// <summary>
        /// Атрибут PolicyValidFrom
        /// </summary>
        public const string aPolicyValidFrom = "PolicyValidFrom";
        /// <summary>
        /// Атрибут PolicyValidTo
        /// </summary>
        public const string aPolicyValidTo = "PolicyValidTo";
        /// <summary>
        /// Указатель FrzlResponseParseStatusdata
        /// </summary>
        public const string pFrzlResponseParseStatusdata = "FrzlResponseParseStatusdata";
        /// <summary>
        /// Атрибут Gender
        /// </summary>
        public const string chGender = "Gender";

        /// <summary>
        /// Human-readable name of this object type, kept apart from the type name used for lookup.
        /// </summary>
        public const string ObjectDescription = @"Сведения о страховой принадлежности";
        /// <summary>
        /// Type name passed to the base constructor and to every GetInstance lookup, so it must
        /// match the registered object description exactly.
        /// </summary>
        public const string _Entity = "IES.FRZL_STATUS_DATA";

        /// <summary>
        /// Конструктор для создания объекта IES.FRZL_STATUS_DATA
        /// </summary>
        public FRZL_STATUS_DATA()
            : base(_Entity)
        { }
        
        /// <summary>
        /// Конструктор для создания объектов, наследующихся от IES.FRZL_STATUS_DATA
        /// </summary>
        /// <param name="DataName">Имя типа объектов IES.FRZL_STATUS_DATA</param>
        protected FRZL_STATUS_DATA(string DataName)
            : base(DataName)
        { }
        
        /// <summary>
        /// Конструктор для создания объекта IES.FRZL_STATUS_DATA при его чтении
        /// </summary>
        /// <param name="od">Описание объекта IES.FRZL_STATUS_DATA</param>
        /// <param name="apartment">Коллекция</param>
        /// <param name="pkValue">Значение первичного ключа объекта (необходимо указывать, если исходный объект был с первичным ключом)</param>
        protected FRZL_STATUS_DATA(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        { }
        
        /// <summary>
        /// Конструктор для сериализации контейнера
        /// </summary>
        protected FRZL_STATUS_DATA(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        
        /// <summary>
        /// Called when an existing object is read; it must return this class so the casts in
        /// GetInstance succeed.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
        {
            //Загружаем объект с диска
            return new FRZL_STATUS_DATA(od, apartment, pkValue);
        }
        /// <summary>
        /// Called for a new object; it passes DataName on so that a subclass keeps its own type
        /// name.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject()
        {
            //Создаем новый объект
            return new FRZL_STATUS_DATA(DataName);
        }
        /// <summary>
        /// Атрибут FrzlStatusDataID
        /// </summary>
        public GEst.Common.Fields.GuidField FrzlStatusDataID
        {
            // Identifier attribute held as a Guid field; the cast fails if the registered field
            // type differs.
            get { return (GEst.Common.Fields.GuidField)Fields[aFrzlStatusDataID]; }
        }
        /// <summary>
        /// Атрибут Fio
        /// </summary>
        public GEst.Common.Fields.StringField Fio
        {
            // Each getter returns the field object itself, not its value, so callers read and
            // write through Value.
            get { return (GEst.Common.Fields.StringField)Fields[aFio]; }
        }
        /// <summary>
        /// Атрибут BirthDay
        /// </summary>
        public GEst.Common.Fields.DateTimeField BirthDay
        {
            // Birth date is a date-time field; its Value carries any time part as stored.
            get { return (GEst.Common.Fields.DateTimeField)Fields[aBirthDay]; }
        }
        /// <summary>
        /// Атрибут PolicyType
        /// </summary>
        public GEst.Common.Fields.StringField PolicyType
        {
            get { return (GEst.Common.Fields.StringField)Fields[aPolicyType]; }
        }
        /// <summary>
        /// Атрибут PolicySer
        /// </summary>
        public GEst.Common.Fields.StringField PolicySer
        {
            get { return (GEst.Common.Fields.StringField)Fields[aPolicySer]; }
        }
        /// <summary>
        /// Атрибут PolicyNumEnp
        /// </summary>
        public GEst.Common.Fields.StringField PolicyNumEnp
        {
            // String field cast; it fails with InvalidCastException if the attribute is registered
            // with another field type.
            get { return (GEst.Common.Fields.StringField)Fields[aPolicyNumEnp]; }
        }
        /// <summary>
        /// Атрибут PolicyStatus
        /// </summary>
        public GEst.Common.Fields.StringField PolicyStatus
        {
            get { return (GEst.Common.Fields.StringField)Fields[aPolicyStatus]; }
        }
        /// <summary>
        /// Атрибут Smo
        /// </summary>
        public GEst.Common.Fields.StringField Smo
        {
            get { return (GEst.Common.Fields.StringField)Fields[aSmo]; }
        }
        /// <summary>
        /// Атрибут Terr
        /// </summary>
        public GEst.Common.Fields.StringField Terr
        {
            get { return (GEst.Common.Fields.StringField)Fields[aTerr]; }
        }
        /// <summary>
        /// Атрибут PolicyValidFrom
        /// </summary>
        public GEst.Common.Fields.DateTimeField PolicyValidFrom
        {
            // Start of the policy validity period; this class sets no rule relating it to
            // PolicyValidTo.
            get { return (GEst.Common.Fields.DateTimeField)Fields[aPolicyValidFrom]; }
        }
        /// <summary>
        /// Атрибут PolicyValidTo
        /// </summary>
        public GEst.Common.Fields.DateTimeField PolicyValidTo
        {
            // End of the policy validity period; this class sets no rule relating it to
            // PolicyValidFrom.
            get { return (GEst.Common.Fields.DateTimeField)Fields[aPolicyValidTo]; }
        }
        /// <summary>
        /// Атрибут Gender
        /// </summary>
        public GEst.Common.Fields.ChoiceField Gender
        {
            // Choice field whose codes are listed in the _Gender class below: 0, 1 or 2.
            get { return (GEst.Common.Fields.ChoiceField)Fields[chGender]; }
        }
        /// <summary>
        /// Указатель FrzlResponseParseStatusdata
        /// </summary>
        public FRZL_RESPONSE_PARSE_STATUSDATA FrzlResponseParseStatusdata
        {
            // A null reference gives null here, and a reference to another type fails the cast.
            get { return (FRZL_RESPONSE_PARSE_STATUSDATA)Fields[pFrzlResponseParseStatusdata].Value; }
            set { Fields[pFrzlResponseParseStatusdata].Value = value; }
        }

        /// <summary>
        /// Path steps built from the attribute names, for use in expressions; each must stay in
        /// step with its constant.
        /// </summary>
        public static readonly GEst.Expression.StepString siaFrzlStatusDataID = new GEst.Expression.StepString(aFrzlStatusDataID);
        public static readonly GEst.Expression.StepString siaFio = new GEst.Expression.StepString(aFio);
        public static readonly GEst.Expression.StepString siaBirthDay = new GEst.Expression.StepString(aBirthDay);
        public static readonly GEst.Expression.StepString siaPolicyType = new GEst.Expression.StepString(aPolicyType);
        public static readonly GEst.Expression.StepString siaPolicySer = new GEst.Expression.StepString(aPolicySer);
        public static readonly GEst.Expression.StepString siaPolicyNumEnp = new GEst.Expression.StepString(aPolicyNumEnp);
        public static readonly GEst.Expression.StepString siaPolicyStatus = new GEst.Expression.StepString(aPolicyStatus);
        public static readonly GEst.Expression.StepString siaSmo = new GEst.Expression.StepString(aSmo);
        public static readonly GEst.Expression.StepString siaTerr = new GEst.Expression.StepString(aTerr);
        public static readonly GEst.Expression.StepString siaPolicyValidFrom = new GEst.Expression.StepString(aPolicyValidFrom);
        public static readonly GEst.Expression.StepString siaPolicyValidTo = new GEst.Expression.StepString(aPolicyValidTo);
        public static readonly GEst.Expression.StepString sipFrzlResponseParseStatusdata = new GEst.Expression.StepString(pFrzlResponseParseStatusdata);
        /// <summary>
        /// Step for the choice attribute, named with the "ch" prefix in the same way as its
        /// constant.
        /// </summary>
        public static readonly GEst.Expression.StepString sichGender = new GEst.Expression.StepString(chGender);
        
        /// <summary>
        /// Выборка для атрибута Gender Пол
        /// </summary>
        public static class _Gender
        {
            /// <summary>
            /// отсутствует
            /// </summary>
            public const int _0 = 0;
            /// <summary>
            /// мужской
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// женский
            /// </summary>
            public const int _2 = 2;
        }

        /// <summary>
        /// Возвращает экземпляр объекта IES.FRZL_STATUS_DATA
        /// </summary>
        /// <param name="isNew">Если true, будет создан новый объект, иначе объект будет в состоянии ReadOnly</param>
        /// <returns>Новый экземпляр объкта IES.FRZL_STATUS_DATA</returns>
        public static new FRZL_STATUS_DATA GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
        {
            // With no apartment the global instance factory is used, otherwise the apartment
            // builds the object so it belongs to that collection.
            if (apartment == null)
                return (FRZL_STATUS_DATA)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            else
                return (FRZL_STATUS_DATA)apartment.GetInstance(_Entity, isNew);
        }
        
        /// <summary>
        /// Возвращает экземпляр объекта IES.FRZL_STATUS_DATA
        /// </summary>
        /// <param name="primaryKey">Первичный ключ объекта</param>
        /// <returns>Экземпляр объекта IES.FRZL_STATUS_DATA</returns>
        public static new FRZL_STATUS_DATA GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
        {
            // Same choice of factory as above, but the object is looked up by primary key instead
            // of created.
            if (apartment == null)
                return (FRZL_STATUS_DATA)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            else
                return (FRZL_STATUS_DATA)apartment.GetInstance(_Entity, primaryKey);
        }
    }

}
