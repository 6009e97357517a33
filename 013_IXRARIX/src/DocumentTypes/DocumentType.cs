namespace DocumentTypes
{
  /// <summary>
  /// SD, таблица "F011_DOCUMENT_TYPE". Классификатор видов документов
  /// </summary>
  [global::System.Serializable()]
  public class DocumentType : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public DocumentType()
      : base("IES.F011_DOCUMENT_TYPE")
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DocumentType(string DataName)
      : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DocumentType(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected DocumentType(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Called by the base class when it materializes a row, so the runtime receives a
      // DocumentType bound to the given definition, session and key.
      return new DocumentType(f, s, ap);
    }

    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy keeps this record's data name instead of the fixed "IES.F011_DOCUMENT_TYPE", so a
      // record created under another name stays under it.
      return new DocumentType(Runtime2.EntityHelper.GetDataName(this));
    }
    /// <summary>
    /// Идентификатор записи
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue DocumentTypeId()
    {
      // The record identifier here is a text value, not a code value as in the other tables, so
      // keys passed to LoadByKey for this table are textual.
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "IDDOC")));
    }
    /// <summary>
    /// Наименование документа
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue DocumentName()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DOCNAME")));
    }
    /// <summary>
    /// Серия документа, образец заполнения серии или стандарт на его заполнение
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue DocumentSeries()
    {
      // DOCSER may hold a sample or a filling rule rather than an actual series, so callers should
      // not treat it as a value to match exactly.
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DOCSER")));
    }
    /// <summary>
    /// Номер документа, образец заполнения номера или стандарт на его заполнение
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue DocumentNumber()
    {
      // Like DOCSER, DOCNUM may hold a sample or rule for the number, not a real number.
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "DOCNUM")));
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
    public static DocumentType Load(bool f = true, Domain.Session s = null)
    {
      // With no session the global factory is used; with a session, the session loader, so unsaved
      // changes in that session are seen only on the second path.
      if (s == null)
        return (DocumentType)Runtime2.EntityFactory.LoadSingle("IES.F011_DOCUMENT_TYPE", f);
      // The default for f is true, so deleted document types are skipped unless the caller passes
      // false.
      return (DocumentType)Runtime2.EntityLoader.LoadSingle(s, "IES.F011_DOCUMENT_TYPE", f);
    }
    /// <summary>
    /// Находит сущности по указанному ключу с учётом объектной модели данного апартамента
    /// </summary>
    /// <param name="f">Ключ</param>
    /// <returns>Сущность</returns>
    public static DocumentType LoadByKey(object f, Domain.Session s = null)
    {
      // The key is passed through untyped; matching it to the text identifier is left to the
      // finder.
      if (s == null)
        return (DocumentType)Runtime2.EntityCreator.FindByKey("IES.F011_DOCUMENT_TYPE", f);
      return (DocumentType)Runtime2.EntityFinder.FindByKey(s, "IES.F011_DOCUMENT_TYPE", f);
    }
    /// <summary>
    /// These names must match the literals in the getters; renaming a column means changing both
    /// places together.
    /// </summary>
    static DocumentType()
    {
      DocumentTypeIdField = new FieldNames.FieldName("IDDOC");
      DocumentNameField = new FieldNames.FieldName("DOCNAME");
      DocumentSeriesField = new FieldNames.FieldName("DOCSER");
      DocumentNumberField = new FieldNames.FieldName("DOCNUM");
      DateBeginField = new FieldNames.FieldName("DATEBEG");
      DateEndField = new FieldNames.FieldName("DATEEND");
    }
    /// <summary>
    /// Имя поля в БД для свойства Идентификатор записи, псевдоним IDDOC
    /// </summary>
    public readonly static FieldNames.FieldName DocumentTypeIdField; 
    /// <summary>
    /// Имя поля в БД для свойства Наименование документа, псевдоним DOCNAME
    /// </summary>
    public readonly static FieldNames.FieldName DocumentNameField; 
    /// <summary>
    /// Имя поля в БД для свойства Серия документа, образец заполнения серии или стандарт на его заполнение, псевдоним DOCSER
    /// </summary>
    public readonly static FieldNames.FieldName DocumentSeriesField; 
    /// <summary>
    /// Имя поля в БД для свойства Номер документа, образец заполнения номера или стандарт на его заполнение, псевдоним DOCNUM
    /// </summary>
    public readonly static FieldNames.FieldName DocumentNumberField; 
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
