namespace IXRARIX.Entities
{
  using System;
  using GEst;
  using GEst.Common;
  using GEst.Common.Fields;
  using GEst.Common.Collections;
  using GEst.Description;
  using GEst.Expression;
  
  
  /// <summary>
  /// Package received from the civil registry. It holds its source file and the death records
  /// loaded from it.
  /// </summary>
  [Serializable()]
  public class ZAGS_PACK : IESDataObject
  {
    public const string aZagsPackID = "ZagsPackID";
    
    public const string chStatus = "Status";
    
    public const string lZagsFile = "ZagsFile";
    
    /// <summary>
    /// Name of the child collection. The property below indexes Fields with this constant, not with
    /// a literal.
    /// </summary>
    public const string cZagsDeadInfos = "ZagsDeadInfos";
    
    public const string ObjectDescription = "Пакет данных переданный ЗАГСом";
    
    public const string _Entity = "IES.ZAGS_PACK";
    
    public static readonly StepString siaZagsPackID = new StepString(aZagsPackID);
    
    public static readonly StepString sichStatus = new StepString(chStatus);
    
    public static readonly StepString silZagsFile = new StepString(lZagsFile);
    
    public static readonly StepString sicZagsDeadInfos = new StepString(cZagsDeadInfos);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public ZAGS_PACK() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected ZAGS_PACK(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected ZAGS_PACK(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected ZAGS_PACK(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
        base(info, context)
    {
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
    {
      return new ZAGS_PACK(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      return new ZAGS_PACK(DataName);
    }
    
    #region Описание полей
#region Идентификатор ссылки на объект
    /// <summary>
    ///  Идентификатор ссылки на объект
    /// </summary>
    public GuidField ZagsPackID
    {
      get
      {
        return (GuidField)Fields["ZagsPackID"];
      }
    }
    #endregion
    /// <summary>
    ///  Статус
    /// </summary>
    public ChoiceField Status
    {
      get
      {
        return (ChoiceField)Fields["Status"];
      }
    }
    /// <summary>
    /// Single link to the source file; a package holds at most one file through this field.
    /// </summary>
    public ZAGS_FILE ZagsFile
    {
      get
      {
        return ((ZAGS_FILE)(Fields["ZagsFile"].Value));
      }
      set
      {
        Fields["ZagsFile"].Value = value;
      }
    }
    public ChildList ZagsDeadInfos
    {
      get
      {
        // Child list of death records. Each ZAGS_DEAD_INFO refers back to its package through
        // ZagsPack.
        return (ChildList)Fields[cZagsDeadInfos];
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_PACK GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ZAGS_PACK)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((ZAGS_PACK)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_PACK GetInstance(object primaryKey, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ZAGS_PACK)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((ZAGS_PACK)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
    /// <summary>
    /// Получить список обязательных атрибутов для операции.
    /// </summary>
    public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
    {
        PathsCollection rc = base.GetRequiredAttributes(context);
        // Status is required in every context. ZAGS_DEAD_INFO also requires this field through its
        // link.
        rc.Add(sichStatus);
     
        return rc;
    }
  
  	/// <summary>
    /// Константы для свойства Status
    /// </summary>
    public static class _Status
    {
      /// <summary>
      /// Only two status values are defined for a package, while a death record has three.
      /// </summary>
      public const int _0 = 0;
      
      public const int _1 = 1;
    }
	}
}
