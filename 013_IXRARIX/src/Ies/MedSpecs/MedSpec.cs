/*
 * Maps rows of the IES.V021_MED_SPEC table onto a read-only typed record built on
 * PersistentObjectBase. Each property reads one column by name through FieldAccessor and casts it
 * to CodeValue, TextValue or DateValue, and no property has a setter. Fetch and FetchByKey take a
 * framework path chosen by whether a Session is given. CreateRecord and CloneRecord let the base
 * class produce further MedSpec instances.
 */
namespace Ies.MedSpecs {
  using Common.Data;
  using b48ed280d5714673a5a2285833469aac;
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
  using FieldNames;

  /// <summary>
  /// Структура таблицы IES.V021_MED_SPEC.
  /// </summary>
  [Serializable]
  public class MedSpec : PersistentObjectBase {
    public MedSpec()
      : base("IES.V021_MED_SPEC") {
    }
    protected MedSpec(string DataName)
      : base(DataName) {
    }
    protected MedSpec(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue) {
    }
    /// <summary>
    /// Serialized state goes straight to the base constructor, because this class has no instance
    /// fields of its own to restore.
    /// </summary>
    protected MedSpec(SerializationInfo info, StreamingContext context)
      : base(info, context) {
    }
    protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap) {
      return new MedSpec(f, s, ap);
    }
    protected override EntityInstance CloneRecord() {
      return new MedSpec(EntityHelper.osj(this));
    }
    /// <summary>
    ///Код
    /// </summary>
    public CodeValue Id {
      get {
        // Id and Code read two separate columns, IDSPEC and CODE_SPEC, both typed as CodeValue, so
        // they can hold different values.
        return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDSPEC");
      }
    }
    /// <summary>
    ///Naimenowanije spezializacii
    /// </summary>
    public TextValue Name {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "SPECNAME");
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
    /// <summary>Код специализации</summary>
    public CodeValue Code {
      get {
        return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CODE_SPEC");
      }
    }
    public TextValue NamePost {
      get {
        // NamePost and CodePost read columns whose names equal the property names. Renaming either
        // property must leave the column strings unchanged.
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "NamePost");
      }
    }
    public CodeValue CodePost {
      get {
        return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "CodePost");
      }
    }
    /// <summary>
    /// A null session builds the record through EntityFactory from the table name alone. Otherwise
    /// EntityLoader also receives the session. The flag f defaults to true and is passed on as is.
    /// </summary>
    public static MedSpec Fetch(bool f = true, Session s = null) {
      if (s == null)
        return (MedSpec)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V021_MED_SPEC", f);
      return (MedSpec)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V021_MED_SPEC", f);
    }
    public static MedSpec FetchByKey(object f, Session s = null) {
      if (s == null)
        return (MedSpec)EntityCreator.osz("IES.V021_MED_SPEC", f);
      return (MedSpec)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V021_MED_SPEC", f);
    }
    /// <summary>
    /// Each name duplicates a column literal in the getters above, so the two must change together.
    /// </summary>
    private static readonly FieldName IdColumn = new FieldName("IDSPEC");
    private static readonly FieldName NameColumn = new FieldName("SPECNAME");
    private static readonly FieldName BeginDateColumn = new FieldName("DATEBEG");
    private static readonly FieldName EndDateColumn = new FieldName("DATEEND");
    private static readonly FieldName CodeColumn = new FieldName("CODE_SPEC");
    private static readonly FieldName NamePostColumn = new FieldName("NamePost");
    private static readonly FieldName CodePostColumn = new FieldName("CodePost");
  }
}
