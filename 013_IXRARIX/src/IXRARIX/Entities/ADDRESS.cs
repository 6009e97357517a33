using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Text;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;


namespace IXRARIX.Entities
{
    /// <summary>
    /// Адрес
    /// </summary>
    [Serializable]
    public class ADDRESS : IESDataObject
    {
        /// <summary>
        /// These names index Fields and must match the attribute names in the description.
        /// </summary>
        public const string
            aAddressID = "AddressID",
            aHouse = "House",
            aBlock = "Block",
            aFlat = "Flat",
            aHouseLet = "HouseLet",
            aFlatLet = "FlatLet",
            aCityText = "CityText",
            aStreetText = "StreetText",
            aDateRegistration = "DateRegistration",
            aEditDate = "EditDate";

        public const string
            pCity = "City",
            pStreet = "Street";

        /// <summary>
        /// Address and OCATO are computed attributes. Their values come from CalculateAttribute,
        /// not from stored input.
        /// </summary>
        public const string
            aAddress = "Address",
            aOCATO = "OCATO";

        public const string
            ObjectDescription = @"Адрес",
            _Entity = @"IES.ADDRESS";

        /// <summary>
        /// This separator goes between address parts. For example, after the city it turns "г.Омск"
        /// into "г.Омск, ".
        /// </summary>
        private const string SEPARATOR = ", ";

        /// <summary>
        /// Создает новый объект типа <see cref="ADDRESS"/>
        /// </summary>
        public ADDRESS()
            : base(_Entity)
        {

        }

        /// <summary>
        /// Создает новый объект типа <see cref="ADDRESS"/> с указанным набором данных.
        /// </summary>
        /// <param name="DataName">Имя набора данных, которому принадлежит объект.</param>
        protected ADDRESS(System.String DataName)
            : base(DataName)
        {
        }

        protected ADDRESS(IObjectDescription od, Apartment apartment, System.Object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ADDRESS"/> сериализованными данными.
        /// </summary>
        /// <param name="info">Объект <see cref="T:System.Runtime.Serialization.SerializationInfo"/>, содержащий сериализованные данные, необходимые для инициализации нового экземпляра.</param>
        /// <param name="context">Объект <see cref="T:System.Runtime.Serialization.StreamingContext"/>, содержащий контекстную информацию, связанную с сериализацией.</param>
        protected ADDRESS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// This override makes loads by key produce ADDRESS objects.
        /// </summary>
        protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ADDRESS(od, apartment, pkValue);
        }

        protected override GEst.Common.BaseObject KernelGetObject()
        {
            return new ADDRESS(base.DataName);
        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.GuidField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута AddressID.
        /// </summary>
        public GEst.Common.Fields.GuidField AddressID
        {
            get
            {
                return (GEst.Common.Fields.GuidField)base.Fields[ADDRESS.aAddressID];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута House.
        /// </summary>
        public GEst.Common.Fields.StringField House
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aHouse];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута Block.
        /// </summary>
        public GEst.Common.Fields.StringField Block
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aBlock];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута Flat.
        /// </summary>
        public GEst.Common.Fields.StringField Flat
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aFlat];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута HouseLet.
        /// </summary>
        public GEst.Common.Fields.StringField HouseLet
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aHouseLet];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута FlatLet.
        /// </summary>
        public GEst.Common.Fields.StringField FlatLet
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aFlatLet];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута CityText.
        /// </summary>
        public GEst.Common.Fields.StringField CityText
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aCityText];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.StringField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута StreetText.
        /// </summary>
        public GEst.Common.Fields.StringField StreetText
        {
            get
            {
                return (GEst.Common.Fields.StringField)base.Fields[ADDRESS.aStreetText];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.DateTimeField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута DateRegistration.
        /// </summary>
        public GEst.Common.Fields.DateTimeField DateRegistration
        {
            get
            {
                return (GEst.Common.Fields.DateTimeField)base.Fields[ADDRESS.aDateRegistration];
            }

        }

        /// <summary>
        /// Возвращает объект типа <see cref="GEst.Common.Fields.DateTimeField" /> - описатель поля объекта <see cref="ADDRESS"/> для атрибута EditDate.
        /// </summary>
        public GEst.Common.Fields.DateTimeField EditDate
        {
            get
            {
                return (GEst.Common.Fields.DateTimeField)base.Fields[ADDRESS.aEditDate];
            }

        }

        /// <summary>
        /// Получает или задает значение ссылки типа <see cref="CITY"/>
        /// </summary>
        public CITY City
        {
            get
            {
                // The reference getters return null when nothing is linked, and the address line
                // checks for that.
                return (CITY)base.Fields[ADDRESS.pCity].Value;
            }

            set
            {
                base.Fields[ADDRESS.pCity].Value = value;
            }
        }

        /// <summary>
        /// Получает или задает значение ссылки типа <see cref="STREET"/>
        /// </summary>
        public STREET Street
        {
            get
            {
                return (STREET)base.Fields[ADDRESS.pStreet].Value;
            }

            set
            {
                base.Fields[ADDRESS.pStreet].Value = value;
            }
        }

        /// <summary>
        /// Возвращает экземпляр объекта ADDRESS.
        /// </summary>
        public new static ADDRESS GetInstance(System.Boolean isNew = true, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (ADDRESS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
            }
            else return (ADDRESS)apartment.GetInstance(_Entity, isNew);
        }

        /// <summary>
        /// Возвращает экземпляр объекта ADDRESS.
        /// </summary>
        public new static ADDRESS GetInstance(System.Object primaryKey, GEst.Common.Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (ADDRESS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
            }
            else return (ADDRESS)apartment.GetInstance(_Entity, primaryKey);
        }

        /// <summary>
        /// Рассчитывает указанный атрибут.
        /// </summary>
        /// <param name="of">Дескриптор колонки.</param>
        /// <param name="step">Атрибут, для которого необходимо выполнить расчет.</param>
        protected override void CalculateAttribute(GEst.Common.IObjectField of, GEst.Expression.StepString step)
        {
            // The switch is keyed on the attribute name. Any attribute not handled here falls
            // through to the base calculation.
            switch (of.Description.Name)
            {
                // Worked example. City type "с", district "Лесной", city name "Ясное", street type
                // "ул", street name "Мира", House "5", HouseLet "А", Block "2", Flat "10", FlatLet
                // "Б". The result is "Лесной р-н, с.Ясное, ул.Мира, д.5А, корп.2,  кв.10Б".
                case aAddress: // Получение строки адреса по частям
                    StringBuilder sb = new StringBuilder();
                    // A linked City takes priority. CityText is used only when there is no
                    // reference.
                    if (City != null)
                    {
                        if (!string.IsNullOrEmpty(City.CityType.Value))
                        {
                            // The district prefix is added only when the settlement type is not
                            // "г" and a district is linked.
                            if (City.CityType.Value != "г" && City.Rajon != null)
                            {
                                sb.Append(City.Rajon.Name.Value).Append(" р-н")
                                  .Append(SEPARATOR);
                            }

                            // The type is written with a dot directly before the name, for example
                            // "г." + "Омск".
                            sb.Append(City.CityType.Value).Append(".");
                        }

                        // The city name is appended even when CityType is empty. In that case no
                        // type prefix appears.
                        sb.Append(City.Name.Value)
                          .Append(SEPARATOR);
                    }
                    else
                    {
                        if (!CityText.IsEmpty) sb.Append(CityText.Value).Append(SEPARATOR);
                    }

                    // A linked street with an empty name is treated like no street, and StreetText
                    // is used instead.
                    if (Street != null && !string.IsNullOrEmpty(Street.Name.Value))
                    {
                        if (!string.IsNullOrEmpty(Street.StreetType.Value))
                        {
                            sb.Append(Street.StreetType.Value).Append(".");
                        }

                        sb.Append(Street.Name.Value)
                          .Append(SEPARATOR);
                    }
                    else
                    {
                        if (!StreetText.IsEmpty)
                        {
                            sb.Append(StreetText.Value).Append(SEPARATOR);
                        }
                    }

                    // The house part is added only when House has a value. HouseLet on its own is
                    // never shown.
                    if (!string.IsNullOrEmpty(House.Value))
                    {
                        sb.Append("д.").Append(House.Value);

                        if (!string.IsNullOrEmpty(HouseLet.Value))
                        {
                            sb.Append(HouseLet.Value);
                        }

                        // The separator after the house (and its letter) is added only when a
                        // block or flat follows.
                        if (!string.IsNullOrEmpty(Block.Value) || !string.IsNullOrEmpty(Flat.Value))
                        {
                            sb.Append(SEPARATOR);
                        }
                    }

                    if (!string.IsNullOrEmpty(Block.Value))
                    {
                        sb.Append("корп.").Append(Block.Value);

                        if (!string.IsNullOrEmpty(Flat.Value))
                        {
                            sb.Append(SEPARATOR);
                        }
                    }

                    // The flat part always begins with a space, so it separates from the preceding
                    // text even without a comma.
                    if (!string.IsNullOrEmpty(Flat.Value))
                    {
                        sb.Append(" кв.").Append(Flat.Value);

                        if (!string.IsNullOrEmpty(FlatLet.Value))
                            sb.Append(FlatLet.Value);
                    }

                    // For an address with no parts at all, the result is an empty string, not
                    // null.
                    of.Value = sb.ToString();
                    break;
                // The street's code is preferred. The city's code is used only when the street has
                // none.
                case aOCATO: // Расчет ОКАТО
                    string ocato = null;

                    if (Street != null && !Street.Okato.IsEmpty)
                    {
                        ocato = Street.Okato.Value;
                    }
                    else if (City != null && !City.Okato.IsEmpty)
                    {
                        ocato = City.Okato.Value;
                    }

                    // When neither reference supplies a code, the attribute is set to null, not to
                    // an empty string.
                    if (ocato == null)
                        of.IsNull = true;
                    else
                        of.Value = ocato;
                    break;
                default:
                    base.CalculateAttribute(of, step);
                    break;
            }
        }

        /// <summary>
        /// Создает полную копию объекта.
        /// </summary>
        public ADDRESS Copy()
        {
            // Only a stored object can be copied. A new object throws ArgumentException.
            if (!this.IsNew)
            {
                // All attributes are fetched first, so the values copied below come from the store
                // and are not left unloaded.
                this.FetchAttributes = new PathsCollection(Step.All);
                this.Fetch(false);
                // The copy is a new object. AddressID and EditDate are not carried over.
                ADDRESS address = GetInstance();
                address.Block.Value = (this.Block.Value);
                // GetTheSame is used for the references rather than assigning this object's City
                // and Street directly.
                if (this.City != null) address.City = this.City.GetTheSame();
                address.CityText.Value = (this.CityText.Value);
                address.Flat.Value = (this.Flat.Value);
                address.FlatLet.Value = (this.FlatLet.Value);
                address.House.Value = (this.House.Value);
                address.HouseLet.Value = (this.HouseLet.Value);
                // DateRegistration is copied only when it is set, so the copy keeps its own
                // default otherwise.
                if (!this.DateRegistration.IsNull)
                    address.DateRegistration.Value = (this.DateRegistration.Value);
                if (this.Street != null) address.Street = this.Street.GetTheSame();
                address.StreetText.Value = (this.StreetText.Value);
                return address;
            }
            else
            {
                throw new ArgumentException("Для нового объекта копию сделать нельзя!");
            }
        }

        /// <summary>
        /// Рассчитывает все атрибуты, от которых зависит расчет указанного атрибута.
        /// </summary>
        /// <param name="context">Контекст для расчета атрибутов.</param>
        public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            // During validation, the status and code of the linked city and street must be loaded.
            // InternalValidate reads ActualStatus, and those paths are added here.
            PathsCollection result = base.GetRequiredAttributes(context);

            if (context is ValidationContext)
            {
                result.Add(new Path(sipCity, CITY.sichActualStatus));
                result.Add(new Path(sipStreet, STREET.sichActualStatus));
                result.Add(new Path(sipCity, CITY.siaOkato));
                result.Add(new Path(sipStreet, STREET.siaOkato));
            }

            return result;
        }

        protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
        {
            // A missing City returns at once, so the street is not checked in that case.
            ValidateErrorsCollection res = base.InternalValidate(context);
            // Проверка актуальности улицы
            if (City == null)
            {
                res[this, sipCity] = "Обязательное поле";
                return res;
            }

            // An ActualStatus other than 0 counts as outdated. A null status is accepted as
            // current.
            if (!City.ActualStatus.IsNull && City.ActualStatus.Value != 0)
            {
                res[this, sipCity] = "Указан устаревший населенный пункт";
            }

            // The street is optional, and only a linked street with a non-zero status is reported.
            if (Street != null && !Street.ActualStatus.IsNull && Street.ActualStatus.Value != 0)
            {
                res[this, sipStreet] = "Указана устаревшая улица";
            }

            return res;
        }

        /// <summary>
        /// Возвращает строковое значение атрибута "Address"
        /// </summary>
        public string AddressString
        { get => GetAttributeAsString(siaAddress); }

        /// <summary>
        /// Путь к атрибуту объекта AddressID.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaAddressID = new GEst.Expression.StepString("AddressID");

        /// <summary>
        /// Путь к атрибуту объекта House.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaHouse = new GEst.Expression.StepString("House");

        /// <summary>
        /// Путь к атрибуту объекта Block.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaBlock = new GEst.Expression.StepString("Block");

        /// <summary>
        /// Путь к атрибуту объекта Flat.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaFlat = new GEst.Expression.StepString("Flat");

        /// <summary>
        /// Путь к атрибуту объекта HouseLet.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaHouseLet = new GEst.Expression.StepString("HouseLet");

        /// <summary>
        /// Путь к атрибуту объекта FlatLet.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaFlatLet = new GEst.Expression.StepString("FlatLet");

        /// <summary>
        /// Путь к атрибуту объекта CityText.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaCityText = new GEst.Expression.StepString("CityText");

        /// <summary>
        /// Путь к атрибуту объекта StreetText.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaStreetText = new GEst.Expression.StepString("StreetText");

        /// <summary>
        /// Путь к атрибуту объекта DateRegistration.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaDateRegistration = new GEst.Expression.StepString("DateRegistration");

        /// <summary>
        /// Путь к атрибуту объекта EditDate.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaEditDate = new GEst.Expression.StepString("EditDate");

        /// <summary>
        /// Путь к ссылке City.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString sipCity = new GEst.Expression.StepString("City");

        /// <summary>
        /// Путь к ссылке Street.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString sipStreet = new GEst.Expression.StepString("Street");

        /// <summary>
        /// Путь к атрибуту объекта Address.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaAddress = new GEst.Expression.StepString("Address");

        /// <summary>
        /// Путь к атрибуту объекта OCATO.
        /// </summary>
        /// <exclude />
        /// <remarks>
        /// Используются только при построении выражений.
        /// </remarks>
        public static readonly GEst.Expression.StepString siaOCATO = new GEst.Expression.StepString("OCATO");

    }
}
