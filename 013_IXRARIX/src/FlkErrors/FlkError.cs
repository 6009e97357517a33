namespace FlkErrors
{
  /// <summary>
  /// SD, таблица "F012_FLK_ERROR". Классификатор ошибок ФЛК
  /// </summary>
  [global::System.Serializable()]
  public class FlkError : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public FlkError()
      : base("IES.F012_FLK_ERROR")
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected FlkError(string DataName)
      : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected FlkError(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected FlkError(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Called by the base class during materialization, so rows of F012_FLK_ERROR come back as
      // FlkError instances.
      return new FlkError(f, s, ap);
    }

    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy keeps this record's data name, not the fixed table name, so records under another
      // name keep it.
      return new FlkError(Runtime2.EntityHelper.GetDataName(this));
    }
    /// <summary>
    /// Код ошибки
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code()
    {
      // The column names in this table are mixed case ("Kod", "Opis", "DopInfo"), unlike the
      // upper-case date columns; they must be kept exactly as the runtime registers them.
      return ((b1c603af8c644ee58514013cfeecb0ef.CodeValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Kod")));
    }
    /// <summary>
    /// Смысл ошибки
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue Description()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "Opis")));
    }
    /// <summary>
    /// Дополнительная информация
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue AdditionalInfo()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DopInfo")));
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
    /// Найти сущность по ключу в единственном экземпляре. Если сущность создана и сохранена, то вернёт сущность из кэша, иначе выполнит поиск в БД
    /// </summary>
    /// <param name="f">Фильтрация: не установлено - все сущности, true - не удалённые, false - удалённые</param>
    /// <returns>Сущность</returns>
    public static FlkError Load(bool f = true, Domain.Session s = null)
    {
      // Without a session the global factory answers; with one, the session loader does, so errors
      // added only in that session are visible only there.
      if (s == null)
        return (FlkError)Runtime2.EntityFactory.LoadSingle("IES.F012_FLK_ERROR", f);
      // The default for f is true, so deleted error codes are excluded unless false is passed.
      return (FlkError)Runtime2.EntityLoader.LoadSingle(s, "IES.F012_FLK_ERROR", f);
    }
    /// <summary>
    /// Находит сущности по указанному ключу с учётом объектной модели данного апартамента
    /// </summary>
    /// <param name="f">Ключ</param>
    /// <returns>Сущность</returns>
    public static FlkError LoadByKey(object f, Domain.Session s = null)
    {
      // The key is passed as object and goes unchecked to the finder, which matches it against the
      // code value.
      if (s == null)
        return (FlkError)Runtime2.EntityCreator.FindByKey("IES.F012_FLK_ERROR", f);
      return (FlkError)Runtime2.EntityFinder.FindByKey(s, "IES.F012_FLK_ERROR", f);
    }
    /// <summary>
    /// These names must stay identical to the literals used in the getters above.
    /// </summary>
    static FlkError()
    {
      CodeField = new FieldNames.FieldName("Kod");
      DescriptionField = new FieldNames.FieldName("Opis");
      AdditionalInfoField = new FieldNames.FieldName("DopInfo");
      DateBeginField = new FieldNames.FieldName("DATEBEG");
      DateEndField = new FieldNames.FieldName("DATEEND");
    }
    /// <summary>
    /// Имя поля в БД для свойства Код ошибки, псевдоним Kod
    /// </summary>
    public readonly static FieldNames.FieldName CodeField; 
    /// <summary>
    /// Имя поля в БД для свойства Смысл ошибки, псевдоним Opis
    /// </summary>
    public readonly static FieldNames.FieldName DescriptionField; 
    /// <summary>
    /// Имя поля в БД для свойства Дополнительная информация, псевдоним DopInfo
    /// </summary>
    public readonly static FieldNames.FieldName AdditionalInfoField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата начала действия, псевдоним DATEBEG
    /// </summary>
    public readonly static FieldNames.FieldName DateBeginField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата окончания действия, псевдоним DATEEND
    /// </summary>
    public readonly static FieldNames.FieldName DateEndField; 
  }
}
