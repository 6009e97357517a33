/*
 * Typed wrapper over the entity "IES.PAYMENT_TREASURE_FILE", which PAYMENT_TREASURE references. It
 * adds no fields to FILE, only the constructors, the factory hooks returning this type, and typed
 * GetInstance lookups by _Entity.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
  /// <summary>
  /// Файл документа казначейства о пп
  /// </summary>
  [Serializable]
  public  class PAYMENT_TREASURE_FILE : FILE
  {
    /// <summary>
    /// Passes the same entity name as _Entity.
    /// </summary>
    public PAYMENT_TREASURE_FILE()
      : base("IES.PAYMENT_TREASURE_FILE")
    {
    }
    protected PAYMENT_TREASURE_FILE( string DataName )
       : base(DataName)
    {
    }
    protected PAYMENT_TREASURE_FILE(IObjectDescription od, Apartment apartment, object pkValue)
       : base(od, apartment, pkValue)
    {
    }
    protected PAYMENT_TREASURE_FILE(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Objects the base builds through these hooks have this type, which lets the casts in
    /// GetInstance succeed.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new PAYMENT_TREASURE_FILE(od, apartment, pkValue);
    }
    protected override BaseObject KernelGetObject()
    {
      return new PAYMENT_TREASURE_FILE(DataName);
    }
    
    public  const string ObjectDescription = "Файл документа казначейства о пп";
    
    public  const string _Entity = "IES.PAYMENT_TREASURE_FILE";
    /// <summary>
    /// Without an apartment the base lookup by _Entity is used, otherwise the apartment's. A result
    /// of another type makes the cast throw. The key overload below routes the same way.
    /// </summary>
    new public static PAYMENT_TREASURE_FILE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (PAYMENT_TREASURE_FILE)(GetInstance(_Entity, isNew));
      }
      return (PAYMENT_TREASURE_FILE)(apartment.GetInstance(_Entity, isNew));
    }
    new public static PAYMENT_TREASURE_FILE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
      {
        return (PAYMENT_TREASURE_FILE)(GetInstance(_Entity, primaryKey));
      }
      return (PAYMENT_TREASURE_FILE)(apartment.GetInstance(_Entity, primaryKey));
    }
	}
}
