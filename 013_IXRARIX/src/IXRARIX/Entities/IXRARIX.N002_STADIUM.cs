/*
 * Defines a federal dictionary entity whose record carries a Guid key, an integer code, two string
 * codes, a date pair, an Actual flag and a hash. Properties fetch typed holders from the inherited
 * Fields collection under string constants, and the StepString statics repeat those constants for
 * predicates. The static GetInstance helpers ask BaseObject or an Apartment for the entity named
 * by _Entity. The KernelGetObject overrides supply instances of this class so the casts in those
 * helpers succeed, and Initialize then sets Actual to false.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор стадий
  /// </summary>
  [Serializable]
  public class N002_STADIUM:IESDataObject, IFederalDictionary
  {

    public N002_STADIUM():base(_Entity)
    {
    }

    /// <summary>
    /// Keeps the caller's data name, which KernelGetObject() passes on when it creates a fresh
    /// object of this class.
    /// </summary>
    protected N002_STADIUM(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    protected N002_STADIUM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    /// <summary>
    /// Deserialization constructor: all state is handed to the base from the stored info.
    /// </summary>
    protected N002_STADIUM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    /// <summary>
    /// The base obtains a concrete object through this override; an N002_STADIUM comes back, so the
    /// GetInstance casts hold.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N002_STADIUM(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N002_STADIUM(DataName);
    }

    public const string aN002StadiumID = "N002StadiumID";
    public GuidField N002StadiumID
    {
      get { return (GuidField)(Fields[aN002StadiumID]); }
    }

    public const string aID_St = "ID_St";
    public IntField ID_St
    {
      get { return (IntField)(Fields[aID_St]); }
    }

    /// <summary>
    /// DS_St and KOD_St are both plain string holders; only their field names tell them apart in
    /// Fields and in predicates.
    /// </summary>
    public const string aDS_St = "DS_St";
    public StringField DS_St
    {
      get { return (StringField)(Fields[aDS_St]); }
    }

    public const string aKOD_St = "KOD_St";
    public StringField KOD_St
    {
      get { return (StringField)(Fields[aKOD_St]); }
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
		public const string ObjectDescription = "Классификатор стадий";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N002_STADIUM";

    /// <summary>
    /// isNew defaults to true and primaryKey has no default, so GetInstance() with no arguments can
    /// only bind here, with a null apartment, and resolves through BaseObject.
    /// </summary>
    public static N002_STADIUM GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N002_STADIUM)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N002_STADIUM)(apartment.GetInstance(_Entity, isNew));
    }

    public static N002_STADIUM GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N002_STADIUM)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N002_STADIUM)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    /// <summary>
    /// Static readonly, so these are built once per type and shared by every caller.
    /// </summary>
    public static readonly StepString siaN002StadiumID = new StepString("N002StadiumID");
    public static readonly StepString siaID_St = new StepString("ID_St");
    public static readonly StepString siaDS_St = new StepString("DS_St");
    public static readonly StepString siaKOD_St = new StepString("KOD_St");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // Runs after the base setup, so this false is what a freshly initialized object holds.
      Actual.Value = false;
    }

    #endregion

  }

}
