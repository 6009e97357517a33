/*
 * Models one row of a federal dictionary as an IESDataObject. String alias constants name each
 * field, and typed properties fetch those fields from the inherited Fields collection by alias and
 * cast them. Static GetInstance overloads get an instance either from a given Apartment or from
 * the inherited static lookup, using the _Entity name. Initialize runs the base setup and then
 * sets Actual to false. The StepString statics wrap the same alias strings, so each constant is
 * the one source for its key.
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
  /// Serializable works together with the protected (SerializationInfo, StreamingContext)
  /// constructor below, which passes deserialization data straight to the base constructor of the
  /// same shape.
  /// </summary>
  [Serializable]
  public class N015_DRUG_THERAPY_LINES : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    /// <summary>
    /// Each value must equal the key under which Fields stores that field. The property and the
    /// StepString below both read the key from this constant, so changing the value moves both at
    /// once.
    /// </summary>
    public const string aN015DrugTherapyLinesID = "N015DrugTherapyLinesID"; // N015DrugTherapyLinesID
    public const string aID_TLek_L = "ID_TLek_L"; // ID_TLek_L
    public const string aTLek_NAME_L = "TLek_NAME_L"; // TLek_NAME_L
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор линий лекарственной терапии";
    /// <summary>
    /// Both GetInstance overloads use this entity name. The parameterless constructor repeats the
    /// same literal instead of referencing this constant, so the two must be edited together.
    /// </summary>
    public const string _Entity = "IES.N015_DRUG_THERAPY_LINES";//Entity
    #endregion
    #region Constructors
    /// <summary>
    /// This is the only public constructor, and it binds the object to the entity name. The
    /// protected constructors serve KernelGetObject and deserialization.
    /// </summary>
    public N015_DRUG_THERAPY_LINES()
      : base("IES.N015_DRUG_THERAPY_LINES")
    {
    }

    protected N015_DRUG_THERAPY_LINES(string DataName)
      : base(DataName)
    {
    }

    protected N015_DRUG_THERAPY_LINES(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N015_DRUG_THERAPY_LINES(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// This factory override returns the concrete type, so objects produced through it come back as
    /// N015_DRUG_THERAPY_LINES rather than as a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N015_DRUG_THERAPY_LINES(od, apartment, pkValue);
    }

    /// <summary>
    /// Makes a fresh instance under this instance's DataName. That name can differ from _Entity
    /// when the object was built through the protected string constructor.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N015_DRUG_THERAPY_LINES(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N015DrugTherapyLinesID - N015DrugTherapyLinesID
    /// </summary>
    public GuidField N015DrugTherapyLinesID
    {
      get
      {
        // The explicit cast throws InvalidCastException if the field stored under this alias is
        // not a GuidField. Each accessor below behaves the same way with its own field type.
        return (GuidField)Fields[aN015DrugTherapyLinesID];
      }
    }

    /// <summary>
    /// ID_TLek_L - ID_TLek_L
    /// </summary>
    public IntField ID_TLek_L
    {
      get
      {
        // The code here is an IntField, unlike the code fields of N020 and N021 in this document,
        // which are StringField.
        return (IntField)Fields[aID_TLek_L];
      }
    }

    /// <summary>
    /// TLek_NAME_L - TLek_NAME_L
    /// </summary>
    public StringField TLek_NAME_L
    {
      get
      {
        return (StringField)Fields[aTLek_NAME_L];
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
    public static N015_DRUG_THERAPY_LINES GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // With no apartment, the inherited static GetInstance is used; otherwise the apartment
      // supplies the instance. A call with no arguments lands here with isNew true, because the
      // primary-key overload has no default for primaryKey.
      if (apartment == null)
      {
        return (N015_DRUG_THERAPY_LINES)GetInstance(_Entity, isNew);
      }
      return (N015_DRUG_THERAPY_LINES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N015_DRUG_THERAPY_LINES GetInstance(object primaryKey, Apartment apartment = null)
    {

      // A bool argument always binds to the overload above at compile time, so a key reaches this
      // overload only as a non-bool value. The cast throws if the lookup returns a non-null object
      // of another type.
      if (apartment == null)
      {
        return (N015_DRUG_THERAPY_LINES)GetInstance(_Entity, primaryKey);
      }
      return (N015_DRUG_THERAPY_LINES)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // This runs after base.Initialize, so whatever the base leaves in Actual is replaced by
      // false for every instance that passes through Initialize.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// There is one static StepString per field alias, built once from the same constants. Adding a
    /// field means adding its alias, its property and its step item together.
    /// </summary>
    public readonly static StepString siaN015DrugTherapyLinesID = new StepString(aN015DrugTherapyLinesID);
    public readonly static StepString siaID_TLek_L = new StepString(aID_TLek_L);
    public readonly static StepString siaTLek_NAME_L = new StepString(aTLek_NAME_L);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
