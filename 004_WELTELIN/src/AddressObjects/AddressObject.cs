namespace AddressObjects
{
	using System;
	using Values;
	using __n217da23f8c31af50beedc1dd;
	using Dates;
	using Statuses;
	using NormDocs;
	using Flags;
	using Types;
	using EntityBase;
	using Domain;
	using Sessions;
	using i;
	using Metadata;
	using Records;
	using System.Runtime.Serialization;
	
	
	/// <summary>
	/// Адресные объекты
	/// </summary>
	[Serializable()]
	public class AddressObject : DataObjectBase
	{
		/// <summary>
		/// The parameterless constructor binds to this source name. FetchOrCreate and FetchByKey
		/// also use it in both branches, with or without a partition. Changing it moves every
		/// default instance and every fetch to another source. A subclass using the protected
		/// DataName constructor still fetches from this name through the static methods.
		/// </summary>
		private const string SourceName = "WELTELIN.ADDROBJ";

		/// <summary>
		/// Each key repeats the field-name literal that its matching property passes to the
		/// accessor. The key and the property are not linked in code, so renaming a field means
		/// changing both the key here and the string in the getter. These keys are static and
		/// shared by all instances.
		/// </summary>
		public static readonly PropertyKey AoGuidKey = new PropertyKey("AOGUID");
		public static readonly PropertyKey FormalNameKey = new PropertyKey("FORMALNAME");
		public static readonly PropertyKey RegionCodeKey = new PropertyKey("REGIONCODE");
		public static readonly PropertyKey AutoCodeKey = new PropertyKey("AUTOCODE");
		public static readonly PropertyKey AreaCodeKey = new PropertyKey("AREACODE");
		public static readonly PropertyKey CityCodeKey = new PropertyKey("CITYCODE");
		public static readonly PropertyKey CtarCodeKey = new PropertyKey("CTARCODE");
		public static readonly PropertyKey PlaceCodeKey = new PropertyKey("PLACECODE");
		public static readonly PropertyKey PlanCodeKey = new PropertyKey("PLANCODE");
		public static readonly PropertyKey StreetCodeKey = new PropertyKey("STREETCODE");
		public static readonly PropertyKey ExtrCodeKey = new PropertyKey("EXTRCODE");
		public static readonly PropertyKey SextCodeKey = new PropertyKey("SEXTCODE");
		public static readonly PropertyKey OffNameKey = new PropertyKey("OFFNAME");
		public static readonly PropertyKey PostalCodeKey = new PropertyKey("POSTALCODE");
		public static readonly PropertyKey IfnsFlKey = new PropertyKey("IFNSFL");
		public static readonly PropertyKey IfnsUlKey = new PropertyKey("IFNSUL");
		public static readonly PropertyKey TerrIfnsFlKey = new PropertyKey("TERRIFNSFL");
		public static readonly PropertyKey TerrIfnsUlKey = new PropertyKey("TERRIFNSUL");
		public static readonly PropertyKey OkatoKey = new PropertyKey("OKATO");
		public static readonly PropertyKey OktmoKey = new PropertyKey("OKTMO");
		public static readonly PropertyKey UpdateDateKey = new PropertyKey("UPDATEDATE");
		public static readonly PropertyKey ShortNameKey = new PropertyKey("SHORTNAME");
		public static readonly PropertyKey AoLevelKey = new PropertyKey("AOLEVEL");
		public static readonly PropertyKey ParentGuidKey = new PropertyKey("PARENTGUID");
		public static readonly PropertyKey AoIdKey = new PropertyKey("AOID");
		public static readonly PropertyKey PrevIdKey = new PropertyKey("PREVID");
		public static readonly PropertyKey NextIdKey = new PropertyKey("NEXTID");
		public static readonly PropertyKey CodeKey = new PropertyKey("CODE");
		public static readonly PropertyKey PlainCodeKey = new PropertyKey("PLAINCODE");
		public static readonly PropertyKey CentStatusKey = new PropertyKey("CENTSTATUS");
		public static readonly PropertyKey OperStatusKey = new PropertyKey("OPERSTATUS");
		public static readonly PropertyKey CurrStatusKey = new PropertyKey("CURRSTATUS");
		public static readonly PropertyKey StartDateKey = new PropertyKey("STARTDATE");
		public static readonly PropertyKey EndDateKey = new PropertyKey("ENDDATE");
		public static readonly PropertyKey CadNumKey = new PropertyKey("CADNUM");
		/// <summary>
		/// This key alone is mixed case, and the IsDelete getter uses the same "IsDelete" literal.
		/// Keep the spelling exactly as it is and don't upper-case it like its neighbours, or the
		/// key and the getter will name different fields.
		/// </summary>
		public static readonly PropertyKey IsDeleteKey = new PropertyKey("IsDelete");
		public static readonly PropertyKey ActStatusKey = new PropertyKey("ACTSTATUS");
		public static readonly PropertyKey LiveStatusKey = new PropertyKey("LIVESTATUS");
		public static readonly PropertyKey DivTypeKey = new PropertyKey("DIVTYPE");
		public static readonly PropertyKey NormDocKey = new PropertyKey("NORMDOC");

		/// <summary>
		/// Глобальный идентификатор адресного объекта
		/// </summary>
		public GuidValue AoGuid => (GuidValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "AOGUID");

		/// <summary>
		/// Формализованное наименование
		/// </summary>
		public TextValue FormalName => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "FORMALNAME");

		/// <summary>
		/// Код региона
		/// </summary>
		public TextValue RegionCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "REGIONCODE");

		/// <summary>
		/// Код автономии
		/// </summary>
		public TextValue AutoCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "AUTOCODE");

		/// <summary>
		/// Код района
		/// </summary>
		public TextValue AreaCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "AREACODE");

		/// <summary>
		/// Код города
		/// </summary>
		public TextValue CityCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CITYCODE");

		/// <summary>
		/// Код внутригородского района
		/// </summary>
		public TextValue CtarCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CTARCODE");

		/// <summary>
		/// Код населённого пункта
		/// </summary>
		public TextValue PlaceCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PLACECODE");

		/// <summary>
		/// Код элемента планировочной структуры
		/// </summary>
		public TextValue PlanCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PLANCODE");

		/// <summary>
		/// Код улицы
		/// </summary>
		public TextValue StreetCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "STREETCODE");

		/// <summary>
		/// Код дополнительного адресообразующего элемента
		/// </summary>
		public TextValue ExtrCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "EXTRCODE");

		/// <summary>
		/// Код подчинённого дополнительного адресообразующего элемента
		/// </summary>
		public TextValue SextCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "SEXTCODE");

		/// <summary>
		/// Официальное наименование
		/// </summary>
		public TextValue OffName => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OFFNAME");

		/// <summary>
		/// Почтовый индекс
		/// </summary>
		public TextValue PostalCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "POSTALCODE");

		/// <summary>
		/// ИФНС ФЛ
		/// </summary>
		public TextValue IfnsFl => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IFNSFL");

		/// <summary>
		/// ИФНС ЮЛ
		/// </summary>
		public TextValue IfnsUl => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IFNSUL");

		/// <summary>
		/// Территориальный участок ИФНС ФЛ
		/// </summary>
		public TextValue TerrIfnsFl => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "TERRIFNSFL");

		/// <summary>
		/// Территориальный участок ИФНС ЮЛ
		/// </summary>
		public TextValue TerrIfnsUl => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "TERRIFNSUL");

		/// <summary>
		/// ОКАТО
		/// </summary>
		public TextValue Okato => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OKATO");

		/// <summary>
		/// ОКТМО
		/// </summary>
		public TextValue Oktmo => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OKTMO");

		/// <summary>
		/// Дата внесения записи
		/// </summary>
		public DateValue UpdateDate => (DateValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "UPDATEDATE");

		/// <summary>
		/// Краткое наименование типа объекта
		/// </summary>
		public TextValue ShortName => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "SHORTNAME");

		/// <summary>
		/// Уровень адресного объекта
		/// </summary>
		public SmallIntValue AoLevel => (SmallIntValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "AOLEVEL");

		/// <summary>
		/// Идентификатор родительского объекта
		/// </summary>
		public GuidValue ParentGuid => (GuidValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PARENTGUID");

		/// <summary>
		/// Уникальный идентификатор записи
		/// </summary>
		public GuidValue AoId => (GuidValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "AOID");

		/// <summary>
		/// Идентификатор предыдущей исторической записи
		/// </summary>
		public GuidValue PrevId => (GuidValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PREVID");

		/// <summary>
		/// Идентификатор последующей исторической записи
		/// </summary>
		public GuidValue NextId => (GuidValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NEXTID");

		/// <summary>
		/// Код адресного объекта одной строкой с признаком актуальности из классификатора
		/// </summary>
		public TextValue Code => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CODE");

		/// <summary>
		/// Код адресного объекта одной строкой без признака актуальности
		/// </summary>
		public TextValue PlainCode => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "PLAINCODE");

		/// <summary>
		/// Статус центра
		/// </summary>
		public SmallIntValue CentStatus => (SmallIntValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CENTSTATUS");

		/// <summary>
		/// Статус действия над записью
		/// </summary>
		public SmallIntValue OperStatus => (SmallIntValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "OPERSTATUS");

		/// <summary>
		/// Статус актуальности КЛАДР 4.0
		/// </summary>
		public SmallIntValue CurrStatus => (SmallIntValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CURRSTATUS");

		/// <summary>
		/// Дата начала действия записи
		/// </summary>
		public DateValue StartDate => (DateValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "STARTDATE");

		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
		public DateValue EndDate => (DateValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "ENDDATE");

		/// <summary>
		/// Кадастровый номер
		/// </summary>
		public TextValue CadNum => (TextValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "CADNUM");

		/// <summary>
		/// Флаг IsDelete
		/// </summary>
		public FlagValue IsDelete => (FlagValue)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "IsDelete");

		/// <summary>
		/// Статус актуальности адресного объекта
		/// </summary>
		public DivisionType ActStatus => (DivisionType)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "ACTSTATUS");

		/// <summary>
		/// Признак действующего адресного объекта
		/// </summary>
		public DivisionType LiveStatus => (DivisionType)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "LIVESTATUS");

		/// <summary>
		/// Тип деления
		/// </summary>
		public DivisionType DivType => (DivisionType)FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "DIVTYPE");

		/// <summary>
		/// Нормативный документ
		/// </summary>
		public NormDoc NormDoc
		{
			get
			{
				// Unlike the other properties, which cast the raw field value directly, this one
				// passes it through ValueConverter before the cast. The cast to NormDoc is a hard
				// cast: a null result comes back as null, and a non-null result of any other type
				// throws InvalidCastException.
				return (NormDoc)ValueConverter.qs(FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NORMDOC"));
			}
			// NormDoc is the only property here with a setter; every other field is read-only
			// through this class.
			set
			{
				// The value is written to the same "NORMDOC" field the getter reads, so the two
				// literals must stay identical.
				ValueWriter.d3b104e74a00465dafdda650dcd08a58(FieldAccessor.qq(AccessorHolder.d10959cb48ef4775b93dddcd77135584(this), "NORMDOC"), value);
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AddressObject() : base(SourceName) { }

		/// <summary>
		/// Конструктор с указанием источника данных
		/// </summary>
		/// <param name="DataName">имя источника данных</param>
		protected AddressObject(string DataName) : base(DataName) { }

		/// <summary>
		/// Переопределенный конструктор получения первой записи коллекции
		/// </summary>
		/// <param name="isFull">значения всех полей или только pk и id</param>
		public static AddressObject FetchOrCreate(bool isFull = true, Partition apartment = null) => (apartment == null) ? (AddressObject)TableLoader.qv(SourceName, isFull) : (AddressObject)ContextTableLoader.f4f5152662c445d180b8d4b96ade3de2(apartment, SourceName, isFull);

		/// <summary>
		/// Конструктор получения конкретной записи по условию
		/// </summary>
		/// <param name="where">условие для выборки</param>
		public static AddressObject FetchByKey(object where, Partition apartment = null) => (apartment == null) ? (AddressObject)TableFactory.f1fd9ec96fd94e0fbb322c30f31c9189(SourceName, where) : (AddressObject)ContextTableFactory.d4617c22e26c445cbce758a1946f6a0d(apartment, SourceName, where);

		#region protected members
		/// <summary>
		/// CreateEntity calls this constructor to build an instance from server data. That override
		/// makes such records come back as AddressObject rather than the base DataRecord. A derived
		/// class needs its own CreateEntity override and constructor to get its own type back.
		/// </summary>
		protected AddressObject(ObjectDefinition od, Partition apartment, object pkValue) : base(od, apartment, pkValue) { }

		/// <summary>
		/// Перегрузка метода создающего новый экземпляр класса на основе полученных от
		/// сервера данных
		/// </summary>
		/// <param name="od">Источник информации об объекте</param>
		/// <param name="apartment">Квартира ассоциированная с объектом</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Новый экземпляр кастомного класса ADDROBJ</returns>
		protected override DataRecord CreateEntity(ObjectDefinition od, Partition apartment, object pkValue) =>
			new AddressObject(od, apartment, pkValue);

		/// <summary>
		/// Перегрузка метода, создающего копию экземпляра класса
		/// </summary>
		/// <returns>Копия экземпляра кастомного класса ADDROBJ</returns>
		protected override DataRecord CloneEntity() =>
			new AddressObject(EntityCopier.qn(this));

		/// <summary>
		/// Конструктор десериализации
		/// </summary>
		protected AddressObject(SerializationInfo info, StreamingContext context) : base(info, context) { }

		#endregion protected members
	}
}
