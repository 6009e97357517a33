/*
 * Describes one person record as an entity with a GUID identifier, name parts, birth and death
 * dates, a birthOksm string, a Gender choice and a reference to a FRZL_RESPONSE_PARSE_DATAHISTORY
 * record. Each property finds its field in the inherited Fields collection by the matching
 * constant. Plain and choice fields are returned as typed field objects that callers work with
 * directly. The single reference is unwrapped from, and written to, its field's Value. GetInstance
 * creates or loads records through an apartment when one is given and otherwise through
 * BaseObject, then casts the result to this class.
 */
using ZENDATRA;
using ZENDATRA.Entities;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Common;
using Newtonsoft.Json;
using System;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace IXRARIX.Entities
{
  [Serializable]
  public class FRZL_PERSON_DATA : IESDataObject
  {
    #region Займы полей констант списка
    /// <summary>
    /// The prefix shows which property form wraps each key: a for plain fields and ch for the
    /// choice field, both returned as field objects, and p for the reference, exposed through
    /// Value.
    /// </summary>
    public const string aFrzlPersonDataID = "FrzlPersonDataID";
    public const string aFirstName = "FirstName";
    public const string aSurName = "SurName";
    public const string aPatronymic = "Patronymic";
    public const string aBirthDay = "BirthDay";
    /// <summary>
    /// The key keeps its lowercase first letter exactly as written; the constant, its StepString
    /// and the property all use this same spelling.
    /// </summary>
    public const string abirthOksm = "birthOksm";
    public const string aDeathDate = "DeathDate";
    public const string chGender = "Gender";
    public const string pFrzlResponseParseDatahistory = "FrzlResponseParseDatahistory";
    public const string ObjectDescription = "ФРЗЛ Информация о персоне";
    public const string _Entity = "IES.FRZL_PERSON_DATA";
    /// <summary>
    /// Named integer codes 0, 1 and 2 for Gender, so callers can compare the choice field's value
    /// against constants instead of bare numbers.
    /// </summary>
    public static class _Gender
    {
      public const int _0 = 0;
      public const int _1 = 1;
      public const int _2 = 2;
    }
    #endregion

    #region Ссылки на поля констант списка в классе StepString
    /// <summary>
    /// Each is built once per class from the constant above it, so it always carries the same name
    /// as the field key it mirrors.
    /// </summary>
    public static readonly StepString siaFrzlPersonDataID = new StepString(aFrzlPersonDataID);
    public static readonly StepString siaFirstName = new StepString(aFirstName);
    public static readonly StepString siaSurName = new StepString(aSurName);
    public static readonly StepString siaPatronymic = new StepString(aPatronymic);
    public static readonly StepString siaBirthDay = new StepString(aBirthDay);
    public static readonly StepString siabirthOksm = new StepString(abirthOksm);
    public static readonly StepString siaDeathDate = new StepString(aDeathDate);
    public static readonly StepString sichGender = new StepString(chGender);
    public static readonly StepString sipFrzlResponseParseDatahistory = new StepString(pFrzlResponseParseDatahistory);
    #endregion

    #region Конструкторы
    #region FRZL_PERSON_DATA()
    public FRZL_PERSON_DATA() : base(_Entity){   }
    #endregion
    #region FRZL_PERSON_DATA(string DataName)
    protected FRZL_PERSON_DATA(string DataName) : base(DataName) { }
    #endregion
    #region FRZL_PERSON_DATA(IObjectDescription od, Apartment apartment, object pkValue)
    protected FRZL_PERSON_DATA(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    #endregion
    #region FRZL_PERSON_DATA(SerializationInfo info, StreamingContext context)
    protected FRZL_PERSON_DATA(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
    #endregion

    #region Перегружаемые методы системы
    #region Перегружаемый метод KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new FRZL_PERSON_DATA(od, apartment, pkValue);
    }
    #endregion
    #region Перегружаемый метод KernelGetObject()
    /// <summary>
    /// Constructs with this object's DataName, not _Entity, so an instance created under another
    /// name passes that name on.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new FRZL_PERSON_DATA(DataName);
    }
    #endregion
    #endregion

    #region Свойства
    #region Свойство FrzlPersonDataID
    /// <summary>
    /// Returns the field object, not its value, and has no setter; callers reach the identifier
    /// through the returned GuidField.
    /// </summary>
    public GuidField FrzlPersonDataID
    {
      get { return (GuidField)Fields[aFrzlPersonDataID]; }
    }
    #endregion
    #region Свойство FirstName
    public StringField FirstName
    {
      get { return (StringField)Fields[aFirstName]; }
    }
    #endregion
    #region Свойство SurName
    public StringField SurName
    {
      get { return (StringField)Fields[aSurName]; }
    }
    #endregion
    #region Свойство Patronymic
    public StringField Patronymic
    {
      get { return (StringField)Fields[aPatronymic]; }
    }
    #endregion
    #region Свойство BirthDay
    /// <summary>
    /// BirthDay and DeathDate are separate DateTimeField objects; nothing in this class relates the
    /// two or checks their order.
    /// </summary>
    public DateTimeField BirthDay
    {
      get { return (DateTimeField)Fields[aBirthDay]; }
    }
    #endregion
    #region Свойство birthOksm
    public StringField birthOksm
    {
      get { return (StringField)Fields[abirthOksm]; }
    }
    #endregion
    #region Свойство DeathDate
    public DateTimeField DeathDate
    {
      get { return (DateTimeField)Fields[aDeathDate]; }
    }
    #endregion
    #region Свойство Gender
    /// <summary>
    /// The cast requires the field stored under Gender to be a ChoiceField; the codes it uses are
    /// listed in _Gender.
    /// </summary>
    public ChoiceField Gender
    {
      get { return (ChoiceField)Fields[chGender]; }
    }
    #endregion
    #region Свойство FrzlResponseParseDatahistory
    public FRZL_RESPONSE_PARSE_DATAHISTORY FrzlResponseParseDatahistory
    {
      // Unlike the field-object properties, this one unwraps Value: a null Value returns null, and
      // a value of another type throws InvalidCastException.
      get { return (FRZL_RESPONSE_PARSE_DATAHISTORY)Fields[pFrzlResponseParseDatahistory].Value; }
      set { Fields[pFrzlResponseParseDatahistory].Value = value; }
    }
    #endregion
    #endregion
    #region Методы
    #region Метод GetInstance(bool isNew, Apartment apartment)
    /// <summary>
    /// With default arguments, GetInstance() creates a new record outside any apartment; passing an
    /// apartment creates it there instead.
    /// </summary>
    public static FRZL_PERSON_DATA GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_PERSON_DATA)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (FRZL_PERSON_DATA)apartment.GetInstance(_Entity, isNew);
    }
    #endregion
    #region Метод GetInstance(object primaryKey, Apartment apartment)
    /// <summary>
    /// Any argument that is not a literal bool binds here; the key goes to the factory untyped, so
    /// this method does not check it.
    /// </summary>
    public static FRZL_PERSON_DATA GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_PERSON_DATA)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
        return (FRZL_PERSON_DATA)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #endregion
  }
}
