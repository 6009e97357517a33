/*
 * Sets up a federal dictionary entity whose record has a Guid key, an integer code, a name, a date
 * pair, an Actual flag and a hash. Typed properties fetch their holders from the inherited Fields
 * collection by constant name, and the StepString statics repeat those names for predicates.
 * GetInstance asks BaseObject or a given Apartment for the entity named by _Entity and casts the
 * result. The KernelGetObject overrides ensure the base creates this class.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор гистологических признаков
  /// </summary>
  [Serializable]
  public class N007_MRF:IESDataObject, IFederalDictionary
  {

    public N007_MRF():base(_Entity)
    {
    }

    /// <summary>
    /// Carries a data name through to the base; KernelGetObject() uses it to make a new object with
    /// the same name.
    /// </summary>
    protected N007_MRF(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    protected N007_MRF(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    /// <summary>
    /// Rebuilds the object from serialized state by handing it to the base constructor.
    /// </summary>
    protected N007_MRF(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N007_MRF(od, apartment, pkValue);
    }

    /// <summary>
    /// Paired with the override above: that one builds from a description and key, this one from
    /// DataName alone.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new N007_MRF(DataName);
    }

    public const string aN007MrfID = "N007MrfID";
    public GuidField N007MrfID
    {
      get { return (GuidField)(Fields[aN007MrfID]); }
    }

    public const string aID_Mrf = "ID_Mrf";
    public IntField ID_Mrf
    {
      get { return (IntField)(Fields[aID_Mrf]); }
    }

    /// <summary>
    /// The name is read as a StringField; a holder of another type under Mrf_NAME makes the cast
    /// throw.
    /// </summary>
    public const string aMrf_NAME = "Mrf_NAME";
    public StringField Mrf_NAME
    {
      get { return (StringField)(Fields[aMrf_NAME]); }
    }

    public const string aDATEBEG = "DATEBEG";
    public DateTimeField DATEBEG
    {
      get { return (DateTimeField)(Fields[aDATEBEG]); }
    }

    public const string aDATEEND = "DATEEND";
    public DateTimeField DATEEND
    {
      get { return (DateTimeField)(Fields[aDATEEND]); }
    }

    public const string aActual = "Actual";
    public BoolField Actual
    {
      get { return (BoolField)(Fields[aActual]); }
    }

    public const string aHash = "Hash";
    public StringField Hash
    {
      get { return (StringField)(Fields[aHash]); }
    }

    #endregion

    #endregion

    #region Глобальный список

		// Описание объекта данных
		public const string ObjectDescription = "Классификатор гистологических признаков";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N007_MRF";

    /// <summary>
    /// Example: GetInstance() takes the defaults true and null, so it returns
    /// (N007_MRF)BaseObject.GetInstance(_Entity, true).
    /// </summary>
    public static N007_MRF GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N007_MRF)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N007_MRF)(apartment.GetInstance(_Entity, isNew));
    }

    public static N007_MRF GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N007_MRF)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N007_MRF)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    /// <summary>
    /// There is one name per accessor, seven in all, each spelled like its a-constant.
    /// </summary>
    public static readonly StepString siaN007MrfID = new StepString("N007MrfID");
    public static readonly StepString siaID_Mrf = new StepString("ID_Mrf");
    public static readonly StepString siaMrf_NAME = new StepString("Mrf_NAME");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // This is the last step of Initialize, so Actual reads false when it returns, whatever the
      // base set.
      Actual.Value = false;
    }

    #endregion

  }

}
