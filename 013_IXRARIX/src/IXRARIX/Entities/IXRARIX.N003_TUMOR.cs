/*
 * Maps a federal dictionary entity onto typed field holders: a Guid key, an integer code, two
 * string codes, a name, a date pair, an Actual flag and a hash. Every property indexes the
 * inherited Fields collection with its constant and casts the holder to the expected field type.
 * The StepString statics let predicates name the same fields. Callers get instances through
 * GetInstance, either with the isNew flag or with a primary key, and through an Apartment when one
 * is given.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор Tumor
  /// </summary>
  [Serializable]
  public class N003_TUMOR:IESDataObject, IFederalDictionary
  {

    public N003_TUMOR():base(_Entity)
    {
    }

    protected N003_TUMOR(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    /// <summary>
    /// KernelGetObject below forwards its description, apartment and key here unchanged.
    /// </summary>
    protected N003_TUMOR(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    protected N003_TUMOR(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    /// <summary>
    /// Overriding both KernelGetObject forms keeps objects the base produces of this class; if an
    /// object of another type reached the casts in GetInstance, they would throw
    /// InvalidCastException.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N003_TUMOR(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N003_TUMOR(DataName);
    }

    public const string aN003TumorID = "N003TumorID";
    public GuidField N003TumorID
    {
      get { return (GuidField)(Fields[aN003TumorID]); }
    }

    public const string aID_T = "ID_T";
    public IntField ID_T
    {
      get { return (IntField)(Fields[aID_T]); }
    }

    public const string aDS_T = "DS_T";
    public StringField DS_T
    {
      get { return (StringField)(Fields[aDS_T]); }
    }

    public const string aKOD_T = "KOD_T";
    public StringField KOD_T
    {
      get { return (StringField)(Fields[aKOD_T]); }
    }

    /// <summary>
    /// T_NAME sits beside DS_T and KOD_T as a third string holder, fetched and cast the same way.
    /// </summary>
    public const string aT_NAME = "T_NAME";
    public StringField T_NAME
    {
      get { return (StringField)(Fields[aT_NAME]); }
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
		public const string ObjectDescription = "Классификатор Tumor";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N003_TUMOR";

    public static N003_TUMOR GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N003_TUMOR)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N003_TUMOR)(apartment.GetInstance(_Entity, isNew));
    }

    /// <summary>
    /// The key is passed on as an object as it stands; what an unknown key returns is left to
    /// BaseObject or the apartment.
    /// </summary>
    public static N003_TUMOR GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N003_TUMOR)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N003_TUMOR)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    /// <summary>
    /// There are nine names, one per field holder above, each matching its a-constant letter for
    /// letter.
    /// </summary>
    public static readonly StepString siaN003TumorID = new StepString("N003TumorID");
    public static readonly StepString siaID_T = new StepString("ID_T");
    public static readonly StepString siaDS_T = new StepString("DS_T");
    public static readonly StepString siaKOD_T = new StepString("KOD_T");
    public static readonly StepString siaT_NAME = new StepString("T_NAME");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // Assigned after base.Initialize; reversing the two lines would let any Actual value set by
      // the base win.
      Actual.Value = false;
    }

    #endregion

  }

}
