namespace IXRARIX.Entities
{
  using System;
  using System.Data;
  using System.Runtime.CompilerServices;

  using GEst.Common;
  using GEst.Common.Fields;

  using GEst.Expression;

  using RaldaVia.Entities;

  /// <summary>
  /// Добавленный атрибут - история изменения
  /// </summary>
  [Serializable]
  public class ENTITY_ATTRIBUTES_CHANGE : IESDataObject
  {
    #region Constants and Fields

    /// <summary>
    /// Поле: "Код изменения" (EntityAttributesChangeID)
    /// </summary>
    public const string aEntityAttributesChangeID = "EntityAttributesChangeID";

    /// <summary>
    /// Поле: "Реальный индекс атрибута в DataCache" (AttrIndex)
    /// </summary>
    public const string aAttrIndex = "AttrIndex";

    /// <summary>
    /// Поле: "Лексема атрибута" (Name)
    /// </summary>
    public const string aName = "Name";

    /// <summary>
    /// Поле: "Описание атрибута" (AttrDescription)
    /// </summary>
    public const string aAttrDescription = "AttrDescription";

    /// <summary>
    /// Поле: "Системный тип данных" (SystemType)
    /// </summary>
    public const string aSystemType = "SystemType";

    /// <summary>
    /// Поле: "Максимальная длина атрибута" (MaxLength)
    /// </summary>
    public const string aMaxLength = "MaxLength";

    /// <summary>
    /// Поле: "Точность атрибута" (Precision)
    /// </summary>
    public const string aPrecision = "Precision";

    /// <summary>
    /// Поле: "Число значащих цифр атрибута" (Scale)
    /// </summary>
    public const string aScale = "Scale";

    /// <summary>
    /// Поле: "Формат по умолчанию" (DefaultFormat)
    /// </summary>
    public const string aDefaultFormat = "DefaultFormat";

    /// <summary>
    /// Поле: "Вычисляемое поле" (IsCalculated)
    /// </summary>
    public const string aIsCalculated = "IsCalculated";

    /// <summary>
    /// Поле: "Признак для спец. атрибута" (IsFlag)
    /// </summary>
    public const string aIsFlag = "IsFlag";

    /// <summary>
    /// Поле: "Поле обязательно" (IsRequired)
    /// </summary>
    public const string aIsRequired = "IsRequired";

    /// <summary>
    /// Поле: "Имя атрибута в БД" (MappingName)
    /// </summary>
    public const string aMappingName = "MappingName";

    /// <summary>
    /// Поле: "Сохранять в базе данных" (IsSave)
    /// </summary>
    public const string aIsSave = "IsSave";

    /// <summary>
    /// Поле: "Называние атрибута для связи 1:1" (LinkAttributeName)
    /// </summary>
    public const string aLinkAttributeName = "LinkAttributeName";

    /// <summary>
    /// Поле: "Данные справочных значений" (ChoiceAttributeData)
    /// </summary>
    public const string aChoiceAttributeData = "ChoiceAttributeData";

    /// <summary>
    /// Поле: "Хранимое значение" (IsStored)
    /// </summary>
    public const string aIsStored = "IsStored";

    /// <summary>
    /// Поле: "Лексема выбора атрибута в ИЭС" (AttrLexem)
    /// </summary>
    public const string aAttrLexem = "AttrLexem";

    /// <summary>
    /// Поле: "Пути построения" (PathsAttributes)
    /// </summary>
    public const string aPathsAttributes = "PathsAttributes";

    /// <summary>
    /// Поле: "Критерий кеширования" (IsCashed)
    /// </summary>
    public const string aIsCashed = "IsCashed";

    /// <summary>
    /// Поле: "Дополнительный атрибут" (IsAdditional)
    /// </summary>
    public const string aIsAdditional = "IsAdditional";

    /// <summary>
    /// Поле: "Отображаемая таблица при маппинге" (MappingTable)
    /// </summary>
    public const string aMappingTable = "MappingTable";

    /// <summary>
    /// Поле: "Маппинг таблицы при работе в маппинге" (MappingRefTable)
    /// </summary>
    public const string aMappingRefTable = "MappingRefTable";

    /// <summary>
    /// Поле: "Детальные параметры атрибутов" (ParametersData)
    /// </summary>
    public const string aParametersData = "ParametersData";

    /// <summary>
    /// Поле: "Настройки пользовательских колонок" (CustomsData)
    /// </summary>
    public const string aCustomsData = "CustomsData";

    /// <summary>
    /// Поле: "Необходимые атрибуты для работы" (RequiredAttributes)
    /// </summary>
    public const string aRequiredAttributes = "RequiredAttributes";

    /// <summary>
    /// Поле: "Сортировочный атрибут" (SortingAttribute)
    /// </summary>
    public const string aSortingAttribute = "SortingAttribute";

    /// <summary>
    /// Поле: "Сопоставление с типом в модели базы данных" (EnumType)
    /// </summary>
    public const string aEnumType = "EnumType";

    /// <summary>
    /// Поле: "Идентификатор" (IsIdentity)
    /// </summary>
    public const string aIsIdentity = "IsIdentity";

    /// <summary>
    /// Поле: "Свойство или принадлежность ИЭС" (IsCustom)
    /// </summary>
    public const string aIsCustom = "IsCustom";

    /// <summary>
    /// Поле: "Удаление атрибута" (RemoveAction)
    /// </summary>
    public const string aRemoveAction = "RemoveAction";

    /// <summary>
    /// Поле: "Первичный ключ" (IsPrimaryKey)
    /// </summary>
    public const string aIsPrimaryKey = "IsPrimaryKey";

    /// <summary>
    /// Поле: "Дата изменения" (EditDate)
    /// </summary>
    public const string aEditDate = "EditDate";

    /// <summary>
    /// Поле: "Код атрибута" (EntitiesAttributesId)
    /// </summary>
    public const string aEntitiesAttributesId = "EntitiesAttributesId";

    /// <summary>
    /// Справочник: "Тип атрибута" (AttributeType)
    /// </summary>
    public const string chAttributeType = "AttributeType";

    /// <summary>
    /// Справочник: "Тип переноса" (MappingType)
    /// </summary>
    public const string chMappingType = "MappingType";

    /// <summary>
    /// Справочник: "Действие" (Action)
    /// </summary>
    public const string chAction = "Action";

    /// <summary>
    /// Строения: "Сущность" (EntityID)
    /// </summary>
    public const string pEntityID = "EntityID";

    /// <summary>
    /// Область для документирования объекта - выводится в качестве всплывающей подсказки * (ObjectDescription)
    /// </summary>
    public const string ObjectDescription = "Добавленный атрибут - история изменения";
    /// <summary>
    /// Идентификатор сущности "Добавленный атрибут - история изменения" (IES.ENTITY_ATTRIBUTES_CHANGE)
    /// </summary>
    public const string _Entity = "IES.ENTITY_ATTRIBUTES_CHANGE";

    #endregion Constants and Fields

    #region Constructors

    /// <summary>
    /// Создает экземпляр графической сущности "Добавленный атрибут - история изменения"
    /// </summary>
    public ENTITY_ATTRIBUTES_CHANGE() : base(_Entity) { }

    /// <summary>
    /// Создает экземпляр графической сущности "Добавленный атрибут - история изменения"
    /// </summary>
    protected ENTITY_ATTRIBUTES_CHANGE(string DataName) : base(DataName) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Добавленный атрибут - история изменения"
    /// </summary>
    /// <param name="od">Определение объекта</param>
    /// <param name="apartment">Контекст</param>
    /// <param name="pkValue">Значение ключа</param>
    protected ENTITY_ATTRIBUTES_CHANGE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Добавленный атрибут - история изменения"
    /// </summary>
    protected ENTITY_ATTRIBUTES_CHANGE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    #endregion Constructors

    #region Properties

    #region Property Accessors

    #region Own

    /// <summary>
    /// Создает экземпляр сущности "Добавленный атрибут - история изменения" (IES.ENTITY_ATTRIBUTES_CHANGE)
    /// </summary>
    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must return ENTITY_ATTRIBUTES_CHANGE itself. A plain BaseObject would fail casts to this
      // type such as those in GetInstance.
      return new ENTITY_ATTRIBUTES_CHANGE(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр сущности "Добавленный атрибут - история изменения" (IES.ENTITY_ATTRIBUTES_CHANGE)
    /// </summary>
    protected override BaseObject KernelGetObject() 
    { 
      // Uses this instance's DataName rather than _Entity, so a copy keeps the name passed to the
      // protected constructor. On a derived class that does not override this, it still yields
      // this base type.
      return new ENTITY_ATTRIBUTES_CHANGE(DataName);
    }

    #region Attributes

    /// <summary>
    /// Доступ к полю "Код изменения" (EntityAttributesChangeID)
    /// </summary>
    public GuidField EntityAttributesChangeID
    {
      // This Guid is the change row's own code. EntitiesAttributesId further down is a separate
      // Guid, and the two are easy to confuse when matching a change back to its attribute.
      get { return (GuidField)Fields[aEntityAttributesChangeID]; }
    }
    /// <summary>
    /// Доступ к полю "Реальный индекс атрибута в DataCache" (AttrIndex)
    /// </summary>
    public IntField AttrIndex
    {
      // AttrIndex is stored as given; this class does no range check on it, so negative values are
      // kept as well.
      get { return (IntField)Fields[aAttrIndex]; }
    }
    /// <summary>
    /// Доступ к полю "Лексема атрибута" (Name)
    /// </summary>
    public StringField Name
    {
      // CRITERIA_GROUP_HISTORY declares an aName with the same text, but each class reads its own
      // Fields, so the shared string does not tie the two together.
      get { return (StringField)Fields[aName]; }
    }
    /// <summary>
    /// Доступ к полю "Описание атрибута" (AttrDescription)
    /// </summary>
    public StringField AttrDescription
    {
      get { return (StringField)Fields[aAttrDescription]; }
    }
    /// <summary>
    /// Доступ к полю "Системный тип данных" (SystemType)
    /// </summary>
    public StringField SystemType
    {
      // SystemType is kept as text, not as a System.Type, so any parsing happens in the code that
      // reads it.
      get { return (StringField)Fields[aSystemType]; }
    }
    /// <summary>
    /// Доступ к полю "Максимальная длина атрибута" (MaxLength)
    /// </summary>
    public IntField MaxLength
    {
      // MaxLength, Precision and Scale are three separate IntFields with no cross-check in this
      // class. For example, a Scale of 6 with a Precision of 4 is stored without complaint.
      get { return (IntField)Fields[aMaxLength]; }
    }
    /// <summary>
    /// Доступ к полю "Точность атрибута" (Precision)
    /// </summary>
    public IntField Precision
    {
      get { return (IntField)Fields[aPrecision]; }
    }
    /// <summary>
    /// Доступ к полю "Число значащих цифр атрибута" (Scale)
    /// </summary>
    public IntField Scale
    {
      get { return (IntField)Fields[aScale]; }
    }
    /// <summary>
    /// Доступ к полю "Формат по умолчанию" (DefaultFormat)
    /// </summary>
    public StringField DefaultFormat
    {
      get { return (StringField)Fields[aDefaultFormat]; }
    }
    /// <summary>
    /// Доступ к полю "Вычисляемое поле" (IsCalculated)
    /// </summary>
    public BoolField IsCalculated
    {
      // Each flag from here on is its own BoolField. This class sets no defaults for them, unlike
      // IsActive in CRITERIA_GROUP_HISTORY.
      get { return (BoolField)Fields[aIsCalculated]; }
    }
    /// <summary>
    /// Доступ к полю "Признак для спец. атрибута" (IsFlag)
    /// </summary>
    public BoolField IsFlag
    {
      get { return (BoolField)Fields[aIsFlag]; }
    }
    /// <summary>
    /// Доступ к полю "Поле обязательно" (IsRequired)
    /// </summary>
    public BoolField IsRequired
    {
      get { return (BoolField)Fields[aIsRequired]; }
    }
    /// <summary>
    /// Доступ к полю "Имя атрибута в БД" (MappingName)
    /// </summary>
    public StringField MappingName
    {
      // MappingName, MappingTable and MappingRefTable are plain strings. This class does not check
      // them against the database.
      get { return (StringField)Fields[aMappingName]; }
    }
    /// <summary>
    /// Доступ к полю "Сохранять в базе данных" (IsSave)
    /// </summary>
    public BoolField IsSave
    {
      get { return (BoolField)Fields[aIsSave]; }
    }
    /// <summary>
    /// Доступ к полю "Называние атрибута для связи 1:1" (LinkAttributeName)
    /// </summary>
    public StringField LinkAttributeName
    {
      get { return (StringField)Fields[aLinkAttributeName]; }
    }
    /// <summary>
    /// Доступ к полю "Данные справочных значений" (ChoiceAttributeData)
    /// </summary>
    public StringField ChoiceAttributeData
    {
      // ChoiceAttributeData, PathsAttributes, ParametersData, CustomsData and RequiredAttributes
      // hold text whose layout this class neither defines nor validates.
      get { return (StringField)Fields[aChoiceAttributeData]; }
    }
    /// <summary>
    /// Доступ к полю "Хранимое значение" (IsStored)
    /// </summary>
    public BoolField IsStored
    {
      get { return (BoolField)Fields[aIsStored]; }
    }
    /// <summary>
    /// Доступ к полю "Лексема выбора атрибута в ИЭС" (AttrLexem)
    /// </summary>
    public StringField AttrLexem
    {
      get { return (StringField)Fields[aAttrLexem]; }
    }
    /// <summary>
    /// Доступ к полю "Пути построения" (PathsAttributes)
    /// </summary>
    public StringField PathsAttributes
    {
      get { return (StringField)Fields[aPathsAttributes]; }
    }
    /// <summary>
    /// Доступ к полю "Критерий кеширования" (IsCashed)
    /// </summary>
    public BoolField IsCashed
    {
      // Keep the name IsCashed exactly as written. The constant text must match the name in the
      // object description.
      get { return (BoolField)Fields[aIsCashed]; }
    }
    /// <summary>
    /// Доступ к полю "Дополнительный атрибут" (IsAdditional)
    /// </summary>
    public BoolField IsAdditional
    {
      get { return (BoolField)Fields[aIsAdditional]; }
    }
    /// <summary>
    /// Доступ к полю "Отображаемая таблица при маппинге" (MappingTable)
    /// </summary>
    public StringField MappingTable
    {
      get { return (StringField)Fields[aMappingTable]; }
    }
    /// <summary>
    /// Доступ к полю "Маппинг таблицы при работе в маппинге" (MappingRefTable)
    /// </summary>
    public StringField MappingRefTable
    {
      get { return (StringField)Fields[aMappingRefTable]; }
    }
    /// <summary>
    /// Доступ к полю "Детальные параметры атрибутов" (ParametersData)
    /// </summary>
    public StringField ParametersData
    {
      get { return (StringField)Fields[aParametersData]; }
    }
    /// <summary>
    /// Доступ к полю "Настройки пользовательских колонок" (CustomsData)
    /// </summary>
    public StringField CustomsData
    {
      get { return (StringField)Fields[aCustomsData]; }
    }
    /// <summary>
    /// Доступ к полю "Необходимые атрибуты для работы" (RequiredAttributes)
    /// </summary>
    public StringField RequiredAttributes
    {
      get { return (StringField)Fields[aRequiredAttributes]; }
    }
    /// <summary>
    /// Доступ к полю "Сортировочный атрибут" (SortingAttribute)
    /// </summary>
    public StringField SortingAttribute
    {
      get { return (StringField)Fields[aSortingAttribute]; }
    }
    /// <summary>
    /// Доступ к полю "Сопоставление с типом в модели базы данных" (EnumType)
    /// </summary>
    public StringField EnumType
    {
      // EnumType is a string and is separate from the AttributeType and MappingType choice fields
      // below.
      get { return (StringField)Fields[aEnumType]; }
    }
    /// <summary>
    /// Доступ к полю "Идентификатор" (IsIdentity)
    /// </summary>
    public BoolField IsIdentity
    {
      get { return (BoolField)Fields[aIsIdentity]; }
    }
    /// <summary>
    /// Доступ к полю "Свойство или принадлежность ИЭС" (IsCustom)
    /// </summary>
    public BoolField IsCustom
    {
      get { return (BoolField)Fields[aIsCustom]; }
    }
    /// <summary>
    /// Доступ к полю "Удаление атрибута" (RemoveAction)
    /// </summary>
    public BoolField RemoveAction
    {
      // RemoveAction is a BoolField kept apart from the Action choice, where code 1 also means
      // removal. This class does not keep the two in step.
      get { return (BoolField)Fields[aRemoveAction]; }
    }
    /// <summary>
    /// Доступ к полю "Первичный ключ" (IsPrimaryKey)
    /// </summary>
    public BoolField IsPrimaryKey
    {
      // IsPrimaryKey and IsIdentity are independent flags; setting one does not change the other
      // here.
      get { return (BoolField)Fields[aIsPrimaryKey]; }
    }
    /// <summary>
    /// Доступ к полю "Дата изменения" (EditDate)
    /// </summary>
    public DateTimeField EditDate
    {
      // EditDate gets no default from this class.
      get { return (DateTimeField)Fields[aEditDate]; }
    }
    /// <summary>
    /// Доступ к полю "Код атрибута" (EntitiesAttributesId)
    /// </summary>
    public GuidField EntitiesAttributesId
    {
      // A plain GuidField reference, so reading it loads no attribute object, unlike the EntityID
      // link below.
      get { return (GuidField)Fields[aEntitiesAttributesId]; }
    }

    #endregion Attributes

    #region Dictionaries

    /// <summary>
    /// Доступ к полю "Тип атрибута" (AttributeType)
    /// </summary>
    public ChoiceField AttributeType
    {
      // Codes 0 to 4 are listed in _AttributeType. The same numbers mean other kinds in
      // _MappingType; for example, 2 is logical here but string there.
      get { return (ChoiceField)Fields[chAttributeType]; }
    }
    /// <summary>
    /// Доступ к полю "Тип переноса" (MappingType)
    /// </summary>
    public ChoiceField MappingType
    {
      // Codes 0 to 5 are listed in _MappingType. Copying a number straight from AttributeType
      // changes its meaning: AttributeType 4 (date/time) would read as logical here.
      get { return (ChoiceField)Fields[chMappingType]; }
    }
    /// <summary>
    /// Доступ к полю "Действие" (Action)
    /// </summary>
    public ChoiceField Action
    {
      // Action codes start at 0: 0 is add, 1 is removal and 2 is change. A stored 0 therefore
      // reads as an add, not as an unset value.
      get { return (ChoiceField)Fields[chAction]; }
    }

    #endregion Dictionaries

    #region Links

    /// <summary>
    /// Доступ к полю "Сущность" (EntityID)
    /// </summary>
    public ENTITIES EntityID
    {
      // Despite the ID suffix, this returns the linked ENTITIES object, or null when nothing is
      // linked. A non-ENTITIES value throws InvalidCastException.
      get { return (ENTITIES)Fields[pEntityID].Value; }
      // The setter writes the object itself into Value, not a key.
      set { Fields[pEntityID].Value = value; }
    }
    #endregion Links

    #endregion Own

    #endregion Property Accessors

    #endregion Properties

    #region Static statements

    #region static _StepName функции получения цепочки
    /// <summary>
    /// Доступ к полю "Код изменения" (EntityAttributesChangeID) для конструирования выражений
    /// </summary>
    public static readonly StepString siaEntityAttributesChangeID = new StepString(aEntityAttributesChangeID);
    /// <summary>
    /// Доступ к полю "Реальный индекс атрибута в DataCache" (AttrIndex) для конструирования выражений
    /// </summary>
    public static readonly StepString siaAttrIndex = new StepString(aAttrIndex);
    /// <summary>
    /// Доступ к полю "Лексема атрибута" (Name) для конструирования выражений
    /// </summary>
    public static readonly StepString siaName = new StepString(aName);
    /// <summary>
    /// Доступ к полю "Описание атрибута" (AttrDescription) для конструирования выражений
    /// </summary>
    public static readonly StepString siaAttrDescription = new StepString(aAttrDescription);
    /// <summary>
    /// Доступ к полю "Системный тип данных" (SystemType) для конструирования выражений
    /// </summary>
    public static readonly StepString siaSystemType = new StepString(aSystemType);
    /// <summary>
    /// Доступ к полю "Максимальная длина атрибута" (MaxLength) для конструирования выражений
    /// </summary>
    public static readonly StepString siaMaxLength = new StepString(aMaxLength);
    /// <summary>
    /// Доступ к полю "Точность атрибута" (Precision) для конструирования выражений
    /// </summary>
    public static readonly StepString siaPrecision = new StepString(aPrecision);
    /// <summary>
    /// Доступ к полю "Число значащих цифр атрибута" (Scale) для конструирования выражений
    /// </summary>
    public static readonly StepString siaScale = new StepString(aScale);
    /// <summary>
    /// Доступ к полю "Формат по умолчанию" (DefaultFormat) для конструирования выражений
    /// </summary>
    public static readonly StepString siaDefaultFormat = new StepString(aDefaultFormat);
    /// <summary>
    /// Доступ к полю "Вычисляемое поле" (IsCalculated) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsCalculated = new StepString(aIsCalculated);
    /// <summary>
    /// Доступ к полю "Признак для спец. атрибута" (IsFlag) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsFlag = new StepString(aIsFlag);
    /// <summary>
    /// Доступ к полю "Поле обязательно" (IsRequired) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsRequired = new StepString(aIsRequired);
    /// <summary>
    /// Доступ к полю "Имя атрибута в БД" (MappingName) для конструирования выражений
    /// </summary>
    public static readonly StepString siaMappingName = new StepString(aMappingName);
    /// <summary>
    /// Доступ к полю "Сохранять в базе данных" (IsSave) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsSave = new StepString(aIsSave);
    /// <summary>
    /// Доступ к полю "Называние атрибута для связи 1:1" (LinkAttributeName) для конструирования выражений
    /// </summary>
    public static readonly StepString siaLinkAttributeName = new StepString(aLinkAttributeName);
    /// <summary>
    /// Доступ к полю "Данные справочных значений" (ChoiceAttributeData) для конструирования выражений
    /// </summary>
    public static readonly StepString siaChoiceAttributeData = new StepString(aChoiceAttributeData);
    /// <summary>
    /// Доступ к полю "Хранимое значение" (IsStored) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsStored = new StepString(aIsStored);
    /// <summary>
    /// Доступ к полю "Лексема выбора атрибута в ИЭС" (AttrLexem) для конструирования выражений
    /// </summary>
    public static readonly StepString siaAttrLexem = new StepString(aAttrLexem);
    /// <summary>
    /// Доступ к полю "Пути построения" (PathsAttributes) для конструирования выражений
    /// </summary>
    public static readonly StepString siaPathsAttributes = new StepString(aPathsAttributes);
    /// <summary>
    /// Доступ к полю "Критерий кеширования" (IsCashed) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsCashed = new StepString(aIsCashed);
    /// <summary>
    /// Доступ к полю "Дополнительный атрибут" (IsAdditional) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsAdditional = new StepString(aIsAdditional);
    /// <summary>
    /// Доступ к полю "Отображаемая таблица при маппинге" (MappingTable) для конструирования выражений
    /// </summary>
    public static readonly StepString siaMappingTable = new StepString(aMappingTable);
    /// <summary>
    /// Доступ к полю "Маппинг таблицы при работе в маппинге" (MappingRefTable) для конструирования выражений
    /// </summary>
    public static readonly StepString siaMappingRefTable = new StepString(aMappingRefTable);
    /// <summary>
    /// Доступ к полю "Детальные параметры атрибутов" (ParametersData) для конструирования выражений
    /// </summary>
    public static readonly StepString siaParametersData = new StepString(aParametersData);
    /// <summary>
    /// Доступ к полю "Настройки пользовательских колонок" (CustomsData) для конструирования выражений
    /// </summary>
    public static readonly StepString siaCustomsData = new StepString(aCustomsData);
    /// <summary>
    /// Доступ к полю "Необходимые атрибуты для работы" (RequiredAttributes) для конструирования выражений
    /// </summary>
    public static readonly StepString siaRequiredAttributes = new StepString(aRequiredAttributes);
    /// <summary>
    /// Доступ к полю "Сортировочный атрибут" (SortingAttribute) для конструирования выражений
    /// </summary>
    public static readonly StepString siaSortingAttribute = new StepString(aSortingAttribute);
    /// <summary>
    /// Доступ к полю "Сопоставление с типом в модели базы данных" (EnumType) для конструирования выражений
    /// </summary>
    public static readonly StepString siaEnumType = new StepString(aEnumType);
    /// <summary>
    /// Доступ к полю "Идентификатор" (IsIdentity) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsIdentity = new StepString(aIsIdentity);
    /// <summary>
    /// Доступ к полю "Свойство или принадлежность ИЭС" (IsCustom) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsCustom = new StepString(aIsCustom);
    /// <summary>
    /// Доступ к полю "Удаление атрибута" (RemoveAction) для конструирования выражений
    /// </summary>
    public static readonly StepString siaRemoveAction = new StepString(aRemoveAction);
    /// <summary>
    /// Доступ к полю "Первичный ключ" (IsPrimaryKey) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsPrimaryKey = new StepString(aIsPrimaryKey);
    /// <summary>
    /// Доступ к полю "Дата изменения" (EditDate) для конструирования выражений
    /// </summary>
    public static readonly StepString siaEditDate = new StepString(aEditDate);
    /// <summary>
    /// Доступ к полю "Код атрибута" (EntitiesAttributesId) для конструирования выражений
    /// </summary>
    public static readonly StepString siaEntitiesAttributesId = new StepString(aEntitiesAttributesId);
    /// <summary>
    /// Доступ к полю "Тип атрибута" (AttributeType) для конструирования выражений
    /// </summary>
    public static readonly StepString sichAttributeType = new StepString(chAttributeType);
    /// <summary>
    /// Доступ к полю "Тип переноса" (MappingType) для конструирования выражений
    /// </summary>
    public static readonly StepString sichMappingType = new StepString(chMappingType);
    /// <summary>
    /// Доступ к полю "Действие" (Action) для конструирования выражений
    /// </summary>
    public static readonly StepString sichAction = new StepString(chAction);
    /// <summary>
    /// Доступ к полю "Сущность" (EntityID) для конструирования выражений
    /// </summary>
    public static readonly StepString sipEntityID = new StepString(pEntityID);
    #endregion


    #region _Classes with constants of self-entity dictionaries

    /// <summary>
    /// Доступ к постоянным значений  Справочника "Действие" (ENTITY_ATTRIBUTES_CHANGE.Action)
    /// </summary>
    public static class _Action
    {
    /// <summary><para>Добавление</para></summary>
      public const int _0= 0;
    /// <summary><para>Удаление</para></summary>
      public const int _1= 1;
    /// <summary><para>Изменение</para></summary>
      public const int _2= 2;
    }

    /// <summary>
    /// Доступ к постоянным значений  Справочника "Тип атрибута" (ENTITY_ATTRIBUTES_CHANGE.AttributeType)
    /// </summary>
    public static class _AttributeType
    {
    /// <summary><para>Числовой</para></summary>
      public const int _0= 0;
    /// <summary><para>Целочисленный</para></summary>
      public const int _1= 1;
    /// <summary><para>Логический</para></summary>
      public const int _2= 2;
    /// <summary><para>Строковый</para></summary>
      public const int _3= 3;
    /// <summary><para>Дата/Время</para></summary>
      public const int _4= 4;
    }

    /// <summary>
    /// Доступ к постоянным значений  Справочника "Тип переноса" (ENTITY_ATTRIBUTES_CHANGE.MappingType)
    /// </summary>
    public static class _MappingType
    {
    /// <summary><para>Числовой</para></summary>
      public const int _0= 0;
    /// <summary><para>Целочисленный</para></summary>
      public const int _1= 1;
    /// <summary><para>Строковый</para></summary>
      public const int _2= 2;
    /// <summary><para>Памятный большой</para></summary>
      public const int _3= 3;
    /// <summary><para>Логический</para></summary>
      public const int _4= 4;
    /// <summary><para>Без маппинга на процедуры</para></summary>
      public const int _5= 5;
    }

    #endregion

    #endregion Static Statements

    /// <summary>
    /// Вернуть экземпляр сущности "Добавленный атрибут - история изменения" (IES.ENTITY_ATTRIBUTES_CHANGE)
    /// </summary>
    /// <param name="isNew">Обработка производится в контексте формируемого пакета изменений?</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Добавленный атрибут - история изменения" или null</returns>
    public new static ENTITY_ATTRIBUTES_CHANGE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null context falls back to the global BaseObject registry; otherwise the given context
      // resolves the entity. GetInstance() with no arguments binds here with isNew true.
      if (apartment == null)
      {
        // A null result stays null through the cast. An object of another type throws
        // InvalidCastException.
        return (ENTITY_ATTRIBUTES_CHANGE)BaseObject.GetInstance(_Entity, isNew);
      }
      return (ENTITY_ATTRIBUTES_CHANGE)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Вернуть экземпляр сущности "Добавленный атрибут - история изменения" (IES.ENTITY_ATTRIBUTES_CHANGE)
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Добавленный атрибут - история изменения" или null</returns>
    public new static ENTITY_ATTRIBUTES_CHANGE GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Any non-bool argument, including null or a boxed Guid, picks this overload. Passing a bool
      // selects the isNew overload even if it was meant as a key.
      if (apartment == null)
      {
        // The key is passed on as given; this method does not check its type.
        return (ENTITY_ATTRIBUTES_CHANGE)BaseObject.GetInstance(_Entity, primaryKey);
      }
      // The same cast rule applies here: null stays null, and a wrong type throws.
      return (ENTITY_ATTRIBUTES_CHANGE)apartment.GetInstance(_Entity, primaryKey);
    }
  }

}
