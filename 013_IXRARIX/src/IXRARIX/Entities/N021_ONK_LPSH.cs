/*
 * Models one row of a federal dictionary as an IESDataObject named IES.N021_ONK_LPSH. Besides the
 * plain fields read from the inherited Fields collection by alias, it holds a reference to
 * N020_ONK_LEKP. That reference is read and written through the field's Value rather than as a
 * field object. GetInstance obtains instances through a supplied Apartment, or else the inherited
 * static lookup. Initialize sets Actual to false after the base. The StepString statics cover both
 * the field aliases and the reference alias.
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
  /// The protected constructor taking SerializationInfo and StreamingContext goes with this
  /// attribute; it only delegates to the base.
  /// </summary>
  [Serializable]
  public class N021_ONK_LPSH : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    public const string aN021OnkLpshID = "N021OnkLpshID"; // N021OnkLpshID
    /// <summary>
    /// Field aliases use the a prefix and the reference alias uses p. Each value is the key the
    /// matching property passes to Fields.
    /// </summary>
    public const string aID_ZAP = "ID_ZAP"; // ID_ZAP
    public const string aCODE_SH = "CODE_SH"; // CODE_SH
    public const string aLEKP_EXT = "LEKP_EXT"; // LEKP_EXT
    public const string aID_LEKP_EXT = "ID_LEKP_EXT"; // ID_LEKP_EXT
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    /// <summary>
    /// The key is ID_LEKP, the same text as the ID_LEKP field alias of N020_ONK_LEKP. Here it names
    /// a reference property, not a string field.
    /// </summary>
    public const string pID_LEKP = "ID_LEKP"; // Ссылка на N020_ONK_LEKP
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор соответствия лекарственного препарата схеме лекарственной терапии";
    /// <summary>
    /// Used by both GetInstance overloads. The public constructor repeats this name as its own
    /// literal, so a rename must touch both.
    /// </summary>
    public const string _Entity = "IES.N021_ONK_LPSH";//Entity
    #endregion
    #region Constructors
    public N021_ONK_LPSH()
      : base("IES.N021_ONK_LPSH")
    {
    }

    protected N021_ONK_LPSH(string DataName)
      : base(DataName)
    {
    }

    protected N021_ONK_LPSH(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N021_ONK_LPSH(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns the concrete type for a description, apartment and key, so objects built through
    /// this override are N021_ONK_LPSH and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N021_ONK_LPSH(od, apartment, pkValue);
    }

    /// <summary>
    /// Makes a new instance with this object's DataName, without passing current field values
    /// through this call.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N021_ONK_LPSH(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N021OnkLpshID - N021OnkLpshID
    /// </summary>
    public GuidField N021OnkLpshID
    {
      get
      {
        // The explicit cast throws InvalidCastException if the field under this alias is not a
        // GuidField. The string and other accessors below behave the same way.
        return (GuidField)Fields[aN021OnkLpshID];
      }
    }

    /// <summary>
    /// ID_ZAP - ID_ZAP
    /// </summary>
    public StringField ID_ZAP
    {
      get
      {
        // This code is a StringField, like the codes of N020, and not an IntField as in N015 to
        // N019.
        return (StringField)Fields[aID_ZAP];
      }
    }

    /// <summary>
    /// CODE_SH - CODE_SH
    /// </summary>
    public StringField CODE_SH
    {
      get
      {
        return (StringField)Fields[aCODE_SH];
      }
    }

    /// <summary>
    /// LEKP_EXT - LEKP_EXT
    /// </summary>
    public StringField LEKP_EXT
    {
      get
      {
        return (StringField)Fields[aLEKP_EXT];
      }
    }

    /// <summary>
    /// ID_LEKP_EXT - ID_LEKP_EXT
    /// </summary>
    public StringField ID_LEKP_EXT
    {
      get
      {
        return (StringField)Fields[aID_LEKP_EXT];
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

    /// <summary>
    /// ID_LEKP - N020_ONK_LEKP
    /// </summary>
    public N020_ONK_LEKP ID_LEKP
    {
      get
      {
        // Unlike the accessors above, this returns the field's Value cast to N020_ONK_LEKP. A
        // stored value of another non-null type makes the cast throw.
        return (N020_ONK_LEKP)Fields[pID_LEKP].Value;
      }
      set
      {
        // Assigns the N020_ONK_LEKP object itself to the field's Value, so callers set the
        // reference by object rather than by key.
        Fields[pID_LEKP].Value = value;
      }
    }

    #endregion
    #region GetInstance
    /// <summary>
    ///  Получить новый объект.
    /// </summary>
    /// <param name="isNew">При значении <b>true</b> возвращается новый экземпляр объекта, при<b>false</b> - существующий.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N021_ONK_LPSH GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the inherited static lookup; otherwise the apartment supplies the
      // object. GetInstance() with no arguments picks this overload with isNew true.
      if (apartment == null)
      {
        return (N021_ONK_LPSH)GetInstance(_Entity, isNew);
      }
      return (N021_ONK_LPSH)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N021_ONK_LPSH GetInstance(object primaryKey, Apartment apartment = null)
    {

      // A bool argument binds to the overload above at compile time, so keys must be non-bool to
      // reach this one. A non-null result of another type makes the cast throw.
      if (apartment == null)
      {
        return (N021_ONK_LPSH)GetInstance(_Entity, primaryKey);
      }
      return (N021_ONK_LPSH)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Placed after base.Initialize, so every initialized instance starts with Actual false
      // whatever the base assigned.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// There is one StepString per field alias, plus sipID_LEKP for the reference alias, each built
    /// once from its constant.
    /// </summary>
    public readonly static StepString siaN021OnkLpshID = new StepString(aN021OnkLpshID);
    public readonly static StepString siaID_ZAP = new StepString(aID_ZAP);
    public readonly static StepString siaCODE_SH = new StepString(aCODE_SH);
    public readonly static StepString siaLEKP_EXT = new StepString(aLEKP_EXT);
    public readonly static StepString siaID_LEKP_EXT = new StepString(aID_LEKP_EXT);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    /// <summary>
    /// Wraps the reference alias, so expressions using it refer to the ID_LEKP reference key and
    /// not to any string field.
    /// </summary>
    public readonly static StepString sipID_LEKP = new StepString(pID_LEKP);
    #endregion

  }
}
