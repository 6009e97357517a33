/*
 * Describes a federal dictionary entity whose record holds a Guid key, an integer code, a name,
 * two dates, an Actual flag and a hash. Each typed property looks up its value holder in the
 * inherited Fields collection by a string constant, and the StepString statics carry the same
 * names for predicate expressions. Objects are obtained by entity name through the static
 * GetInstance helpers. The KernelGetObject overrides let the base build this concrete type, and
 * Initialize sets Actual to false.
 */
using System;

using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Классификатор противопоказаний и отказов
  /// </summary>
  [Serializable]
  public class N001_PrOt:IESDataObject, IFederalDictionary
  {

    public N001_PrOt():base(_Entity)
    {
    }

    protected N001_PrOt(string DataName) : base(DataName)
    {
    }

    #region Внутреннее представление

    protected N001_PrOt(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    #region Поддержка платформы Microsoft.Net Framework

    protected N001_PrOt(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
						: base(info, context)
    {
    }

    #endregion

    #region Дорегистрация полей

    /// <summary>
    /// Returning this subclass makes objects built through this hook castable to N001_PrOt, which
    /// both GetInstance helpers rely on.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N001_PrOt(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N001_PrOt(DataName);
    }

    public const string aN001PrOtID = "N001PrOtID";
    /// <summary>
    /// The cast throws InvalidCastException if the holder registered under this name is of another
    /// field type; the same applies to every accessor below.
    /// </summary>
    public GuidField N001PrOtID
    {
      get { return (GuidField)(Fields[aN001PrOtID]); }
    }

    public const string aID_PrOt = "ID_PrOt";
    public IntField ID_PrOt
    {
      get { return (IntField)(Fields[aID_PrOt]); }
    }

    public const string aPrOt_NAME = "PrOt_NAME";
    public StringField PrOt_NAME
    {
      get { return (StringField)(Fields[aPrOt_NAME]); }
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
		public const string ObjectDescription = "Классификатор противопоказаний и отказов";

		// Имя сущности системы, соподчиненной данному объекту данных
		public const string _Entity = "IXRARIX.N001_PrOt";

    /// <summary>
    /// With no apartment the entity name goes to BaseObject, otherwise to the apartment. A null
    /// result stays null through the cast, and a result of another type throws.
    /// </summary>
    public static N001_PrOt GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if (apartment == null)
        return (N001_PrOt)(BaseObject.GetInstance(_Entity, isNew));
      else
        return (N001_PrOt)(apartment.GetInstance(_Entity, isNew));
    }

    /// <summary>
    /// A literal bool argument binds the overload above, so GetInstance(true) passes isNew, while a
    /// key typed as object, even a boxed bool, comes here.
    /// </summary>
    public static N001_PrOt GetInstance(object primaryKey, Apartment apartment = null)
    {
      if (apartment == null)
        return (N001_PrOt)(BaseObject.GetInstance(_Entity, primaryKey));
      else
        return (N001_PrOt)(apartment.GetInstance(_Entity, primaryKey));
    }

    #region Выражения для предикации

    /// <summary>
    /// Each literal repeats its a-constant, so a rename must change both.
    /// </summary>
    public static readonly StepString siaN001PrOtID = new StepString("N001PrOtID");
    public static readonly StepString siaID_PrOt = new StepString("ID_PrOt");
    public static readonly StepString siaPrOt_NAME = new StepString("PrOt_NAME");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");


    #endregion

    protected override void Initialize()
    {
      base.Initialize();
      // Set after base.Initialize, so false overrides anything the base assigns to Actual.
      Actual.Value = false;
    }

    #endregion

  }

}
