using System;

namespace SchetProtocols
{
  //Уведомление о регистрации, назначении и исполнении заявки на информационное взаимодействие
  [Serializable]
  public partial class SchetProtocol : Common.Data.PersistentObjectBase
  {
    /// <summary>
    /// Binds the notice to the IXRARIX.MTR_SCHET_PROTOCOL definition; Create and FromObject use the
    /// same name.
    /// </summary>
    public SchetProtocol() : base("IXRARIX.MTR_SCHET_PROTOCOL")
    { }
    protected SchetProtocol(string DataName) : base(DataName)
    { }
    /// <inheritdoc/>
    protected SchetProtocol(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue)
      : base(od, apartment, pkValue) { }
    /// <inheritdoc/>
    protected SchetProtocol(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition f, Domain.Session s, object ap)
    {
      // Lets the framework build rows of this definition as SchetProtocol instances.
      return new SchetProtocol(f, s, ap);
    }
    /// <inheritdoc/>
    protected override EntityModels.EntityInstance CreateClone()
    {
      // The copy is built from this instance's state through the helper, not field by field here.
      return new SchetProtocol(Runtime2.EntityHelper.osj(this));
    }

    #region Поля

    /// <summary>
    /// UIDPROTOCOL : Идентификатор.
    /// </summary>
    public Types.IdValue ProtocolId
    {
      get
      {
        // Read-only: the identifier is assigned by storage, and the "MtrSchetProtocolID" key must
        // match ProtocolIdKey.
        return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchetProtocolID");
      }
    }
    /// <summary>
    /// FILENAME : Запись о названии файла посылки.
    /// </summary>
    public __ne48c0643124cfecc19c98cff.TextValue FileName
    {
      get
      {
        // Read-only, like the other reported values below; they are filled from the incoming
        // notice, and code has no setter to change them.
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Filename");
      }
    }
    /// <summary>
    /// RECORD : Номер записи.
    /// </summary>
    public b1c603af8c644ee58514013cfeecb0ef.CodeValue RowId
    {
      get
      {
        return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RowID");
      }
    }
    /// <summary>
    /// ACCEPT_SUM : Принято сумм счетов-фактур. Сумма в принятых СЧФ.
    /// </summary>
    public __nc5b769568b2452f55dc268ed.MoneyValue AcceptSum
    {
      get
      {
        // The three amounts are stored apart; nothing here checks that accepted and rejected add
        // up to any total or to the paid sum.
        return (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "AcceptSum");
      }
    }
    /// <summary>
    /// SUM_S : Сумма оплаты.
    /// </summary>
    public __nc5b769568b2452f55dc268ed.MoneyValue PaySum
    {
      get
      {
        return (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PaySum");
      }
    }
    /// <summary>
    /// REJECT_SUM : Отказано в принятии сумм счетов-фактур. Сумма в отклоненных СЧФ.
    /// </summary>
    public __nc5b769568b2452f55dc268ed.MoneyValue RejectSum
    {
      get
      {
        return (__nc5b769568b2452f55dc268ed.MoneyValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RejectSum");
      }
    }
    /// <summary>
    /// STATUS_NAME : Статус по счету.
    /// </summary>
    public __ne48c0643124cfecc19c98cff.TextValue StatusName
    {
      get
      {
        return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "StatusName");
      }
    }
    /// <summary>
    /// DATE_PRED_NAP : Дата отправки.
    /// </summary>
    public b48ed280d5714673a5a2285833469aac.DateValue SendDate
    {
      get
      {
        return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "SendDate");
      }
    }
    /// <summary>
    /// REGISTRATION_DATE_GIS : Дата регистрации в ГИС.
    /// </summary>
    public b48ed280d5714673a5a2285833469aac.DateValue DateRegistrationGis
    {
      get
      {
        // GIS and payment-service registration dates are separate fields and either can be empty
        // on its own.
        return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateRegistrationGIS");
      }
    }
    /// <summary>
    /// REGISTRATION_DATE_CS : Дата регистрации в Сервисе оплаты.
    /// </summary>
    public b48ed280d5714673a5a2285833469aac.DateValue DateRegistrationCs
    {
      get
      {
        return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DateRegistrationCS");
      }
    }
    /// <summary>
    /// OMS_SCHET : Счет МО.
    /// </summary>
    public df5dfe783bcf40b0a9ce00e63e7fe85b.MtrAccountRecord MtrSchet
    {
      get
      {
        // The only writable field, linking the notice to its invoice; the value goes through the
        // same converter as the other entity references.
        return (df5dfe783bcf40b0a9ce00e63e7fe85b.MtrAccountRecord)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchet"));
      }
      set
      {
        Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MtrSchet"), value);
      }
    }
    #endregion

    #region Методы

    /// <summary>
    /// Получение одиночного экземпляра объекта Уведомление о регистрации, назначении и исполнении заявки на информационное взаимодействие.
    /// </summary>
    public static SchetProtocol Create(bool f = true, Domain.Session s = null)
    {
      // No session means the default factory; a session loads the notice inside it.
      if (s == null)
      {
        return (SchetProtocol)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IXRARIX.MTR_SCHET_PROTOCOL", f);
      }
      else
      {
        return (SchetProtocol)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IXRARIX.MTR_SCHET_PROTOCOL", f);
      }
    }
    /// <summary>
    /// Получение экземпляра объекта Уведомление о регистрации, назначении и исполнении заявки на информационное взаимодействие по идентификатору бизнес-объекта.
    /// </summary>
    public static SchetProtocol FromObject(object f, Domain.Session s = null)
    {
      if (s == null)
      {
        // Looks up an existing notice by business-object id rather than building a new one.
        return (SchetProtocol)Runtime2.EntityCreator.osz("IXRARIX.MTR_SCHET_PROTOCOL", f);
      }
      else
      {
        return (SchetProtocol)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IXRARIX.MTR_SCHET_PROTOCOL", f);
      }
    }

    /// <inheritdoc/>
    public override void ConfigureRules(b4ac912222a4416694ef1c75f5b893d7.ChangeContext f, EntityModels.EntityInstance s, string ap, __nf7fa79d3bf5a67ea5ddccfd0.ChangeInfo @as)
    {
      // Base rules are applied first, then the two flags are registered on the change context;
      // keep this order so the base setup is not overwritten.
      Runtime2.EntityInitializer.pue(this, f, s, ap, @as);
      Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(f, EntityModels.EntityInstance.Editable);
      Runtime2.FieldRegistry.a402420c74e5401e944508eedaade557(f, EntityModels.EntityInstance.__n2b9a446e48159c0258c1cd2f);
    }
    #endregion

    static SchetProtocol()
    {
      // Every key string must match the text used in its property getter; a mismatch splits
      // lookups by key from lookups by property.
      ProtocolIdKey = new FieldNames.FieldName("MtrSchetProtocolID");
      FileNameKey = new FieldNames.FieldName("Filename");
      RowIdKey = new FieldNames.FieldName("RowID");
      AcceptSumKey = new FieldNames.FieldName("AcceptSum");
      PaySumKey = new FieldNames.FieldName("PaySum");
      RejectSumKey = new FieldNames.FieldName("RejectSum");
      StatusNameKey = new FieldNames.FieldName("StatusName");
      SendDateKey = new FieldNames.FieldName("SendDate");
      DateRegistrationGisKey = new FieldNames.FieldName("DateRegistrationGIS");
      DateRegistrationCsKey = new FieldNames.FieldName("DateRegistrationCS");
      MtrSchetKey = new FieldNames.FieldName("MtrSchet");
    }
  }
}
