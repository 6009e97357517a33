using System;
using System.Data;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;

namespace IXRARIX.Entities
{
  // Справочник выходных дней
  /// <summary>
  /// Сущность: Справочник выходных дней
  /// </summary>
  [Serializable]
  public class WEEKEND_DICTIONARY: IESDataObject
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aWeekendDictionaryID = "WeekendDictionaryID";
    // Дата
    /// <summary>
    /// Имя атрибута: Дата
    /// </summary>
    public const string aWeekendDate = "WeekendDate";
    #endregion

    #region Object description constants
    /// <summary>
    /// Описание: Справочник выходных дней
    /// </summary>
    public const string ObjectDescription = "Справочник выходных дней";
    /// <summary>
    /// Класс, представляющий сущность: Справочник выходных дней
    /// </summary>
    public const string _Entity = "IES.WEEKEND_DICTIONARY";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public WEEKEND_DICTIONARY(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected WEEKEND_DICTIONARY(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected WEEKEND_DICTIONARY(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected WEEKEND_DICTIONARY(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook: rows of IES.WEEKEND_DICTIONARY load as this class, so InternalValidate below
    /// runs on them.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must create this exact type, or the duplicate-date check would be lost and the casts would
      // fail.
      return new WEEKEND_DICTIONARY(od, apartment, pkValue);
    }
    /// <summary>
    /// Fresh instance keeping the current DataName.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new WEEKEND_DICTIONARY(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField WeekendDictionaryID { get { return (GuidField)Fields[aWeekendDictionaryID]; } }
    /// <summary>
    /// Атрибут: Дата
    /// </summary>
    public DateTimeField WeekendDate { get { return (DateTimeField)Fields[aWeekendDate]; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Справочник выходных дней
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static WEEKEND_DICTIONARY GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // A null apartment uses the global factory; otherwise the object belongs to that apartment.
      if (apartment == null)
        return (WEEKEND_DICTIONARY)BaseObject.GetInstance(_Entity, isNew);
      else
        return (WEEKEND_DICTIONARY)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Справочник выходных дней
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static WEEKEND_DICTIONARY GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Primary-key lookup; the cast assumes _Entity maps to WEEKEND_DICTIONARY.
      if (apartment == null)
        return (WEEKEND_DICTIONARY)GetInstance(_Entity, primaryKey);
      else
        return (WEEKEND_DICTIONARY)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута WeekendDictionaryID
    /// </summary>
    public static readonly StepString siaWeekendDictionaryID = new StepString("WeekendDictionaryID");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута WeekendDate
    /// </summary>
    public static readonly StepString siaWeekendDate = new StepString("WeekendDate");

    #endregion

    #region Object validation
    /// <summary>
    /// Выполняет проверки, необходимые перед входом в БД и возвращает результаты
    /// </summary>
    /// <param name="context">Контекст проверки(ValidationContext может быть только сохраняющим состояние)</param>
    /// <returns>Ошибки</returns>
    protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
    {
      // Base checks run first, so their errors are kept and the duplicate-date error is added
      // alongside them.
      var errors = base.InternalValidate(context);     
      var qr = new QueryValue();
      qr.EntityName = _Entity;
      // ReadUncommitted lets the check also see dates that other transactions have added but not
      // yet committed.
      qr.IsolationLevel = IsolationLevel.ReadUncommitted;
      // The EXISTS test looks for any other row of this same entity whose WeekendDate equals the
      // date being saved.
      var exists = new CriterionExists();
      exists.EntityName = _Entity;
      var criteria = new Criteria();
      // Exact-equality match, so dates that differ only in their time part count as different
      // days.
      criteria.Add(new Criterion(siaWeekendDate, new ConstOperand(WeekendDate.Value)));
      criteria.Add(new Criterion(siaWeekendDictionaryID, new ConstOperand(WeekendDictionaryID.Value), CriterionOperator.NotEqual));
      exists.Condition = criteria;
      qr.Condition = exists;
      qr.Value = siaWeekendDictionaryID;
      // One row is enough to prove the date is taken, so the query stops after the first match.
      qr.Top = 1;
      var res = qr.Run();
      if (res.Count > 0)
      {
        // The error is tied to WeekendDate, so the message points at the date field.
        errors[this, siaWeekendDate] = "эта дата уже отмечена как выходной день";

      }

      return errors;
    }
    #endregion
  }
}
