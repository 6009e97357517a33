/*
 * Models one row of a federal dictionary as an IESDataObject with entity name IES.N018_ONK_REAS.
 * Alias constants give the Fields key of each column, and each typed property reads its field from
 * the inherited Fields collection with an explicit cast. Static GetInstance overloads obtain an
 * instance through an Apartment if given, or else through the inherited static lookup. Initialize
 * follows the base setup by setting Actual to false. The StepString statics wrap the same aliases.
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
  /// The protected deserialization constructor below makes this attribute usable; it only hands its
  /// arguments to the base.
  /// </summary>
  [Serializable]
  public class N018_ONK_REAS : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    /// <summary>
    /// Each value is the lookup key for its property and the argument to its StepString, so the
    /// constant is the single place to change it.
    /// </summary>
    public const string aN018OnkReasID = "N018OnkReasID"; // N018OnkReasID
    public const string aID_REAS = "ID_REAS"; // ID_REAS
    public const string aREAS_NAME = "REAS_NAME"; // REAS_NAME
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор поводов обращения";
    /// <summary>
    /// This name is used by both GetInstance overloads. The parameterless constructor writes the
    /// same string as a literal, so both must match.
    /// </summary>
    public const string _Entity = "IES.N018_ONK_REAS";//Entity
    #endregion
    #region Constructors
    public N018_ONK_REAS()
      : base("IES.N018_ONK_REAS")
    {
    }

    protected N018_ONK_REAS(string DataName)
      : base(DataName)
    {
    }

    protected N018_ONK_REAS(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N018_ONK_REAS(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Creates the concrete type for a given description, apartment and key, so results of this
    /// override are N018_ONK_REAS and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N018_ONK_REAS(od, apartment, pkValue);
    }

    /// <summary>
    /// The new instance takes this object's DataName, which stays correct even when it differs from
    /// _Entity.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N018_ONK_REAS(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N018OnkReasID - N018OnkReasID
    /// </summary>
    public GuidField N018OnkReasID
    {
      get
      {
        // The explicit cast throws InvalidCastException if Fields holds something other than a
        // GuidField under this alias. The same holds for each property below.
        return (GuidField)Fields[aN018OnkReasID];
      }
    }

    /// <summary>
    /// ID_REAS - ID_REAS
    /// </summary>
    public IntField ID_REAS
    {
      get
      {
        // The code field is an IntField, while N020 and N021 in this document use StringField for
        // theirs.
        return (IntField)Fields[aID_REAS];
      }
    }

    /// <summary>
    /// REAS_NAME - REAS_NAME
    /// </summary>
    public StringField REAS_NAME
    {
      get
      {
        return (StringField)Fields[aREAS_NAME];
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
    public static N018_ONK_REAS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment means the inherited static GetInstance is called; otherwise the apartment
      // provides the object. A call with no arguments resolves to this overload with isNew true.
      if (apartment == null)
      {
        return (N018_ONK_REAS)GetInstance(_Entity, isNew);
      }
      return (N018_ONK_REAS)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N018_ONK_REAS GetInstance(object primaryKey, Apartment apartment = null)
    {

      // Bool arguments always bind to the flag overload, so the key must not be a bool. A lookup
      // result of another non-null type makes the cast throw.
      if (apartment == null)
      {
        return (N018_ONK_REAS)GetInstance(_Entity, primaryKey);
      }
      return (N018_ONK_REAS)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Setting Actual after base.Initialize guarantees false as the starting value of every
      // initialized instance, whatever the base assigned.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// Each static StepString is built once from the alias of the same name. Keep this list aligned
    /// with the aliases when adding fields.
    /// </summary>
    public readonly static StepString siaN018OnkReasID = new StepString(aN018OnkReasID);
    public readonly static StepString siaID_REAS = new StepString(aID_REAS);
    public readonly static StepString siaREAS_NAME = new StepString(aREAS_NAME);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
