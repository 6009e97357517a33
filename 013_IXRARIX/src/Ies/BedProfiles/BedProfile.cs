/*
 * Maps rows of the IES.V020_BED_PROFILE table onto a typed record built on PersistentObjectBase.
 * Each read-only property looks up one column by name through FieldAccessor on the
 * EntityAccess.phc handle of this record, then casts the result to a typed value. Fetch and
 * FetchByKey choose one of two framework paths depending on whether a Session is passed. The
 * CreateRecord and CloneRecord overrides let the base class produce further BedProfile instances.
 */
namespace Ies.BedProfiles {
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
  /// Профили коек
  /// Структура таблицы IES.V020_BED_PROFILE.
  /// </summary>
  [Serializable]
  public class BedProfile : PersistentObjectBase {
    /// <summary>
    /// This table name must match the one used in Fetch and FetchByKey. Otherwise records built
    /// these two ways would refer to different tables.
    /// </summary>
    public BedProfile()
      : base("IES.V020_BED_PROFILE") {
    }
    protected BedProfile(string DataName)
      : base(DataName) {
    }
    protected BedProfile(ObjectDefinition od, Session apartment, object pkValue)
      : base(od, apartment, pkValue) {
    }
    protected BedProfile(SerializationInfo info, StreamingContext context)
      : base(info, context) {
    }
    /// <summary>
    /// Returning the concrete type means records the base class builds from a definition, session
    /// and key come back as BedProfile, so the casts in Fetch and FetchByKey succeed.
    /// </summary>
    protected override EntityInstance CreateRecord(ObjectDefinition f, Session s, object ap) {
      return new BedProfile(f, s, ap);
    }
    protected override EntityInstance CloneRecord() {
      // The only one-argument constructor takes a string, so the clone is built from the string
      // that EntityHelper.osj yields for this record.
      return new BedProfile(EntityHelper.osj(this));
    }
    /// <summary>
    ///Код
    /// </summary>
    public IdValue Id {
      get {
        return (IdValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "V020BedProfileID");
      }
    }
    /// <summary>
    ///Профиль коек.
    /// </summary>
    public CodeValue Code {
      get {
        return (CodeValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "IDK_PR");
      }
    }
    /// <summary>
    ///Наименование
    /// </summary>
    public TextValue Name {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "K_PRNAME");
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
    public TextValue EndDate {
      get {
        return (TextValue)FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(EntityAccess.phc(this), "DATEEND");
      }
    }
    /// <summary>
    /// With no session, the record comes from EntityFactory by table name alone. With a session, it
    /// comes from EntityLoader within that session. The flag f defaults to true and is passed on
    /// unchanged on both paths.
    /// </summary>
    public static BedProfile Fetch(bool f = true, Session s = null) {
      if (s == null)
        return (BedProfile)EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V020_BED_PROFILE", f);
      return (BedProfile)EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V020_BED_PROFILE", f);
    }
    public static BedProfile FetchByKey(object f, Session s = null) {
      if (s == null)
        return (BedProfile)EntityCreator.osz("IES.V020_BED_PROFILE", f);
      return (BedProfile)EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V020_BED_PROFILE", f);
    }
    private static readonly FieldName IdColumn = new FieldName("V020BedProfileID");
    private static readonly FieldName CodeColumn = new FieldName("IDK_PR");
    private static readonly FieldName NameColumn = new FieldName("K_PRNAME");
    private static readonly FieldName BeginDateColumn = new FieldName("DATEBEG");
    private static readonly FieldName EndDateColumn = new FieldName("DATEEND");
  }
}
