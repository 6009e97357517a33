/*
 * Maps rows of the IES.V022_MODPAC table onto a typed, read-only record built on
 * PersistentObjectBase. Properties read columns by name through FieldAccessor and cast them to
 * typed values. The static Fetch and FetchByKey methods choose a framework path by whether a
 * Session is passed. CreateRecord and CloneRecord let the base class create more ModPac instances.
 */
namespace Ies.ModPacs {
  using Common.Data;
  using b48ed280d5714673a5a2285833469aac;
  using Ies.MedSpecs;
  using b1c603af8c644ee58514013cfeecb0ef;
  using __ne48c0643124cfecc19c98cff;
  using EntityModels;
  using System;
  using System.Data.SqlClient;
  using System.Runtime.CompilerServices;
  using System.Runtime.Serialization;
  using Data2;
  using Runtime2;
  using Domain;
  using Types;
  using FieldNames;

  /// <summary>
  /// Модели пациента
  /// Структура таблицы IES.V022_MODPAC.
  /// </summary>
  [Serializable]
  public class ModPac : PersistentObjectBase {
    public ModPac()
      : base("IES.V022_MODPAC") {
    }
    protected ModPac(string DataName)
      : base(DataName) {
    }
    protected ModPac(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue) {
    }
    protected ModPac(SerializationInfo info, StreamingContext context)
      : base(info, context) {
    }
    protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap) {
      return new ModPac(f, s, ap);
    }
    protected override EntityInstance CloneRecord() {
      // The only one-argument constructor takes a string, so the data name of the clone comes from
      // EntityHelper.osj.
      return new ModPac(EntityHelper.osj(this));
    }
    /// <summary>
    ///Код
    /// </summary>
    public CodeValue Id {
      get {
        // Id reads the IDMPAC column as a CodeValue, while ModpacId below reads V022ModpacID as an
        // IdValue. These are different columns with different value types, so the two are not
        // interchangeable.
        return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDMPAC");
      }
    }
    /// <summary>
    ///Модель.
    /// </summary>
    public TextValue Name {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "MPACNAME");
      }
    }
    /// <summary>
    ///Дата начала действия записи
    /// </summary>
    public DateValue BeginDate {
      get {
        return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEBEG");
      }
    }
    /// <summary>
    ///Дата окончания действия записи
    /// </summary>
    public DateValue EndDate {
      get {
        return (DateValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND");
      }
    }
    public IdValue ModpacId
    {
      get
      {
        return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V022ModpacID");
      }
    }
    public static ModPac Fetch(bool f = true, Session s = null) {
      if (s == null)
        return (ModPac)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V022_MODPAC", f);
      return (ModPac)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V022_MODPAC", f);
    }
    /// <summary>
    /// The key is passed on untouched: to EntityCreator.osz when there is no session, or to
    /// EntityFinder when there is one. This class does not set whether the key is matched against
    /// IDMPAC or V022ModpacID.
    /// </summary>
    public static ModPac FetchByKey(object f, Session s = null) {
      if (s == null)
        return (ModPac)EntityCreator.osz("IES.V022_MODPAC", f);
      return (ModPac)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V022_MODPAC", f);
    }
    /// <summary>
    /// These repeat the column literals in the getters, so a renamed column has to be changed in
    /// both places.
    /// </summary>
    private static readonly FieldName IdColumn = new FieldName("IDMPAC");
    private static readonly FieldName NameColumn = new FieldName("MPACNAME");
    private static readonly FieldName BeginDateColumn = new FieldName("DATEBEG");
    private static readonly FieldName EndDateColumn = new FieldName("DATEEND");
    private static readonly FieldName ModpacIdColumn = new FieldName("V022ModpacID");
  }
}
