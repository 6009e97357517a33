/*
 * Maps rows of the IES.V023_KSG table onto a typed record built on PersistentObjectBase.
 * Properties read columns by name through FieldAccessor and cast them to IdValue, TextValue,
 * MoneyValue or DateValue. MedicalTerms also converts the V006MedicalTerms column into a
 * MedicalTerm, and it is the one property in this class that can be written. Fetch and FetchByKey
 * pick a framework path by whether a Session is supplied, and CreateRecord lets the base class
 * build KsgRecord instances.
 */
namespace Ies.KsgRecords {
  using Common.Data;
  using b48ed280d5714673a5a2285833469aac;
  using IesMedicalTerms;
  using b1c603af8c644ee58514013cfeecb0ef;
  using __ne48c0643124cfecc19c98cff;
  using EntityModels;
  using __nc5b769568b2452f55dc268ed;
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
  /// Классификатор сложности лечения пациента
  /// Структура таблицы IES.V023_KSG.
  /// </summary>
  [Serializable]
  public class KsgRecord : PersistentObjectBase {
    public KsgRecord()
      : base("IES.V023_KSG") {
    }
    protected KsgRecord(string DataName)
      : base(DataName) {
    }
    protected KsgRecord(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue) {
    }
    protected KsgRecord(SerializationInfo info, StreamingContext context)
      : base(info, context) {
    }
    /// <summary>
    /// Returning KsgRecord here lets the casts in Fetch and FetchByKey succeed for records the base
    /// class creates from a definition, a session and a key.
    /// </summary>
    protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap) {
      return new KsgRecord(f, s, ap);
    }
    protected override EntityInstance CloneRecord() {
      return new KsgRecord(EntityHelper.osj(this));
    }
    /// <summary>
    ///Код
    /// </summary>
    public IdValue Id {
      get {
        return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V023KsgID");
      }
    }
    /// <summary>
    ///Код
    /// </summary>
    public TextValue Code {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "K_KSG");
      }
    }
    /// <summary>
    ///Наименование
    /// </summary>
    public TextValue Name {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "N_KSG");
      }
    }
    /// <summary>
    ///Коэффициент затратоемкости
    /// </summary>
    public MoneyValue Coefficient {
      get {
        // KOEF_Z is exposed as a MoneyValue. If the stored field holds a different value type,
        // this cast throws InvalidCastException.
        return (MoneyValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "KOEF_Z");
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
    /// <summary>
    ///Ссылка на термин МСЭС
    /// </summary>
    public MedicalTerm MedicalTerms {
      get {
        // The raw field is passed through ValueConverter.ovy before the cast to MedicalTerm,
        // whereas the plain columns above are cast directly.
        return (MedicalTerm)ValueConverter.ovy(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V006MedicalTerms"));
      }
      set {
        // Writes target the same V006MedicalTerms field that the getter reads, handing that field
        // and the new value to ValueWriter.
        ValueWriter.d241e3c6622143849c6b468cb0d0662c(FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V006MedicalTerms"), value);
      }
    }
    public static KsgRecord Fetch(bool f = true, Session s = null) {
      if (s == null)
        return (KsgRecord)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V023_KSG", f);
      return (KsgRecord)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V023_KSG", f);
    }
    /// <summary>
    /// With a null session, the key goes to EntityCreator.osz together with the table name.
    /// Otherwise it goes to EntityFinder along with the given session.
    /// </summary>
    public static KsgRecord FetchByKey(object f, Session s = null) {
      if (s == null)
        return (KsgRecord)EntityCreator.osz("IES.V023_KSG", f);
      return (KsgRecord)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V023_KSG", f);
    }
    /// <summary>
    /// These names repeat the literal column strings used in the getters, so renaming a column
    /// means changing it in both places.
    /// </summary>
    private static readonly FieldName IdColumn = new FieldName("V023KsgID");
    private static readonly FieldName CodeColumn = new FieldName("K_KSG");
    private static readonly FieldName NameColumn = new FieldName("N_KSG");
    private static readonly FieldName CoefficientColumn = new FieldName("KOEF_Z");
    private static readonly FieldName BeginDateColumn = new FieldName("DATEBEG");
    private static readonly FieldName EndDateColumn = new FieldName("DATEEND");
    private static readonly FieldName MedicalTermsColumn = new FieldName("V006MedicalTerms");
  }
}
