namespace IssuingPoints
{
  /// <summary>
  /// SD, таблица "F013_ISSUING_POINT". Классификатор пунктов выдачи
  /// </summary>
  [global::System.Serializable()]
  public class IssuingPoint : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// Конструктор
    /// </summary>
    public IssuingPoint()
      : base("IES.F013_ISSUING_POINT")
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected IssuingPoint(string DataName)
      : base(DataName)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected IssuingPoint(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue)
    {
    }
    /// <summary>
    /// Конструктор
    /// </summary>
    protected IssuingPoint(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }
    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Called by the base class during materialization, so rows come back as IssuingPoint
      // instances tied to the given session and key.
      return new IssuingPoint(f, s, ap);
    }

    /// <summary>
    /// Создает сущность
    /// </summary>
    protected override EntityModels.EntityInstance CreateCopy()
    {
      // The copy is built from this record's data name, not from "IES.F013_ISSUING_POINT", so a
      // renamed record keeps its name.
      return new IssuingPoint(Runtime2.EntityHelper.GetDataName(this));
    }
    /// <summary>
    /// Идентификатор пункта выдачи
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public Types.IdValue IssuingPointId()
    {
      // Unlike the other tables, the key here is an IdValue, so LoadByKey for this table takes
      // that kind of key and not a code or text.
      return ((Types.IdValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "IssuingPointID")));
    }
    /// <summary>
    /// Код пункта выдачи: code
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue PvpCode()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "CODPVP")));
    }
    /// <summary>
    /// Адрес (пункта выдачи)
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue Address()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "ADDRESS")));
    }
    /// <summary>
    /// Контактный телефон (пункта выдачи)
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public __ne48c0643124cfecc19c98cff.TextValue Phone()
    {
      return ((__ne48c0643124cfecc19c98cff.TextValue)(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "PHONE")));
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
    /// Ссылка на страховую медицинскую организацию
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public HealthInsurer.Registry.SmoRecord SmoCode()
    {
      // SMOCOD is converted to an entity and then cast; a reference to another entity type throws
      // InvalidCastException here instead of returning null.
      return ((HealthInsurer.Registry.SmoRecord)(Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SMOCOD"))));
    }
    /// <summary>
    /// Установить Ссылка на страховую медицинскую организацию
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public void SetSmoCode(HealthInsurer.Registry.SmoRecord value)
    {
      // Writes through the same field that SmoCode reads, so the new reference is what the next
      // SmoCode call returns.
      Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFieldSet(this), "SMOCOD"), value);
    }
    /// <summary>
    /// Найти сущность по ключу в единственном экземпляре. Если сущность создана и сохранена, то вернёт сущность из кэша, иначе выполнит поиск в БД
    /// </summary>
    /// <param name="f">Фильтрация: не установлено - все сущности, true - не удалённые, false - удалённые</param>
    /// <returns>Сущность</returns>
    public static IssuingPoint Load(bool f = true, Domain.Session s = null)
    {
      // With no session the global factory is used, with one the session loader, so results can
      // differ for records changed only in that session.
      if (s == null)
        return (IssuingPoint)Runtime2.EntityFactory.LoadSingle("IES.F013_ISSUING_POINT", f);
      // The default for f is true, so issuing points marked deleted are left out.
      return (IssuingPoint)Runtime2.EntityLoader.LoadSingle(s, "IES.F013_ISSUING_POINT", f);
    }
    /// <summary>
    /// Находит сущности по указанному ключу с учётом объектной модели данного апартамента
    /// </summary>
    /// <param name="f">Ключ</param>
    /// <returns>Сущность</returns>
    public static IssuingPoint LoadByKey(object f, Domain.Session s = null)
    {
      // The key is passed untyped; it has to match the IdValue identifier, and that check is left
      // to the finder.
      if (s == null)
        return (IssuingPoint)Runtime2.EntityCreator.FindByKey("IES.F013_ISSUING_POINT", f);
      return (IssuingPoint)Runtime2.EntityFinder.FindByKey(s, "IES.F013_ISSUING_POINT", f);
    }
    /// <summary>
    /// These names must equal the literals in the getters and setter; SMOCOD in particular is used
    /// by both SmoCode and SetSmoCode.
    /// </summary>
    static IssuingPoint()
    {
      IssuingPointIdField = new FieldNames.FieldName("IssuingPointID");
      PvpCodeField = new FieldNames.FieldName("CODPVP");
      AddressField = new FieldNames.FieldName("ADDRESS");
      PhoneField = new FieldNames.FieldName("PHONE");
      DateBeginField = new FieldNames.FieldName("DATEBEG");
      DateEndField = new FieldNames.FieldName("DATEEND");
      SmoCodeField = new FieldNames.FieldName("SMOCOD");
    }
    /// <summary>
    /// Имя поля в БД для свойства Идентификатор пункта выдачи, псевдоним IssuingPointID
    /// </summary>
    public readonly static FieldNames.FieldName IssuingPointIdField; 
    /// <summary>
    /// Имя поля в БД для свойства Код пункта выдачи: code, псевдоним CODPVP
    /// </summary>
    public readonly static FieldNames.FieldName PvpCodeField; 
    /// <summary>
    /// Имя поля в БД для свойства Адрес (пункта выдачи), псевдоним ADDRESS
    /// </summary>
    public readonly static FieldNames.FieldName AddressField; 
    /// <summary>
    /// Имя поля в БД для свойства Контактный телефон (пункта выдачи), псевдоним PHONE
    /// </summary>
    public readonly static FieldNames.FieldName PhoneField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата начала действия, псевдоним DATEBEG
    /// </summary>
    public readonly static FieldNames.FieldName DateBeginField; 
    /// <summary>
    /// Имя поля в БД для свойства Дата окончания действия, псевдоним DATEEND
    /// </summary>
    public readonly static FieldNames.FieldName DateEndField; 
    /// <summary>
    /// Имя поля в БД для свойства Ссылка на страховую медицинскую организацию, псевдоним SMOCOD
    /// </summary>
    public readonly static FieldNames.FieldName SmoCodeField; 
  }
}
