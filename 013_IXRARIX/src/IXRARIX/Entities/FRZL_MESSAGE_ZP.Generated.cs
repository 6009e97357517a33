/*
 * Extends FRZL_MESSAGE with one reference field, SchetZap, which links the message to a SCHET_ZAP
 * record and is stored in the inherited Fields collection under pSchetZap. Because it derives from
 * FRZL_MESSAGE, an instance can be assigned wherever that type is expected, such as
 * FRZL_MESSAGE_RESPONSE.FrzlMessage. GetInstance creates or loads it under _Entity, through an
 * apartment when one is given and otherwise through BaseObject. The KernelGetObject overrides
 * construct this subclass rather than FRZL_MESSAGE.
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
  /// The serialization constructor only forwards to the base, and the class declares no instance
  /// fields, so all its data, SchetZap included, lives in the inherited Fields.
  /// </summary>
  [Serializable]
  public class FRZL_MESSAGE_ZP : FRZL_MESSAGE
  {
    #region Займы полей констант списка
    public const string pSchetZap = "SchetZap";
    public const string ObjectDescription = "Сообщение ФРЗЛ от записи счёт-реестра";
    public const string _Entity = "IES.FRZL_MESSAGE_ZP";
    #endregion

    #region Ссылки на поля констант списка в классе StepString
    public static readonly StepString sipSchetZap = new StepString(pSchetZap);
    #endregion

    #region Конструкторы
    #region FRZL_MESSAGE_ZP()
    /// <summary>
    /// Passes this class's _Entity rather than FRZL_MESSAGE's, so instances carry the subtype's
    /// entity name.
    /// </summary>
    public FRZL_MESSAGE_ZP() : base(_Entity){   }
    #endregion
    #region FRZL_MESSAGE_ZP(string DataName)
    protected FRZL_MESSAGE_ZP(string DataName) : base(DataName) { }
    #endregion
    #region FRZL_MESSAGE_ZP(IObjectDescription od, Apartment apartment, object pkValue)
    protected FRZL_MESSAGE_ZP(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
    #endregion
    #region FRZL_MESSAGE_ZP(SerializationInfo info, StreamingContext context)
    protected FRZL_MESSAGE_ZP(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion
    #endregion

    #region Перегружаемые методы системы
    #region Перегружаемый метод KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new FRZL_MESSAGE_ZP(od, apartment, pkValue);
    }
    #endregion
    #region Перегружаемый метод KernelGetObject()
    protected override BaseObject KernelGetObject()
    {
      return new FRZL_MESSAGE_ZP(DataName);
    }
    #endregion
    #endregion

    #region Свойства
    #region Свойство SchetZap
    public SCHET_ZAP SchetZap
    {
      // A null Value comes back as null; any other type stored under this key throws
      // InvalidCastException.
      get { return (SCHET_ZAP)Fields[pSchetZap].Value; }
      set { Fields[pSchetZap].Value = value; }
    }
    #endregion
    #endregion
    #region Методы
    #region Метод GetInstance(bool isNew, Apartment apartment)
    public static FRZL_MESSAGE_ZP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_MESSAGE_ZP)BaseObject.GetInstance(_Entity, isNew);
      }
      else
        return (FRZL_MESSAGE_ZP)apartment.GetInstance(_Entity, isNew);
    }
    #endregion
    #region Метод GetInstance(object primaryKey, Apartment apartment)
    /// <summary>
    /// The lookup goes through the static BaseObject factory when apartment is null and through
    /// that apartment otherwise, the same as in the creating overload.
    /// </summary>
    public static FRZL_MESSAGE_ZP GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (FRZL_MESSAGE_ZP)BaseObject.GetInstance(_Entity, primaryKey);
      }
      else
        return (FRZL_MESSAGE_ZP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #endregion
  }
}
