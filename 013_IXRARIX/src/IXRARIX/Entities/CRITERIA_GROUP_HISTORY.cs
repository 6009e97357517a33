namespace IXRARIX.Entities
{
  using System;
  using System.Runtime.CompilerServices;

  using GEst.Common;
  using GEst.Common.Fields;

  using GEst.Expression;

  using RaldaVia.Entities;

  /// <summary>
  /// Группа критерий - история изменений
  /// </summary>
  [Serializable]
  public class CRITERIA_GROUP_HISTORY : IESDataObject
  {
    #region Constants and Fields

    /// <summary>
    /// Поле: "Уникальный код группы" (CriteriaGroupID)
    /// </summary>
    public const string aCriteriaGroupID = "CriteriaGroupID";

    /// <summary>
    /// Поле: "Название группы" (Name)
    /// </summary>
    public const string aName = "Name";

    /// <summary>
    /// Поле: "Условие" (Condition)
    /// </summary>
    public const string aCondition = "Condition";

    /// <summary>
    /// Поле: "Код истории" (HistoryID)
    /// </summary>
    public const string aHistoryID = "HistoryID";

    /// <summary>
    /// Поле: "Актуальная версия" (IsActive)
    /// </summary>
    public const string aIsActive = "IsActive";

    /// <summary>
    /// Справочник: "Экспертиза" (ExpertiseType)
    /// </summary>
    public const string chExpertiseType = "ExpertiseType";

    /// <summary>
    /// Строения: "Сущность" (Entities)
    /// </summary>
    public const string pEntities = "Entities";

    /// <summary>
    /// Строения: "Сущность в группе" (ItemEntity)
    /// </summary>
    public const string pItemEntity = "ItemEntity";

    /// <summary>
    /// Строения: "Тип изменения" (ChangeType)
    /// </summary>
    public const string pChangeType = "ChangeType";

    /// <summary>
    /// Строения: "Изменение" (Changeset)
    /// </summary>
    public const string pChangeset = "Changeset";

    /// <summary>
    /// Область для документирования объекта - выводится в качестве всплывающей подсказки * (ObjectDescription)
    /// </summary>
    public const string ObjectDescription = "Группа критерий - история изменений";
    /// <summary>
    /// Идентификатор сущности "Группа критерий - история изменений" (IES.CRITERIA_GROUP_HISTORY)
    /// </summary>
    public const string _Entity = "IES.CRITERIA_GROUP_HISTORY";

    #endregion Constants and Fields

    #region Constructors

    /// <summary>
    /// Создает экземпляр графической сущности "Группа критерий - история изменений"
    /// </summary>
    public CRITERIA_GROUP_HISTORY() : base(_Entity) { }

    /// <summary>
    /// Создает экземпляр графической сущности "Группа критерий - история изменений"
    /// </summary>
    protected CRITERIA_GROUP_HISTORY(string DataName) : base(DataName) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Группа критерий - история изменений"
    /// </summary>
    /// <param name="od">Определение объекта</param>
    /// <param name="apartment">Контекст</param>
    /// <param name="pkValue">Значение ключа</param>
    protected CRITERIA_GROUP_HISTORY(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Группа критерий - история изменений"
    /// </summary>
    protected CRITERIA_GROUP_HISTORY(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    #endregion Constructors

    #region Properties

    #region Property Accessors

    #region Own

    /// <summary>
    /// Создает экземпляр сущности "Группа критерий - история изменений" (IES.CRITERIA_GROUP_HISTORY)
    /// </summary>
    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
    {
      // The kernel calls this factory to build objects for a given description, context and key.
      // It must return this concrete type, because a plain BaseObject would fail casts to
      // CRITERIA_GROUP_HISTORY such as those in GetInstance.
      return new CRITERIA_GROUP_HISTORY(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр сущности "Группа критерий - история изменений" (IES.CRITERIA_GROUP_HISTORY)
    /// </summary>
    protected override BaseObject KernelGetObject() 
    { 
      // The copy keeps this instance's DataName rather than _Entity, so it carries the name passed
      // to the protected constructor. If a derived class does not override this, calling it still
      // yields a CRITERIA_GROUP_HISTORY.
      return new CRITERIA_GROUP_HISTORY(DataName);
    }

    #region Attributes

    /// <summary>
    /// Доступ к полю "Уникальный код группы" (CriteriaGroupID)
    /// </summary>
    public GuidField CriteriaGroupID
    {
      // The explicit cast throws InvalidCastException the first time this is read, not when the
      // object is built, if the description registers CriteriaGroupID as another field type. A
      // null entry passes through as null.
      get { return (GuidField)Fields[aCriteriaGroupID]; }
    }
    /// <summary>
    /// Доступ к полю "Название группы" (Name)
    /// </summary>
    public StringField Name
    {
      // Name and Condition are both StringFields, so pairing an accessor with the wrong constant
      // still casts fine and silently reads the other value. Keep each accessor with its own
      // constant.
      get { return (StringField)Fields[aName]; }
    }
    /// <summary>
    /// Доступ к полю "Условие" (Condition)
    /// </summary>
    public StringField Condition
    {
      get { return (StringField)Fields[aCondition]; }
    }
    /// <summary>
    /// Доступ к полю "Код истории" (HistoryID)
    /// </summary>
    public IntField HistoryID
    {
      get { return (IntField)Fields[aHistoryID]; }
    }
    /// <summary>
    /// Доступ к полю "Актуальная версия" (IsActive)
    /// </summary>
    public BoolField IsActive
    {
      // Initialize sets this to false, so a freshly made history row is not the actual version
      // until code sets it to true.
      get { return (BoolField)Fields[aIsActive]; }
    }

    #endregion Attributes

    #region Dictionaries

    /// <summary>
    /// Доступ к полю "Экспертиза" (ExpertiseType)
    /// </summary>
    public ChoiceField ExpertiseType
    {
      // The stored code should be one of the _ExpertiseType values, 1 to 6. Zero is not among
      // them.
      get { return (ChoiceField)Fields[chExpertiseType]; }
    }

    #endregion Dictionaries

    #region Links

    /// <summary>
    /// Доступ к полю "Сущность" (Entities)
    /// </summary>
    public ENTITIES Entities
    {
      // Returns null when nothing is linked, because casting null to ENTITIES gives null. A linked
      // object of another type throws InvalidCastException.
      get { return (ENTITIES)Fields[pEntities].Value; }
      set { Fields[pEntities].Value = value; }
    }
    /// <summary>
    /// Доступ к полю "Сущность в группе" (ItemEntity)
    /// </summary>
    public ENTITIES ItemEntity
    {
      // Entities and ItemEntity are both ENTITIES links that differ only by field name, so the
      // compiler cannot catch a swap between them.
      get { return (ENTITIES)Fields[pItemEntity].Value; }
      set { Fields[pItemEntity].Value = value; }
    }
    /// <summary>
    /// Доступ к полю "Тип изменения" (ChangeType)
    /// </summary>
    public ENUMS ChangeType
    {
      // ChangeType is a link to an ENUMS object, not a ChoiceField, so it has no constants class
      // in this file.
      get { return (ENUMS)Fields[pChangeType].Value; }
      set { Fields[pChangeType].Value = value; }
    }
    /// <summary>
    /// Доступ к полю "Изменение" (Changeset)
    /// </summary>
    public CHANGESET Changeset
    {
      // The setter accepts only CHANGESET at compile time, while the getter casts whatever Value
      // holds.
      get { return (CHANGESET)Fields[pChangeset].Value; }
      set { Fields[pChangeset].Value = value; }
    }
    #endregion Links

    #endregion Own

    #endregion Property Accessors

    #endregion Properties

    #region Static statements

    #region static _StepName функции получения цепочки
    /// <summary>
    /// Доступ к полю "Уникальный код группы" (CriteriaGroupID) для конструирования выражений
    /// </summary>
    public static readonly StepString siaCriteriaGroupID = new StepString(aCriteriaGroupID);
    /// <summary>
    /// Доступ к полю "Название группы" (Name) для конструирования выражений
    /// </summary>
    public static readonly StepString siaName = new StepString(aName);
    /// <summary>
    /// Доступ к полю "Условие" (Condition) для конструирования выражений
    /// </summary>
    public static readonly StepString siaCondition = new StepString(aCondition);
    /// <summary>
    /// Доступ к полю "Код истории" (HistoryID) для конструирования выражений
    /// </summary>
    public static readonly StepString siaHistoryID = new StepString(aHistoryID);
    /// <summary>
    /// Доступ к полю "Актуальная версия" (IsActive) для конструирования выражений
    /// </summary>
    public static readonly StepString siaIsActive = new StepString(aIsActive);
    /// <summary>
    /// Доступ к полю "Экспертиза" (ExpertiseType) для конструирования выражений
    /// </summary>
    public static readonly StepString sichExpertiseType = new StepString(chExpertiseType);
    /// <summary>
    /// Доступ к полю "Сущность" (Entities) для конструирования выражений
    /// </summary>
    public static readonly StepString sipEntities = new StepString(pEntities);
    /// <summary>
    /// Доступ к полю "Сущность в группе" (ItemEntity) для конструирования выражений
    /// </summary>
    public static readonly StepString sipItemEntity = new StepString(pItemEntity);
    /// <summary>
    /// Доступ к полю "Тип изменения" (ChangeType) для конструирования выражений
    /// </summary>
    public static readonly StepString sipChangeType = new StepString(pChangeType);
    /// <summary>
    /// Доступ к полю "Изменение" (Changeset) для конструирования выражений
    /// </summary>
    public static readonly StepString sipChangeset = new StepString(pChangeset);
    #endregion


    #region _Classes with constants of self-entity dictionaries

    /// <summary>
    /// Доступ к постоянным значений  Справочника "Экспертиза" (CRITERIA_GROUP_HISTORY.ExpertiseType)
    /// </summary>
    public static class _ExpertiseType
    {
    /// <summary><para>Экспертиза здания</para></summary>
      public const int _1= 1;
    /// <summary><para>Экспертиза внешних К и Л</para></summary>
      public const int _2= 2;
    /// <summary><para>Экспертиза помещений к обучению</para></summary>
      public const int _3= 3;
    /// <summary><para>Экспертиза помещений по книге регистраций</para></summary>
      public const int _4= 4;
    /// <summary><para>Экспертиза предметов ТО</para></summary>
      public const int _5= 5;
    /// <summary><para>Экспертиза принадлежностей ТО</para></summary>
      public const int _6= 6;
    }

    #endregion

    #endregion Static Statements

    /// <summary>
    /// Вернуть экземпляр сущности "Группа критерий - история изменений" (IES.CRITERIA_GROUP_HISTORY)
    /// </summary>
    /// <param name="isNew">Обработка производится в контексте формируемого пакета изменений?</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Группа критерий - история изменений" или null</returns>
    public new static CRITERIA_GROUP_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null context falls back to the global BaseObject registry; any other context resolves
      // the entity itself. GetInstance() with no arguments binds to this overload with isNew true,
      // because the key overload requires a key.
      if (apartment == null)
      {
        // A null result passes through the cast as null, as the return note allows. A non-null
        // object of another type throws InvalidCastException.
        return (CRITERIA_GROUP_HISTORY)BaseObject.GetInstance(_Entity, isNew);
      }
      return (CRITERIA_GROUP_HISTORY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Вернуть экземпляр сущности "Группа критерий - история изменений" (IES.CRITERIA_GROUP_HISTORY)
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Группа критерий - история изменений" или null</returns>
    public new static CRITERIA_GROUP_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
    {
      // GetInstance(5) and GetInstance(null) bind here, since neither converts to bool. Only a
      // real bool argument picks the isNew overload, even if it was meant as a key.
      if (apartment == null)
      {
        return (CRITERIA_GROUP_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
      }
      return (CRITERIA_GROUP_HISTORY)apartment.GetInstance(_Entity, primaryKey);
    }
  
    /// <summary>
    /// Проверить наличие значений по умолчанию
    /// В классе переопределяется метод формирования значений по умолчанию
    /// </summary>
    protected override void Initialize()
    {
      // Base defaults run first, so the assignment below is the value left in IsActive whatever
      // the base set.
      base.Initialize();

      IsActive.Value = false;
    }
  }

}
