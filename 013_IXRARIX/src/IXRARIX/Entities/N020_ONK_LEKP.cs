/*
 * Models one row of a federal dictionary as an IESDataObject named IES.N020_ONK_LEKP, with its
 * codes held as strings. Alias constants give each field's Fields key, and typed properties fetch
 * and cast the fields from the inherited collection. GetInstance works through a supplied
 * Apartment, or else through the inherited static lookup. Initialize sets Actual to false after
 * the base. N021_ONK_LPSH refers to this type through its own ID_LEKP reference property.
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
  /// The protected deserialization constructor below supports this attribute by forwarding its
  /// arguments to the base.
  /// </summary>
  [Serializable]
  public class N020_ONK_LEKP : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    public const string aN020OnkLekpID = "N020OnkLekpID"; // N020OnkLekpID
    /// <summary>
    /// The ID_LEKP key string also appears as the reference alias pID_LEKP in N021_ONK_LPSH. There
    /// it names a reference to this type rather than this string field.
    /// </summary>
    public const string aID_LEKP = "ID_LEKP"; // ID_LEKP
    public const string aMNN = "MNN"; // MNN
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор лекарственных препаратов, применяемых при проведении лекарственной терапии";
    /// <summary>
    /// Used by both GetInstance overloads. The public constructor passes its own identical literal,
    /// so both must change together.
    /// </summary>
    public const string _Entity = "IES.N020_ONK_LEKP";//Entity
    #endregion
    #region Constructors
    public N020_ONK_LEKP()
      : base("IES.N020_ONK_LEKP")
    {
    }

    protected N020_ONK_LEKP(string DataName)
      : base(DataName)
    {
    }

    protected N020_ONK_LEKP(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N020_ONK_LEKP(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns the concrete type for a description, apartment and key, so objects made through this
    /// override are N020_ONK_LEKP and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N020_ONK_LEKP(od, apartment, pkValue);
    }

    /// <summary>
    /// Creates a new instance under this object's DataName, which may not equal _Entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N020_ONK_LEKP(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N020OnkLekpID - N020OnkLekpID
    /// </summary>
    public GuidField N020OnkLekpID
    {
      get
      {
        // The cast throws InvalidCastException if the field under this alias has another type. The
        // same holds for every property below.
        return (GuidField)Fields[aN020OnkLekpID];
      }
    }

    /// <summary>
    /// ID_LEKP - ID_LEKP
    /// </summary>
    public StringField ID_LEKP
    {
      get
      {
        // The code is a StringField here, unlike the IntField codes of N015 to N019, so callers
        // compare it as text.
        return (StringField)Fields[aID_LEKP];
      }
    }

    /// <summary>
    /// MNN - MNN
    /// </summary>
    public StringField MNN
    {
      get
      {
        return (StringField)Fields[aMNN];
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
    public static N020_ONK_LEKP GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment goes to the inherited static lookup; otherwise the apartment supplies the
      // object. With no arguments this overload runs with isNew true.
      if (apartment == null)
      {
        return (N020_ONK_LEKP)GetInstance(_Entity, isNew);
      }
      return (N020_ONK_LEKP)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N020_ONK_LEKP GetInstance(object primaryKey, Apartment apartment = null)
    {

      // A bool argument never reaches this method, since overload binding prefers the bool version
      // at compile time. A non-null lookup result of another type makes the cast throw.
      if (apartment == null)
      {
        return (N020_ONK_LEKP)GetInstance(_Entity, primaryKey);
      }
      return (N020_ONK_LEKP)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Runs after base.Initialize, so every initialized instance starts with Actual false
      // whatever the base set.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// Static step items, one per alias, built once from the constants. Extend them together with
    /// the aliases and properties.
    /// </summary>
    public readonly static StepString siaN020OnkLekpID = new StepString(aN020OnkLekpID);
    public readonly static StepString siaID_LEKP = new StepString(aID_LEKP);
    public readonly static StepString siaMNN = new StepString(aMNN);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
