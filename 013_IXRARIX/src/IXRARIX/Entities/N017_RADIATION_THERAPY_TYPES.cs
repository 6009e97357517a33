/*
 * Models one row of a federal dictionary as an IESDataObject named
 * IES.N017_RADIATION_THERAPY_TYPES. Each field has an alias constant, and a typed property fetches
 * that field from the inherited Fields collection and casts it. Two static GetInstance overloads
 * pick between a supplied Apartment and the inherited static lookup: one takes a new-or-existing
 * flag, the other a primary key. Initialize sets Actual to false once the base has run. The
 * StepString statics mirror the alias constants one to one.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
  /// <summary>
  /// Serializable relies on the protected (SerializationInfo, StreamingContext) constructor further
  /// down, which delegates entirely to the base.
  /// </summary>
  [Serializable]
  public class N017_RADIATION_THERAPY_TYPES : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    /// <summary>
    /// These strings are the exact keys given to Fields. The properties and StepStrings reference
    /// the constants rather than literals, so a value changed here changes both.
    /// </summary>
    public const string aN017RadiationTherapyTypesID = "N017RadiationTherapyTypesID"; // N017RadiationTherapyTypesID
    public const string aID_TLuch = "ID_TLuch"; // ID_TLuch
    public const string aTLuch_NAME = "TLuch_NAME"; // TLuch_NAME
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор типов лучевой терапии";
    /// <summary>
    /// This is used by GetInstance only. The public constructor carries the same text as a separate
    /// literal, so a rename has to touch both places.
    /// </summary>
    public const string _Entity = "IES.N017_RADIATION_THERAPY_TYPES";//Entity
    #endregion
    #region Constructors
    /// <summary>
    /// The public constructor fixes the entity name; the other constructors are protected and are
    /// reached only through KernelGetObject or deserialization.
    /// </summary>
    public N017_RADIATION_THERAPY_TYPES()
      : base("IES.N017_RADIATION_THERAPY_TYPES")
    {
    }

    protected N017_RADIATION_THERAPY_TYPES(string DataName)
      : base(DataName)
    {
    }

    protected N017_RADIATION_THERAPY_TYPES(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N017_RADIATION_THERAPY_TYPES(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns the concrete type for a description, apartment and key, so objects made through this
    /// override are N017_RADIATION_THERAPY_TYPES and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N017_RADIATION_THERAPY_TYPES(od, apartment, pkValue);
    }

    /// <summary>
    /// Builds a new empty instance that shares this object's DataName, which is not necessarily
    /// _Entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N017_RADIATION_THERAPY_TYPES(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N017RadiationTherapyTypesID - N017RadiationTherapyTypesID
    /// </summary>
    public GuidField N017RadiationTherapyTypesID
    {
      get
      {
        // This is an explicit cast of the stored field object, which throws InvalidCastException
        // if the field is of another type. The other accessors follow the same rule.
        return (GuidField)Fields[aN017RadiationTherapyTypesID];
      }
    }

    /// <summary>
    /// ID_TLuch - ID_TLuch
    /// </summary>
    public IntField ID_TLuch
    {
      get
      {
        // The code is an IntField here; in N020 and N021 of this document the comparable code
        // fields are StringField.
        return (IntField)Fields[aID_TLuch];
      }
    }

    /// <summary>
    /// TLuch_NAME - TLuch_NAME
    /// </summary>
    public StringField TLuch_NAME
    {
      get
      {
        return (StringField)Fields[aTLuch_NAME];
      }
    }

    /// <summary>
    /// DATEBEG - DATEBEG
    /// </summary>
    public DateTimeField DATEBEG
    {
      get
      {
        return (DateTimeField)Fields[aDATEBEG];
      }
    }

    /// <summary>
    /// DATEEND - DATEEND
    /// </summary>
    public DateTimeField DATEEND
    {
      get
      {
        return (DateTimeField)Fields[aDATEEND];
      }
    }

    /// <summary>
    /// Actual - Actual
    /// </summary>
    public BoolField Actual
    {
      get
      {
        return (BoolField)Fields[aActual];
      }
    }

    /// <summary>
    /// Hash - Hash
    /// </summary>
    public StringField Hash
    {
      get
      {
        return (StringField)Fields[aHash];
      }
    }

    #endregion
    #region GetInstance
    /// <summary>
    ///  Получить новый объект.
    /// </summary>
    /// <param name="isNew">При значении <b>true</b> возвращается новый экземпляр объекта, при<b>false</b> - существующий.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N017_RADIATION_THERAPY_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Without an apartment the inherited static lookup is used; with one, the apartment is
      // asked. Calling GetInstance() with no arguments picks this overload with isNew true.
      if (apartment == null)
      {
        return (N017_RADIATION_THERAPY_TYPES)GetInstance(_Entity, isNew);
      }
      return (N017_RADIATION_THERAPY_TYPES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N017_RADIATION_THERAPY_TYPES GetInstance(object primaryKey, Apartment apartment = null)
    {

      // A bool argument is always bound to the overload above, so primary keys must be non-bool to
      // arrive here. A non-null result of another type makes the cast throw.
      if (apartment == null)
      {
        return (N017_RADIATION_THERAPY_TYPES)GetInstance(_Entity, primaryKey);
      }
      return (N017_RADIATION_THERAPY_TYPES)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Runs after base.Initialize, so every instance that passes through Initialize ends with
      // Actual false regardless of the base.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// The static step items are created once from the alias constants, one per field. They must be
    /// extended together with the aliases and properties.
    /// </summary>
    public readonly static StepString siaN017RadiationTherapyTypesID = new StepString(aN017RadiationTherapyTypesID);
    public readonly static StepString siaID_TLuch = new StepString(aID_TLuch);
    public readonly static StepString siaTLuch_NAME = new StepString(aTLuch_NAME);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
