/*
 * Models one row of a federal dictionary as an IESDataObject, keyed by the
 * IES.N016_DRUG_THERAPY_CYCLES entity name. Alias constants name the fields, and typed properties
 * look each one up in the inherited Fields collection and cast it to its field type. GetInstance
 * goes through an Apartment when one is given, otherwise through the inherited static lookup.
 * Initialize defaults Actual to false after the base setup. The StepString statics reuse the alias
 * strings, so one constant feeds the property and its step item.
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
  /// Paired with the protected deserialization constructor, which only forwards SerializationInfo
  /// and StreamingContext to the base.
  /// </summary>
  [Serializable]
  public class N016_DRUG_THERAPY_CYCLES : IESDataObject, IFederalDictionary
  {
    #region Fiels aliase
    /// <summary>
    /// The value is the Fields key read by the matching property and wrapped by its StepString.
    /// Renaming it changes both, and it must still match the key Fields holds.
    /// </summary>
    public const string aN016DrugTherapyCyclesID = "N016DrugTherapyCyclesID"; // N016DrugTherapyCyclesID
    public const string aID_TLek_V = "ID_TLek_V"; // ID_TLek_V
    public const string aTLek_NAME_V = "TLek_NAME_V"; // TLek_NAME_V
    public const string aDATEBEG = "DATEBEG"; // DATEBEG
    public const string aDATEEND = "DATEEND"; // DATEEND
    public const string aActual = "Actual"; // Actual
    public const string aHash = "Hash"; // Hash
    #endregion
    #region Referense aliase
    #endregion
    #region Object description constants
    public const string ObjectDescription = "Классификатор циклов лекарственной терапии";
    /// <summary>
    /// The two GetInstance overloads use this name, while the parameterless constructor passes an
    /// identical literal of its own. Changing one without the other makes them disagree.
    /// </summary>
    public const string _Entity = "IES.N016_DRUG_THERAPY_CYCLES";//Entity
    #endregion
    #region Constructors
    public N016_DRUG_THERAPY_CYCLES()
      : base("IES.N016_DRUG_THERAPY_CYCLES")
    {
    }

    protected N016_DRUG_THERAPY_CYCLES(string DataName)
      : base(DataName)
    {
    }

    protected N016_DRUG_THERAPY_CYCLES(IObjectDescription od, Apartment apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }

    protected N016_DRUG_THERAPY_CYCLES(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns this concrete type built from a description, apartment and key, so objects created
    /// through this override are N016_DRUG_THERAPY_CYCLES and not a base type.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N016_DRUG_THERAPY_CYCLES(od, apartment, pkValue);
    }

    /// <summary>
    /// Copies only the DataName into a new instance. Field values are not passed along by this
    /// call.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N016_DRUG_THERAPY_CYCLES(this.DataName);
    }

    #endregion
    #region Properties

    /// <summary>
    /// N016DrugTherapyCyclesID - N016DrugTherapyCyclesID
    /// </summary>
    public GuidField N016DrugTherapyCyclesID
    {
      get
      {
        // A field under this alias that is not a GuidField makes the explicit cast throw
        // InvalidCastException. The same applies to every accessor below for its own type.
        return (GuidField)Fields[aN016DrugTherapyCyclesID];
      }
    }

    /// <summary>
    /// ID_TLek_V - ID_TLek_V
    /// </summary>
    public IntField ID_TLek_V
    {
      get
      {
        // The code here is an IntField, as in N015, N017, N018 and N019. The code fields of N020
        // and N021 are StringField instead.
        return (IntField)Fields[aID_TLek_V];
      }
    }

    /// <summary>
    /// TLek_NAME_V - TLek_NAME_V
    /// </summary>
    public StringField TLek_NAME_V
    {
      get
      {
        return (StringField)Fields[aTLek_NAME_V];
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
    public static N016_DRUG_THERAPY_CYCLES GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment routes to the inherited static GetInstance; otherwise the apartment
      // creates or returns the instance. GetInstance() with no arguments resolves here with isNew
      // true.
      if (apartment == null)
      {
        return (N016_DRUG_THERAPY_CYCLES)GetInstance(_Entity, isNew);
      }
      return (N016_DRUG_THERAPY_CYCLES)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    ///  Получить  объект для чтения.
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа.</param>
    /// <param name="apartment">Квартира с данными.</param>    
    public static N016_DRUG_THERAPY_CYCLES GetInstance(object primaryKey, Apartment apartment = null)
    {

      // Overload choice happens at compile time, so a bool argument never reaches this method. A
      // non-null result of another type makes the cast throw.
      if (apartment == null)
      {
        return (N016_DRUG_THERAPY_CYCLES)GetInstance(_Entity, primaryKey);
      }
      return (N016_DRUG_THERAPY_CYCLES)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion
    #region Override

    protected override void Initialize()
    {
      base.Initialize();

      // Placed after base.Initialize so that false overrides anything the base set in Actual;
      // moving it above the base call would let the base value stand.
      this.Actual.Value = false;
    }
    #endregion
    #region StepItems
    /// <summary>
    /// Each static StepString is created once from its alias constant. A new field needs an alias,
    /// a property and a step item here.
    /// </summary>
    public readonly static StepString siaN016DrugTherapyCyclesID = new StepString(aN016DrugTherapyCyclesID);
    public readonly static StepString siaID_TLek_V = new StepString(aID_TLek_V);
    public readonly static StepString siaTLek_NAME_V = new StepString(aTLek_NAME_V);
    public readonly static StepString siaDATEBEG = new StepString(aDATEBEG);
    public readonly static StepString siaDATEEND = new StepString(aDATEEND);
    public readonly static StepString siaActual = new StepString(aActual);
    public readonly static StepString siaHash = new StepString(aHash);
    #endregion

  }
}
