/*
 * Defines a federal dictionary entity that holds a Guid key, an integer code, a string code, two
 * dates, an Actual flag and a hash. It also links to N002_STADIUM, N003_TUMOR, N004_NODUS and
 * N005_METASTASIS objects. Plain attributes are exposed as typed holders from the inherited Fields
 * collection, while each link property reads or writes the Value of its field and casts it to the
 * linked class. StepString statics name every attribute and link for predicates, and GetInstance
 * and KernelGetObject handle creation.
 */
using System;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{

  /// <summary>
  /// Справочник N006_TNM - Справочник соответствия стадий TNM
  /// </summary>
  [Serializable]
  public class N006_TNM : IESDataObject, IFederalDictionary
  {

    public N006_TNM() : base(_Entity)
    {
    }

    protected N006_TNM(string DataName) : base(DataName)
    {
    }

    protected N006_TNM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
    {
    }

    protected N006_TNM(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Returns an N006_TNM, so the casts in GetInstance hold for objects the base builds.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      return new N006_TNM(od, apartment, pkValue);
    }

    protected override BaseObject KernelGetObject()
    {
      return new N006_TNM(DataName);
    }

    #region Внутреннее представление - основные поля

    // Первичный ключ
    public const string aN006TnmID = "N006TnmID";
    /// <summary>
    /// The expression-bodied getters behave like block getters: the cast throws if the registered
    /// holder has another type.
    /// </summary>
    public GuidField N006TnmID { get => (GuidField)Fields[aN006TnmID]; }

    public const string aID_gr = "ID_gr";
    public IntField ID_gr { get => (IntField)Fields[aID_gr]; }

    // Условное обозначение стадии заболевания по TNM
    public const string aDS_gr = "DS_gr";
    public StringField DS_gr { get => (StringField)Fields[aDS_gr]; }

    // Дата начала действия
    public const string aDATEBEG = "DATEBEG";
    public DateTimeField DATEBEG { get => (DateTimeField)Fields[aDATEBEG]; }

    // Дата окончания действия
    public const string aDATEEND = "DATEEND";
    public DateTimeField DATEEND { get => (DateTimeField)Fields[aDATEEND]; }

    // Актуальность
    public const string aActual = "Actual";
    public BoolField Actual { get => (BoolField)Fields[aActual]; }

    // Хэш
    public const string aHash = "Hash";
    public StringField Hash { get => (StringField)Fields[aHash]; }


    // Описание объекта данных
    public const string ObjectDescription = "Справочник соответствия стадий TNM";

    // Имя сущности системы, соответствующей данному объекту данных
    public const string _Entity = "IXRARIX.N006_TNM";

    public static N006_TNM GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // The unqualified GetInstance(_Entity, isNew) fits neither overload of this class, since a
      // string is not a bool and a bool is not an Apartment, so it binds to an inherited method.
      // An overload added here that accepted those arguments would capture the call instead.
      if (null == apartment)
        return (N006_TNM)(GetInstance(_Entity, isNew));
      else
        return (N006_TNM)(apartment.GetInstance(_Entity, isNew));
    }
    public static N006_TNM GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Likewise, a string and an object match no local overload, because an object does not
      // convert implicitly to Apartment.
      if (null == apartment)
        return (N006_TNM)(GetInstance(_Entity, primaryKey));
      else
        return (N006_TNM)(apartment.GetInstance(_Entity, primaryKey));

    }
    #endregion


    #region Вспомогательные выражения

    public static readonly StepString siaN006TnmID = new StepString("N006TnmID");
    public static readonly StepString siaID_gr = new StepString("ID_gr");
    public static readonly StepString siaDS_gr = new StepString("DS_gr");
    public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
    public static readonly StepString siaDATEEND = new StepString("DATEEND");
    public static readonly StepString siaActual = new StepString("Actual");
    public static readonly StepString siaHash = new StepString("Hash");
    /// <summary>
    /// The sip fields use link constants declared further down; being const, those are fixed at
    /// compile time, so the textual order does not matter.
    /// </summary>
    public static readonly StepString sipN002Stadium = new StepString(pN002Stadium);
    public static readonly StepString sipN003Tumor = new StepString(pN003Tumor);
    public static readonly StepString sipN004Nodus = new StepString(pN004Nodus);
    public static readonly StepString sipN005Metastasis = new StepString(pN005Metastasis);

    #endregion


    #region Внутреннее представление - связи

    public const string pN002Stadium = "N002Stadium";
    public N002_STADIUM N002Stadium
    {
      // A null stored Value yields null; a Value of another type throws InvalidCastException.
      get => (N002_STADIUM)Fields[pN002Stadium].Value;
      // The setter accepts any N002_STADIUM, including null, and assigns it directly to the field
      // Value.
      set => Fields[pN002Stadium].Value = value;
    }

    public const string pN003Tumor = "N003Tumor";
    public N003_TUMOR N003Tumor
    {
      get => (N003_TUMOR)Fields[pN003Tumor].Value;
      set => Fields[pN003Tumor].Value = value;
    }

    public const string pN004Nodus = "N004Nodus";
    public N004_NODUS N004Nodus
    {
      get => (N004_NODUS)Fields[pN004Nodus].Value;
      set => Fields[pN004Nodus].Value = value;
    }

    public const string pN005Metastasis = "N005Metastasis";
    public N005_METASTASIS N005Metastasis
    {
      get => (N005_METASTASIS)Fields[pN005Metastasis].Value;
      set => Fields[pN005Metastasis].Value = value;
    }

    #endregion


    protected override void Initialize()
    {
      base.Initialize();
      // Actual is set to false after base setup; the links are left as the base leaves them.
      Actual.Value = false;
    }
  }

}
