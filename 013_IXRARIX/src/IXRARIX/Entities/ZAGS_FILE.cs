namespace IXRARIX.Entities
{
  using System;
  using GEst.Common;
  using GEst.Common.Fields;
  using GEst.Common.Collections;
  using GEst.Description;
  using GEst.Expression;
  
  
  /// <summary>
  /// File received from the civil registry. It inherits the common file fields and adds only the
  /// link to its package.
  /// </summary>
  [Serializable()]
  public class ZAGS_FILE : RaldaVia.Entities.FILE
  {
    /// <summary>
    /// Attribute name of the package link. It must match the registered description for this
    /// entity.
    /// </summary>
    public const string pZagsPack = "ZagsPack";
    
    public const string ObjectDescription = "Файл, переданный из ЗАГСа";
    
    public const string _Entity = "IES.ZAGS_FILE";
    
    public static readonly StepString sipZagsPack = new StepString(pZagsPack);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public ZAGS_FILE() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected ZAGS_FILE(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected ZAGS_FILE(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected ZAGS_FILE(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
      // Called by the kernel to create an instance bound to a data context and key.
      return new ZAGS_FILE(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // Passes on DataName so that a subclass keeps its own entity name.
      return new ZAGS_FILE(DataName);
    }
    
    #region Описание полей
    public ZAGS_PACK ZagsPack
    {
      get
      {
        // The cast gives null when the file is not yet attached to a package.
        return ((ZAGS_PACK)(Fields["ZagsPack"].Value));
      }
      set
      {
        Fields["ZagsPack"].Value = value;
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_FILE GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        // Without a context, the default one is used; isNew chooses between creating and getting
        // an instance.
        return ((ZAGS_FILE)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((ZAGS_FILE)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_FILE GetInstance(object primaryKey, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ZAGS_FILE)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((ZAGS_FILE)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
	}
}
