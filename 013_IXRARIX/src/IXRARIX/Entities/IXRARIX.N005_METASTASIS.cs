/*
 * Gives typed access to a federal dictionary entity whose record holds a Guid key, an integer
 * code, two string codes, a name, a pair of dates, an Actual flag and a hash. Property getters
 * cast holders taken from the inherited Fields collection under constant names, which the
 * StepString statics duplicate for use in predicates. GetInstance routes requests to BaseObject
 * when no Apartment is passed and to the apartment otherwise. Once base setup is done, Initialize
 * sets Actual to false.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор Metastasis
  /// </summary>
  [Serializable]
  public class N005_METASTASIS:IESDataObject, IFederalDictionary
  {

    /// <summary>
    /// Parameterless constructor ties the object to _Entity, the name both GetInstance helpers also
    /// pass along.
    /// </summary>
    public N005_METASTASIS():base(_Entity)
    {
    }

    protected N005_METASTASIS(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    protected N005_METASTASIS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    protected N005_METASTASIS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    /// <summary>
    /// Hands the base an N005_METASTASIS built from the given description, apartment and key, so
    /// objects the base creates can be cast back to this class.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N005_METASTASIS(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N005_METASTASIS(DataName);
    }

    public const string aN005MetastasisID = "N005MetastasisID";
    public GuidField N005MetastasisID
    {
      get { return (GuidField)(Fields[aN005MetastasisID]); }
    }

    public const string aID_M = "ID_M";
    /// <summary>
    /// The integer code is held in an IntField; like every accessor here, it returns the holder,
    /// not the raw value.
    /// </summary>
    public IntField ID_M
    {
      get { return (IntField)(Fields[aID_M]); }
    }

    public const string aDS_M = "DS_M";
    public StringField DS_M
    {
      get { return (StringField)(Fields[aDS_M]); }
    }

    public const string aKOD_M = "KOD_M";
    public StringField KOD_M
    {
      get { return (StringField)(Fields[aKOD_M]); }
    }

    public const string aM_NAME = "M_NAME";
    public StringField M_NAME
    {
      get { return (StringField)(Fields[aM_NAME]); }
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
		public const string ObjectDescription = "Классификатор Metastasis";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N005_METASTASIS";

    public static N005_METASTASIS GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N005_METASTASIS)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N005_METASTASIS)(apartment.GetInstance(_Entity, isNew));
    }

    /// <summary>
    /// Overload choice follows the static type of the first argument: a bool selects the isNew form
    /// above, while a Guid, an int or anything typed object selects this one.
    /// </summary>
    public static N005_METASTASIS GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N005_METASTASIS)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N005_METASTASIS)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    /// <summary>
    /// Each literal equals its a-constant above; a rename has to change both.
    /// </summary>
    public static readonly StepString siaN005MetastasisID = new StepString("N005MetastasisID");
    public static readonly StepString siaID_M = new StepString("ID_M");
    public static readonly StepString siaDS_M = new StepString("DS_M");
    public static readonly StepString siaKOD_M = new StepString("KOD_M");
    public static readonly StepString siaM_NAME = new StepString("M_NAME");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // Placed after base.Initialize, so within this call the base cannot overwrite this default.
      Actual.Value = false;
    }

    #endregion

  }

}
