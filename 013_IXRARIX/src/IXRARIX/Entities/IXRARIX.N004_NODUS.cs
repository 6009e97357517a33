/*
 * Binds a federal dictionary entity to typed field holders: a Guid key, an integer code, two
 * string codes, a name, start and end dates, an Actual flag and a hash. Accessors read the
 * inherited Fields collection by name, and static StepString copies of those names serve predicate
 * building. Creation runs through the static GetInstance pair, which chooses between BaseObject
 * and a supplied Apartment and casts the result. The KernelGetObject overrides make the base hand
 * back this class.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор Nodus
  /// </summary>
  [Serializable]
  public class N004_NODUS:IESDataObject, IFederalDictionary
  {

    public N004_NODUS():base(_Entity)
    {
    }

    /// <summary>
    /// KernelGetObject() calls this with the current DataName, so a new object keeps the name of
    /// the one it came from.
    /// </summary>
    protected N004_NODUS(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    protected N004_NODUS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    /// <summary>
    /// Lets the serializer rebuild the object by passing the stored state straight to the base.
    /// </summary>
    protected N004_NODUS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N004_NODUS(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N004_NODUS(DataName);
    }

    /// <summary>
    /// This is the primary key name: N004NodusID reads a GuidField under it, and siaN004NodusID
    /// repeats it for predicates.
    /// </summary>
    public const string aN004NodusID = "N004NodusID";
    public GuidField N004NodusID
    {
      get { return (GuidField)(Fields[aN004NodusID]); }
    }

    public const string aID_N = "ID_N";
    public IntField ID_N
    {
      get { return (IntField)(Fields[aID_N]); }
    }

    public const string aDS_N = "DS_N";
    public StringField DS_N
    {
      get { return (StringField)(Fields[aDS_N]); }
    }

    public const string aKOD_N = "KOD_N";
    public StringField KOD_N
    {
      get { return (StringField)(Fields[aKOD_N]); }
    }

    public const string aN_NAME = "N_NAME";
    public StringField N_NAME
    {
      get { return (StringField)(Fields[aN_NAME]); }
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
		public const string ObjectDescription = "Классификатор Nodus";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N004_NODUS";

    /// <summary>
    /// Example: GetInstance(false, ap) with a non-null ap calls ap.GetInstance(_Entity, false) and
    /// casts whatever comes back.
    /// </summary>
    public static N004_NODUS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N004_NODUS)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N004_NODUS)(apartment.GetInstance(_Entity, isNew));
    }

    /// <summary>
    /// Same branch on apartment as above, with the primary key in place of the isNew flag.
    /// </summary>
    public static N004_NODUS GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N004_NODUS)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N004_NODUS)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    public static readonly StepString siaN004NodusID = new StepString("N004NodusID");
    public static readonly StepString siaID_N = new StepString("ID_N");
    public static readonly StepString siaDS_N = new StepString("DS_N");
    public static readonly StepString siaKOD_N = new StepString("KOD_N");
    public static readonly StepString siaN_NAME = new StepString("N_NAME");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // Actual is written after base setup, so every object initialized here starts with the flag
      // false.
      Actual.Value = false;
    }

    #endregion

  }

}
