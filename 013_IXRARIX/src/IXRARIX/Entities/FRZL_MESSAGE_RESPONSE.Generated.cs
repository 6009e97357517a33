/*
 * Maps one entity type, named by _Entity, onto the RaldaVia file base class and adds a single
 * reference field, FrzlMessage, which is read and written through the inherited Fields collection
 * by its key constant. Instances come from the two static GetInstance overloads. Each overload
 * goes to the apartment when one is given and to the static BaseObject factory otherwise, then
 * casts the result to this class. The KernelGetObject overrides make the base class's construction
 * hooks produce this type.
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
  /// <summary>
  /// Entity holding a stored response file; it inherits file behaviour from RaldaVia.Entities.FILE and
  /// adds only the link to the message it answers.
  /// </summary>
  [Serializable]
  public class FRZL_MESSAGE_RESPONSE : RaldaVia.Entities.FILE
  {
    #region Займы полей констант списка
    /// <summary>
    /// Key under which the message reference is stored in Fields; the getter, the setter and
    /// sipFrzlMessage all use this one string.
    /// </summary>
    public const string pFrzlMessage = "FrzlMessage";
    public const string ObjectDescription = "Файл ответа ФРЗЛ";
    /// <summary>
    /// Entity name passed to the base by the public constructor and to both GetInstance overloads;
    /// the casts there expect the factory to return this class for this name.
    /// </summary>
    public const string _Entity = "IES.FRZL_MESSAGE_RESPONSE";
    #endregion

    #region Ссылки на поля констант списка в классе StepString
    public static readonly StepString sipFrzlMessage = new StepString(pFrzlMessage);
    #endregion

    #region Конструкторы
    #region FRZL_MESSAGE_RESPONSE()
    public FRZL_MESSAGE_RESPONSE() : base(_Entity){   }
    #endregion
    #region FRZL_MESSAGE_RESPONSE(string DataName)
    protected FRZL_MESSAGE_RESPONSE(string DataName) : base(DataName) { }
    #endregion
    #region FRZL_MESSAGE_RESPONSE(IObjectDescription od, Apartment apartment, object pkValue)
    protected FRZL_MESSAGE_RESPONSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    #endregion
    #region FRZL_MESSAGE_RESPONSE(SerializationInfo info, StreamingContext context)
    protected FRZL_MESSAGE_RESPONSE(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
    #endregion

    #region Перегружаемые методы системы
    #region Перегружаемый метод KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new FRZL_MESSAGE_RESPONSE(od, apartment, pkValue);
    }
    #endregion
    #region Перегружаемый метод KernelGetObject()
    /// <summary>
    /// The new instance gets this object's DataName rather than _Entity, so an instance built under
    /// another name through the protected constructor passes that name on.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new FRZL_MESSAGE_RESPONSE(DataName);
    }
    #endregion
    #endregion

    #region Свойства
    #region Свойство FrzlMessage
    public FRZL_MESSAGE FrzlMessage
    {
      // A null Value casts to null without error, and a value of another type throws
      // InvalidCastException. FRZL_MESSAGE_ZP derives from FRZL_MESSAGE, so such a message can
      // also be stored here.
      get { return (FRZL_MESSAGE)Fields[pFrzlMessage].Value; }
      set { Fields[pFrzlMessage].Value = value; }
    }
    #endregion
    #endregion
    #region Методы
    #region Метод GetInstance(bool isNew, Apartment apartment)
    /// <summary>
    /// With no arguments, isNew is true and no apartment is used. A literal bool binds to this
    /// overload, while a bool boxed as object binds to the primaryKey overload.
    /// </summary>
    public static FRZL_MESSAGE_RESPONSE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_MESSAGE_RESPONSE)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (FRZL_MESSAGE_RESPONSE)apartment.GetInstance(_Entity, isNew);
    }
    #endregion
    #region Метод GetInstance(object primaryKey, Apartment apartment)
    /// <summary>
    /// Loads by key instead of creating; the key is passed on untyped, so the factory, not this
    /// method, decides what it must be.
    /// </summary>
    public static FRZL_MESSAGE_RESPONSE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_MESSAGE_RESPONSE)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
        return (FRZL_MESSAGE_RESPONSE)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #endregion
  }
}
