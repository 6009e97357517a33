namespace Subjects
{
  /// <summary>
  /// SD, таблица "F010_SUBJECT". Классификатор субъектов
  /// </summary>
  [global::System.Serializable()]
  public class Subject : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public Subject()
      : base("IES.F010_SUBJECT")
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected Subject(string DataName)
      : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected Subject(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected Subject(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Called by the base class when it materializes a row; the protected three-argument
      // constructor keeps the definition, session and key the base passes in, so the runtime gets
      // a Subject rather than a bare base instance.
      return new Subject(f, s, ap);
    }

    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy is built from this record's data name, not from the fixed "IES.F010_SUBJECT", so
      // a record created under another data name through the protected constructor keeps that name
      // in its copy.
      return new Subject(Runtime2.EntityHelper.GetDataName(this));
    }
    /// <summary>
    /// Идентификатор субъекта учета
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public b1c603af8c644ee58514013cfeecb0ef.CodeValue SubjectId()
    {
      // Each getter reads the field by its database name each time rather than caching it, so the
      // string must match the name registered in the static constructor below; a typo shows up
      // only when the getter is called.
      return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SubjectID")));
    }
    /// <summary>
    /// Код: code (ОКАТО)
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue OkatoCode()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "KOD_OKATO")));
    }
    /// <summary>
    /// Наименование (субъекта учета)
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue SubName()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SUBNAME")));
    }
    /// <summary>
    /// Дата начала действия
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public b48ed280d5714673a5a2285833469aac.DateValue DateBegin()
    {
      return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DATEBEG")));
    }
    /// <summary>
    /// Дата окончания действия
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public b48ed280d5714673a5a2285833469aac.DateValue DateEnd()
    {
      return ((b48ed280d5714673a5a2285833469aac.DateValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DATEEND")));
    }
    /// <summary>
    /// Ссылка на территориальный фонд
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public Tfoms.Reporting.TerritorialFundRecord Territory()
    {
      // The stored value under KOD_TF is turned into an entity before the cast; if the reference
      // points to another entity type, the cast throws InvalidCastException here rather than
      // returning null.
      return ((Tfoms.Reporting.TerritorialFundRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "KOD_TF"))));
    }
    /// <summary>
    /// Установить Ссылка на территориальный фонд
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetTerritory(Tfoms.Reporting.TerritorialFundRecord value)
    {
      // Writes through the same field object that Territory reads, so a value set here is what the
      // next Territory call returns for this instance.
      Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "KOD_TF"), value);
    }
    /// <summary>
    /// Ссылка на округ
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public IesFederalDistrict.FederalDistrictRecord District()
    {
      // Same pattern as Territory: the OKRUG value is converted to an entity, then cast to the
      // district record type.
      return ((IesFederalDistrict.FederalDistrictRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "OKRUG"))));
    }
    /// <summary>
    /// Установить Ссылка на округ
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetDistrict(IesFederalDistrict.FederalDistrictRecord value)
    {
      Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "OKRUG"), value);
    }
    /// <summary>
    /// Найти сущность по ключу в единственном экземпляре. Если сущность создана и сохранена, то вернёт сущность из кэша, иначе выполнит поиск в БД
    /// </summary>
    /// <param name="f">Фильтрация: не установлено - все сущности, true - не удалённые, false - удалённые</param>
    /// <returns>Сущность</returns>
    public static Subject Load(bool f = true, Domain.Session s = null)
    {
      // With no session the lookup goes through the global factory; with a session it goes through
      // the session loader, so results can differ between the two for records changed only inside
      // that session.
      if (s == null)
        return (Subject)Runtime2.EntityFactory.LoadSingle("IES.F010_SUBJECT", f);
      // The default for f is true, so a plain Load() call skips deleted records.
      return (Subject)Runtime2.EntityLoader.LoadSingle(s, "IES.F010_SUBJECT", f);
    }
    /// <summary>
    /// Находит сущности по указанному ключу с учётом объектной модели данного апартамента
    /// </summary>
    /// <param name="f">Ключ</param>
    /// <returns>Сущность</returns>
    public static Subject LoadByKey(object f, Domain.Session s = null)
    {
      // The key goes through as object with no type check here; a key of the wrong type is left to
      // the finder to handle.
      if (s == null)
        return (Subject)Runtime2.EntityCreator.FindByKey("IES.F010_SUBJECT", f);
      // Session lookup, so records added or changed only in that session are found here and not by
      // the global path above.
      return (Subject)Runtime2.EntityFinder.FindByKey(s, "IES.F010_SUBJECT", f);
    }
    /// <summary>
    /// Field names are set once per type load; these strings must stay equal to the literals in the
    /// getters and setters above, or filters built on these fields and direct reads will point at
    /// different columns.
    /// </summary>
    static Subject()
    {
      SubjectIdField = new FieldNames.FieldName("SubjectID");
      OkatoCodeField = new FieldNames.FieldName("KOD_OKATO");
      SubNameField = new FieldNames.FieldName("SUBNAME");
      DateBeginField = new FieldNames.FieldName("DATEBEG");
      DateEndField = new FieldNames.FieldName("DATEEND");
      TerritoryField = new FieldNames.FieldName("KOD_TF");
      DistrictField = new FieldNames.FieldName("OKRUG");
    }
    /// <summary>
    /// Имя поля в БД для свойства Идентификатор субъекта учета, псевдоним SubjectID
    /// </summary>
    public readonly static FieldNames.FieldName SubjectIdField; 
    /// <summary>
    /// Имя поля в БД для свойства Код: code (ОКАТО), псевдоним KOD_OKATO
    /// </summary>
    public readonly static FieldNames.FieldName OkatoCodeField; 
    /// <summary>
    /// Имя поля в БД для свойства Наименование (субъекта учета), псевдоним SUBNAME
    /// </summary>
    public readonly static FieldNames.FieldName SubNameField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата начала действия, псевдоним DATEBEG
    /// </summary>
    public readonly static FieldNames.FieldName DateBeginField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата окончания действия, псевдоним DATEEND
    /// </summary>
    public readonly static FieldNames.FieldName DateEndField; 
    /// <summary>
    /// Имя поля в БД для свойства Ссылка на территориальный фонд, псевдоним KOD_TF
    /// </summary>
    public readonly static FieldNames.FieldName TerritoryField; 
    /// <summary>
    /// Имя поля в БД для свойства Ссылка на округ, псевдоним OKRUG
    /// </summary>
    public readonly static FieldNames.FieldName DistrictField; 
  }
}
