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
  /// Death record received from the civil registry. Fields are looked up by name, so the strings
  /// must match the registered entity description.
  /// </summary>
  [Serializable()]
  public class ZAGS_DEAD_INFO : IESDataObject
  {
    public const string aZagsDeadInfoID = "ZagsDeadInfoID";
    
    public const string aFAM = "FAM";
    
    public const string aIM = "IM";
    
    public const string aOTCH = "OTCH";
    
    public const string aDR = "DR";
    
    public const string aDateDeath = "DateDeath";
    
    public const string aDOCSER = "DOCSER";
    
    public const string aDOCNUM = "DOCNUM";
    
    public const string aDOCDATE = "DOCDATE";
    
    /// <summary>
    /// Choice field. Its allowed values are the constants in _Status below.
    /// </summary>
    public const string chStatus = "Status";
    
    public const string pF011DocumentType = "F011DocumentType";
    
    /// <summary>
    /// Link to the civil-registry package the record was loaded from; its status is required
    /// through the path below.
    /// </summary>
    public const string pZagsPack = "ZagsPack";
    
    public const string pV005Sex = "V005Sex";
    
    public const string pInsured = "Insured";
    
    public const string ObjectDescription = "Информация о умершем на территории";
    
    public const string _Entity = "IES.ZAGS_DEAD_INFO";
    
    public static readonly StepString siaZagsDeadInfoID = new StepString(aZagsDeadInfoID);
    
    public static readonly StepString siaFAM = new StepString(aFAM);
    
    public static readonly StepString siaIM = new StepString(aIM);
    
    public static readonly StepString siaOTCH = new StepString(aOTCH);
    
    public static readonly StepString siaDR = new StepString(aDR);
    
    public static readonly StepString siaDateDeath = new StepString(aDateDeath);
    
    public static readonly StepString siaDOCSER = new StepString(aDOCSER);
    
    public static readonly StepString siaDOCNUM = new StepString(aDOCNUM);
    
    public static readonly StepString siaDOCDATE = new StepString(aDOCDATE);
    
    public static readonly StepString sichStatus = new StepString(chStatus);
    
    public static readonly StepString sipF011DocumentType = new StepString(pF011DocumentType);
    
    public static readonly StepString sipZagsPack = new StepString(pZagsPack);
    
    public static readonly StepString sipV005Sex = new StepString(pV005Sex);
    
    public static readonly StepString sipInsured = new StepString(pInsured);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public ZAGS_DEAD_INFO() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected ZAGS_DEAD_INFO(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected ZAGS_DEAD_INFO(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected ZAGS_DEAD_INFO(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
      return new ZAGS_DEAD_INFO(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // Passes on DataName so that a subclass keeps its own entity name.
      return new ZAGS_DEAD_INFO(DataName);
    }
    
    #region Описание полей
#region Короткий идентификатор пациента зарегистрированного в ЗАГСе
    /// <summary>
    ///  Короткий идентификатор пациента зарегистрированного в ЗАГСе
    /// </summary>
    public GuidField ZagsDeadInfoID
    {
      get
      {
        return (GuidField)Fields["ZagsDeadInfoID"];
      }
    }
    #endregion
    /// <summary>
    ///  Фамилия
    /// </summary>
    public StringField FAM
    {
      get
      {
        return (StringField)Fields["FAM"];
      }
    }
    /// <summary>
    ///  Имя
    /// </summary>
    public StringField IM
    {
      get
      {
        return (StringField)Fields["IM"];
      }
    }
    /// <summary>
    ///  Отчество
    /// </summary>
    public StringField OTCH
    {
      get
      {
        return (StringField)Fields["OTCH"];
      }
    }
    /// <summary>
    ///  Дата рождения
    /// </summary>
    public DateTimeField DR
    {
      get
      {
        return (DateTimeField)Fields["DR"];
      }
    }
    /// <summary>
    ///  Дата смерти
    /// </summary>
    public DateTimeField DateDeath
    {
      get
      {
        return (DateTimeField)Fields["DateDeath"];
      }
    }
    public StringField DOCSER
    {
      get
      {
        return (StringField)Fields["DOCSER"];
      }
    }
    public StringField DOCNUM
    {
      get
      {
        return (StringField)Fields["DOCNUM"];
      }
    }
    public DateTimeField DOCDATE
    {
      get
      {
        return (DateTimeField)Fields["DOCDATE"];
      }
    }
    /// <summary>
    /// Свойство для определения успешного перекрытия с регистром застрахованных.
    /// </summary>
    public ChoiceField Status
    {
      // Holds one of the _Status values, which mark the outcome of matching against the insured
      // register.
      get
      {
        return (ChoiceField)Fields["Status"];
      }
    }
    /// <summary>
    ///  Ссылка на объект справочника F011_DOCUMENT_TYPE
    /// </summary>
    public F011_DOCUMENT_TYPE F011DocumentType
    {
      get
      {
        return ((F011_DOCUMENT_TYPE)(Fields["F011DocumentType"].Value));
      }
      set
      {
        Fields["F011DocumentType"].Value = value;
      }
    }
    public ZAGS_PACK ZagsPack
    {
      get
      {
        return ((ZAGS_PACK)(Fields["ZagsPack"].Value));
      }
      set
      {
        Fields["ZagsPack"].Value = value;
      }
    }
    /// <summary>
    ///  Ссылка на объект справочника V005_SEX
    /// </summary>
    public V005_SEX V005Sex
    {
      get
      {
        return ((V005_SEX)(Fields["V005Sex"].Value));
      }
      set
      {
        Fields["V005Sex"].Value = value;
      }
    }
    /// <summary>
    ///  Ссылка на объект застрахованного лица
    /// </summary>
    public INSURED Insured
    {
      get
      {
        // Link to the matched insured person; null when no match has been set.
        return ((INSURED)(Fields["Insured"].Value));
      }
      set
      {
        Fields["Insured"].Value = value;
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_DEAD_INFO GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ZAGS_DEAD_INFO)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((ZAGS_DEAD_INFO)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ZAGS_DEAD_INFO GetInstance(object primaryKey, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ZAGS_DEAD_INFO)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((ZAGS_DEAD_INFO)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
    /// <summary>
    /// Получить список обязательных атрибутов для операции.
    /// </summary>
    public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
    {
        // Unlike PFR_PACK, these additions do not depend on the context type; they apply to every
        // operation.
        PathsCollection rc = base.GetRequiredAttributes(context);
        // The record's own status must always be filled.
        rc.Add(sichStatus);
        // The package status is required as well, through the ZagsPack link, so the record cannot
        // pass validation while its package has no status.
        rc.Add(new Path(sipZagsPack, ZAGS_PACK.sichStatus));
     
        return rc;
    }
  
  	/// <summary>
    /// Константы для свойства Status
    /// </summary>
    public static class _Status
    {
      /// <summary>
      /// Numeric values stored in the Status choice field. Only the numbers are defined here.
      /// </summary>
      public const int _0 = 0;
      
      public const int _1 = 1;
      
      public const int _2 = 2;
    }
	}
}
