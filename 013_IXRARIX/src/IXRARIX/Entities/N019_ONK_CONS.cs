/*
 * Models one row of a federal dictionary as an IESDataObject under the entity name
 * IES.N019_ONK_CONS. Alias constants name the fields, and typed properties pull each field from
 * the inherited Fields collection and cast it. The static GetInstance overloads ask a supplied
 * Apartment, or fall back to the inherited static lookup. Initialize sets Actual to false after
 * the base setup. StepString statics repeat the aliases for use as step items.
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
  /// Works with the protected (SerializationInfo, StreamingContext) constructor, which forwards to
  /// the base and adds nothing.
  /// </summary>
  [Serializable]
  public class N019_ONK_CONS : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    /// <summary>
    /// The value is the exact key the matching property passes to Fields, and the value its
    /// StepString wraps. Both read this constant, so it is the one place to edit.
    /// </summary>
    public const string aN019OnkConsID = "N019OnkConsID"; // N019OnkConsID
    public const string aID_CONS = "ID_CONS"; // ID_CONS
    public const string aCONS_NAME = "CONS_NAME"; // CONS_NAME
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор целей консилиума";
    /// <summary>
    /// Shared by both GetInstance overloads. The public constructor spells the same name as a
    /// separate literal, so a rename must update both.
    /// </summary>
    public const string _Entity = "IES.N019_ONK_CONS";//Entity
    #endregion
    #region Constructors
    public N019_ONK_CONS()
      : base("IES.N019_ONK_CONS")
    {
    }

    protected N019_ONK_CONS(string DataName)
      : base(DataName)
    {
    }

    protected N019_ONK_CONS(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N019_ONK_CONS(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns this concrete type for a description, apartment and key, so objects built through
    /// this override are N019_ONK_CONS and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N019_ONK_CONS(od, apartment, pkValue);
    }

    /// <summary>
    /// Produces a new instance carrying this object's DataName. The values held in Fields are not
    /// passed to it by this call.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N019_ONK_CONS(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N019OnkConsID - N019OnkConsID
    /// </summary>
    public GuidField N019OnkConsID
    {
      get
      {
        // Throws InvalidCastException if the stored field is not a GuidField. Each accessor below
        // casts in the same way to its own type.
        return (GuidField)Fields[aN019OnkConsID];
      }
    }

    /// <summary>
    /// ID_CONS - ID_CONS
    /// </summary>
    public IntField ID_CONS
    {
      get
      {
        // The code field is an IntField here, matching N015 to N018; N020 and N021 use StringField
        // for their codes.
        return (IntField)Fields[aID_CONS];
      }
    }

    /// <summary>
    /// CONS_NAME - CONS_NAME
    /// </summary>
    public StringField CONS_NAME
    {
      get
      {
        return (StringField)Fields[aCONS_NAME];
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
    public static N019_ONK_CONS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // With no apartment, the inherited static GetInstance is used; otherwise the apartment is
      // asked. GetInstance() without arguments resolves here with isNew true.
      if (apartment == null)
      {
        return (N019_ONK_CONS)GetInstance(_Entity, isNew);
      }
      return (N019_ONK_CONS)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N019_ONK_CONS GetInstance(object primaryKey, Apartment apartment = null)
    {

      // Reached only with a non-bool argument, because a bool binds to the overload above at
      // compile time. A non-null result of another type makes the cast throw.
      if (apartment == null)
      {
        return (N019_ONK_CONS)GetInstance(_Entity, primaryKey);
      }
      return (N019_ONK_CONS)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Comes after the base call, so false replaces any value the base put in Actual for every
      // initialized instance.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// One static StepString per alias, created once when the type is initialized. New fields need
    /// a matching entry here.
    /// </summary>
    public readonly static StepString siaN019OnkConsID = new StepString(aN019OnkConsID);
    public readonly static StepString siaID_CONS = new StepString(aID_CONS);
    public readonly static StepString siaCONS_NAME = new StepString(aCONS_NAME);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
