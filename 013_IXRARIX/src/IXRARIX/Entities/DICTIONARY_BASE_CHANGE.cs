namespace IXRARIX.Entities
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;

  using GEst.Common;
  using GEst.Common.Fields;

  using GEst.Expression;

  using RaldaVia.Entities;

  /// <summary>
  /// Изменение содержимого регионального справочника
  /// </summary>
  [Serializable]
  public class DICTIONARY_BASE_CHANGE : IESDataObject
  {
    #region Constants and Fields

    /// <summary>
    /// Поле: "Код" (DictionaryBaseChangeID)
    /// </summary>
    public const string aDictionaryBaseChangeID = "DictionaryBaseChangeID";

    /// <summary>
    /// Поле: "Лексема изменений" (ChangeText)
    /// </summary>
    public const string aChangeText = "ChangeText";

    /// <summary>
    /// Поле: "Дата изменения" (ChangeDate)
    /// </summary>
    public const string aChangeDate = "ChangeDate";

    /// <summary>
    /// Строения: "Пользователь" (Users)
    /// </summary>
    public const string pUsers = "Users";

    /// <summary>
    /// Строения: "Справочник" (DictionaryBase)
    /// </summary>
    public const string pDictionaryBase = "DictionaryBase";

    /// <summary>
    /// Область для документирования объекта - выводится в качестве всплывающей подсказки * (ObjectDescription)
    /// </summary>
    public const string ObjectDescription = "Изменение содержимого регионального справочника";
    /// <summary>
    /// Идентификатор сущности "Изменение содержимого регионального справочника" (IES.DICTIONARY_BASE_CHANGE)
    /// </summary>
    public const string _Entity = "IES.DICTIONARY_BASE_CHANGE";

    #endregion Constants and Fields

    #region Constructors

    /// <summary>
    /// Создает экземпляр графической сущности "Изменение содержимого регионального справочника"
    /// </summary>
    public DICTIONARY_BASE_CHANGE() : base(_Entity) { }

    /// <summary>
    /// Создает экземпляр графической сущности "Изменение содержимого регионального справочника"
    /// </summary>
    protected DICTIONARY_BASE_CHANGE(string DataName) : base(DataName) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Изменение содержимого регионального справочника"
    /// </summary>
    /// <param name="od">Определение объекта</param>
    /// <param name="apartment">Контекст</param>
    /// <param name="pkValue">Значение ключа</param>
    protected DICTIONARY_BASE_CHANGE(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}

    /// <summary>
    /// Создает экземпляр графической сущности "Изменение содержимого регионального справочника"
    /// </summary>
    protected DICTIONARY_BASE_CHANGE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    #endregion Constructors

    #region Properties

    #region Property Accessors

    #region Own

    /// <summary>
    /// Создает экземпляр сущности "Изменение содержимого регионального справочника" (IES.DICTIONARY_BASE_CHANGE)
    /// </summary>
    protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must return this concrete type. A plain BaseObject would fail casts to
      // DICTIONARY_BASE_CHANGE such as those in GetInstance.
      return new DICTIONARY_BASE_CHANGE(od, apartment, pkValue);
    }

    /// <summary>
    /// Создает экземпляр сущности "Изменение содержимого регионального справочника" (IES.DICTIONARY_BASE_CHANGE)
    /// </summary>
    protected override BaseObject KernelGetObject() 
    { 
      // Carries this instance's DataName, not _Entity, so a copy keeps the name given to the
      // protected constructor.
      return new DICTIONARY_BASE_CHANGE(DataName);
    }

    #region Attributes

    /// <summary>
    /// Доступ к полю "Код" (DictionaryBaseChangeID)
    /// </summary>
    public GuidField DictionaryBaseChangeID
    {
      // The cast to GuidField throws InvalidCastException on first access, not at construction, if
      // the description types this field differently.
      get { return (GuidField)Fields[aDictionaryBaseChangeID]; }
    }
    /// <summary>
    /// Доступ к полю "Лексема изменений" (ChangeText)
    /// </summary>
    public StringField ChangeText
    {
      // No length or content rule is applied to ChangeText in this class.
      get { return (StringField)Fields[aChangeText]; }
    }
    /// <summary>
    /// Доступ к полю "Дата изменения" (ChangeDate)
    /// </summary>
    public DateTimeField ChangeDate
    {
      // This class has no Initialize override, so an unset ChangeDate holds whatever the base
      // initialization leaves.
      get { return (DateTimeField)Fields[aChangeDate]; }
    }

    #endregion Attributes


    #region Links

    /// <summary>
    /// Доступ к полю "Пользователь" (Users)
    /// </summary>
    public USERS Users
    {
      // Returns null when no user is linked. A linked object of another type throws
      // InvalidCastException.
      get { return (USERS)Fields[pUsers].Value; }
      set { Fields[pUsers].Value = value; }
    }
    /// <summary>
    /// Доступ к полю "Справочник" (DictionaryBase)
    /// </summary>
    public DICTIONARY_BASE DictionaryBase
    {
      // The setter takes only DICTIONARY_BASE at compile time. Writing any other object needs
      // direct access to Fields.
      get { return (DICTIONARY_BASE)Fields[pDictionaryBase].Value; }
      set { Fields[pDictionaryBase].Value = value; }
    }
    #endregion Links

    #endregion Own

    #endregion Property Accessors

    #endregion Properties

    #region Static statements

    #region static _StepName функции получения цепочки
    /// <summary>
    /// Доступ к полю "Код" (DictionaryBaseChangeID) для конструирования выражений
    /// </summary>
    public static readonly StepString siaDictionaryBaseChangeID = new StepString(aDictionaryBaseChangeID);
    /// <summary>
    /// Доступ к полю "Лексема изменений" (ChangeText) для конструирования выражений
    /// </summary>
    public static readonly StepString siaChangeText = new StepString(aChangeText);
    /// <summary>
    /// Доступ к полю "Дата изменения" (ChangeDate) для конструирования выражений
    /// </summary>
    public static readonly StepString siaChangeDate = new StepString(aChangeDate);
    /// <summary>
    /// Доступ к полю "Пользователь" (Users) для конструирования выражений
    /// </summary>
    public static readonly StepString sipUsers = new StepString(pUsers);
    /// <summary>
    /// Доступ к полю "Справочник" (DictionaryBase) для конструирования выражений
    /// </summary>
    public static readonly StepString sipDictionaryBase = new StepString(pDictionaryBase);
    #endregion

    #endregion Static Statements

    /// <summary>
    /// Вернуть экземпляр сущности "Изменение содержимого регионального справочника" (IES.DICTIONARY_BASE_CHANGE)
    /// </summary>
    /// <param name="isNew">Обработка производится в контексте формируемого пакета изменений?</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Изменение содержимого регионального справочника" или null</returns>
    public new static DICTIONARY_BASE_CHANGE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null context uses the global BaseObject registry. GetInstance() with no arguments binds
      // to this overload with isNew true.
      if (apartment == null)
      {
        return (DICTIONARY_BASE_CHANGE)BaseObject.GetInstance(_Entity, isNew);
      }
      return (DICTIONARY_BASE_CHANGE)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Вернуть экземпляр сущности "Изменение содержимого регионального справочника" (IES.DICTIONARY_BASE_CHANGE)
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    /// <param name="apartment">Контекст</param>
    /// <returns>Экземпляр сущности "Изменение содержимого регионального справочника" или null</returns>
    public new static DICTIONARY_BASE_CHANGE GetInstance(object primaryKey, Apartment apartment = null)
    {
      // A non-bool key, including null, binds here. A bool argument goes to the isNew overload
      // instead, even if it was meant as a key.
      if (apartment == null)
      {
        return (DICTIONARY_BASE_CHANGE)BaseObject.GetInstance(_Entity, primaryKey);
      }
      return (DICTIONARY_BASE_CHANGE)apartment.GetInstance(_Entity, primaryKey);
    }
  }

}
