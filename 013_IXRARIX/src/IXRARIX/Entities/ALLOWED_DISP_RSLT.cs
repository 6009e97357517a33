using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Entities;
using GEst.Expression;

namespace IXRARIX.Entities
{
  // Допустимые результаты диспансеризации для типов диспансеризации
  /// <summary>
  /// Сущность: Допустимые результаты диспансеризации для типов диспансеризации
  /// </summary>
  [Serializable]
  public class ALLOWED_DISP_RSLT: IESDataObject
  {
    #region Attribute names constants
    // Идентификатор
    /// <summary>
    /// Имя атрибута: Идентификатор
    /// </summary>
    public const string aAllowedDispRsltID = "AllowedDispRsltID";
    // Дата начала
    /// <summary>
    /// Имя атрибута: Дата начала
    /// </summary>
    public const string aDateBegin = "DateBegin";
    // Дата окончания
    /// <summary>
    /// Имя атрибута: Дата окончания
    /// </summary>
    public const string aDateEnd = "DateEnd";
    #endregion

    #region Reference property name constants
    // Тип диспансеризации
    /// <summary>
    /// Имя ссылки: Тип диспансеризации
    /// </summary>
    public const string pV016Dispt = "V016Dispt";
    // Результат диспансеризации
    /// <summary>
    /// Имя ссылки: Результат диспансеризации
    /// </summary>
    public const string pV017DispResult = "V017DispResult";
    #endregion

    #region Object description constants
    /// <summary>
    /// Описание: Допустимые результаты диспансеризации для типов диспансеризации
    /// </summary>
    public const string ObjectDescription = "Допустимые результаты диспансеризации для типов диспансеризации";
    /// <summary>
    /// Класс, представляющий сущность: Допустимые результаты диспансеризации для типов диспансеризации
    /// </summary>
    public const string _Entity = "IES.ALLOWED_DISP_RSLT";
    #endregion

    #region Constructors
    /// <summary>
    /// Конструктор
    /// </summary>
    public ALLOWED_DISP_RSLT(): base(_Entity) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected ALLOWED_DISP_RSLT(string DataName) : base(DataName) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected ALLOWED_DISP_RSLT(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue) {}
    /// <summary>
    /// Конструктор
    /// </summary>
    protected ALLOWED_DISP_RSLT(SerializationInfo info, StreamingContext context) : base(info, context) { }
    /// <summary>
    /// Factory hook: rows of IES.ALLOWED_DISP_RSLT load as this class, with its V016Dispt and
    /// V017DispResult references.
    /// </summary>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
    {
      // Must build this exact type, because both GetInstance overloads cast to ALLOWED_DISP_RSLT.
      return new ALLOWED_DISP_RSLT(od, apartment, pkValue);
    }
    /// <summary>
    /// Fresh instance keeping the current DataName; the two references start empty.
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new ALLOWED_DISP_RSLT(DataName);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Атрибут: Идентификатор
    /// </summary>
    public GuidField AllowedDispRsltID { get { return (GuidField)Fields[aAllowedDispRsltID]; } }
    /// <summary>
    /// Атрибут: Дата начала
    /// </summary>
    public DateTimeField DateBegin { get { return (DateTimeField)Fields[aDateBegin]; } }
    /// <summary>
    /// Атрибут: Дата окончания
    /// </summary>
    public DateTimeField DateEnd { get { return (DateTimeField)Fields[aDateEnd]; } }
    /// <summary>
    /// Ссылка на объект: Тип диспансеризации
    /// </summary>
    public V016_DISPT V016Dispt { get { return (V016_DISPT)Fields[pV016Dispt].Value; } set { Fields[pV016Dispt].Value = value; } }
    /// <summary>
    /// Ссылка на объект: Результат диспансеризации
    /// </summary>
    public V017_DISP_RESULT V017DispResult { get { return (V017_DISP_RESULT)Fields[pV017DispResult].Value; } set { Fields[pV017DispResult].Value = value; } }
    #endregion

    #region GetInstance
    /// <summary>
    /// Возвращает новый или загруженный объект: Допустимые результаты диспансеризации для типов диспансеризации
    /// </summary>
    /// <param name="isNew">true - создается новый объект, false - возвращается пустой объект</param>
    public static ALLOWED_DISP_RSLT GetInstance(bool isNew = true, Apartment apartment = null)
    {
      // Null apartment means the global factory; otherwise the object joins the given apartment,
      // which keeps it together with the V016 and V017 objects it refers to.
      if (apartment == null)
        return (ALLOWED_DISP_RSLT)BaseObject.GetInstance(_Entity, isNew);
      else
        return (ALLOWED_DISP_RSLT)apartment.GetInstance(_Entity, isNew);
    }

    /// <summary>
    /// Возвращает объект: Допустимые результаты диспансеризации для типов диспансеризации
    /// </summary>
    /// <param name="primaryKey">Значение первичного ключа</param>
    public static ALLOWED_DISP_RSLT GetInstance(object primaryKey, Apartment apartment = null)
    {
      // Primary-key lookup; no check is made here that DateBegin is not after DateEnd, or that a
      // type and result pair is unique.
      if (apartment == null)
        return (ALLOWED_DISP_RSLT)GetInstance(_Entity, primaryKey);
      else
        return (ALLOWED_DISP_RSLT)apartment.GetInstance(_Entity, primaryKey);
    }
    #endregion

    #region StepIdentifiers

    /// <summary>
    /// Идентификатор шага БЗ для атрибута AllowedDispRsltID
    /// </summary>
    public static readonly StepString siaAllowedDispRsltID = new StepString("AllowedDispRsltID");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута DateBegin
    /// </summary>
    public static readonly StepString siaDateBegin = new StepString("DateBegin");

    /// <summary>
    /// Идентификатор шага БЗ для атрибута DateEnd
    /// </summary>
    public static readonly StepString siaDateEnd = new StepString("DateEnd");

    /// <summary>
    /// Идентификатор шага БЗ для ссылки V016Dispt
    /// </summary>
    public static readonly StepString sipV016Dispt = new StepString("V016Dispt");

    /// <summary>
    /// Идентификатор шага БЗ для ссылки V017DispResult
    /// </summary>
    public static readonly StepString sipV017DispResult = new StepString("V017DispResult");

    #endregion
  }
}
