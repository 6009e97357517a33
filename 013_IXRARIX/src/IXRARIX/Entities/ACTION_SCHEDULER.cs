namespace IXRARIX.Entities
{
  using System;
  using GEst.Common;
  using GEst.Common.Fields;
  using GEst.Common.Collections;
  using GEst.Description;
  using GEst.Expression;
  
  
  /// <summary>
  /// A scheduled loading action built on the common scheduler operation. It describes the script or
  /// file to load and how to read it.
  /// </summary>
  [Serializable()]
  public class ACTION_SCHEDULER : RaldaVia.Entities.SCHEDULER_OPERATION
  {
    /// <summary>
    /// Attribute name starting with an underscore. The property below uses the same name, so both
    /// must change together.
    /// </summary>
    public const string a_File = "_File";
    
    public const string aFilePath = "FilePath";
    
    public const string aScriptName = "ScriptName";
    
    public const string aSqlTableName = "SqlTableName";
    
    public const string aIsDelete = "IsDelete";
    
    public const string aCycle = "Cycle";
    
    public const string aIsBulk = "IsBulk";
    
    public const string chEncoding = "Encoding";
    
    public const string chSortType = "SortType";
    
    public const string ObjectDescription = "Действие по загрузке";
    
    public const string _Entity = "IES.ACTION_SCHEDULER";
    
    public static readonly StepString sia_File = new StepString(a_File);
    
    public static readonly StepString siaFilePath = new StepString(aFilePath);
    
    public static readonly StepString siaScriptName = new StepString(aScriptName);
    
    public static readonly StepString siaSqlTableName = new StepString(aSqlTableName);
    
    public static readonly StepString siaIsDelete = new StepString(aIsDelete);
    
    public static readonly StepString siaCycle = new StepString(aCycle);
    
    public static readonly StepString siaIsBulk = new StepString(aIsBulk);
    
    public static readonly StepString sichEncoding = new StepString(chEncoding);
    
    public static readonly StepString sichSortType = new StepString(chSortType);
    
    /// <summary>
    /// Конструктор
    /// </summary>
    public ACTION_SCHEDULER() : 
        base(_Entity)
    {
    }
    
    /// <summary>
    /// Конструктор создания объекта с парметрами
    /// </summary>
    /// <param name="DataName">Имя сущности</param>
    protected ACTION_SCHEDULER(string DataName) : 
        base(DataName)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="od">Описатель объекта</param>
    /// <param name="apartment">Ссылка на контекст данных</param>
    /// <param name="pkValue">Значение первичного ключа</param>
    protected ACTION_SCHEDULER(IObjectDescription od, Apartment apartment, object pkValue) : 
        base(od, apartment, pkValue)
    {
    }
    
    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="info">Информация</param>
    /// <param name="context">Контекст</param>
    protected ACTION_SCHEDULER(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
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
      return new ACTION_SCHEDULER(od, apartment, pkValue);
    }
    
    /// <summary>
    /// Создать пустой объект для ядра
    /// </summary>
    protected override BaseObject KernelGetObject()
    {
      // Passes on DataName so that a subclass keeps its own entity name.
      return new ACTION_SCHEDULER(DataName);
    }
    
    #region Описание полей
    /// <summary>
    /// Содержимое файла для запуска скрипта (при исполнении команды содержимое пишется в файл с именем ScriptName)
    /// </summary>
    public StringField _File
    {
      get
      {
        // Script contents. According to its summary, they are written to a file named by
        // ScriptName when the command runs.
        return (StringField)Fields["_File"];
      }
    }
    /// <summary>
    /// Путь к скрипту
    /// </summary>
    public StringField FilePath
    {
      get
      {
        return (StringField)Fields["FilePath"];
      }
    }
    /// <summary>
    /// Название файла скрипта
    /// </summary>
    public StringField ScriptName
    {
      get
      {
        return (StringField)Fields["ScriptName"];
      }
    }
    /// <summary>
    /// Таблица SQL
    /// </summary>
    public StringField SqlTableName
    {
      get
      {
        return (StringField)Fields["SqlTableName"];
      }
    }
    /// <summary>
    /// Флаг для удаления файла после выполнения операции
    /// </summary>
    public BoolField IsDelete
    {
      get
      {
        return (BoolField)Fields["IsDelete"];
      }
    }
    /// <summary>
    /// Флаг для цикличного исполнения
    /// </summary>
    public BoolField Cycle
    {
      get
      {
        return (BoolField)Fields["Cycle"];
      }
    }
    /// <summary>
    /// Флаг импорта построчно или целиком файла
    /// </summary>
    public BoolField IsBulk
    {
      get
      {
        // Chooses between importing the file line by line and importing it whole.
        return (BoolField)Fields["IsBulk"];
      }
    }
    /// <summary>
    /// Кодировка
    /// </summary>
    public ChoiceField Encoding
    {
      get
      {
        // Holds one of the _Encoding values.
        return (ChoiceField)Fields["Encoding"];
      }
    }
    /// <summary>
    /// Cортировка списка файлов
    /// </summary>
    public ChoiceField SortType
    {
      get
      {
        // Holds one of the _SortType values. Zero leaves the sort order undefined.
        return (ChoiceField)Fields["SortType"];
      }
    }
    #endregion
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="isNew">создавать ли новый объект</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ACTION_SCHEDULER GetInstance(bool isNew = true, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ACTION_SCHEDULER)(BaseObject.GetInstance(_Entity, isNew)));
      }
      else
      {
        return ((ACTION_SCHEDULER)(apartment.GetInstance(_Entity, isNew)));
      }
    }
    
    /// <summary>
    /// Вернуть справочник
    /// </summary>
    /// <param name="primaryKey">первичный ключ объекта</param>
    /// <param name="apartment">контекст, в котором создается объект</param>
    /// <returns>Справочник</returns>
    public static new ACTION_SCHEDULER GetInstance(object primaryKey, Apartment apartment = null)
    {
      if ((apartment == null))
      {
        return ((ACTION_SCHEDULER)(BaseObject.GetInstance(_Entity, primaryKey)));
      }
      else
      {
        return ((ACTION_SCHEDULER)(apartment.GetInstance(_Entity, primaryKey)));
      }
    }
  
    /// <summary>
    /// Инициализация по умолчанию
    /// </summary>
    protected override void Initialize()
    {
       // The base initialization has to run first so that the inherited defaults are set before
       // this one.
       base.Initialize();
       // New actions default to keeping the file after the operation; deleting it has to be
       // switched on explicitly.
       IsDelete.Value = false;
    }
  	
    /// <summary>
    /// Константы для свойства Encoding
    /// </summary>
    public static class _Encoding
    {
      /// <summary>
      /// The constants are declared out of numeric order. Only the stored numbers matter, so the
      /// order has no effect.
      /// </summary>
      public const int _2 = 2;
      
      public const int _3 = 3;
      
      public const int _4 = 4;
      
      public const int _1 = 1;
      
      public const int _5 = 5;
      
      public const int _6 = 6;
      
      /// <summary>
      /// Zero is one of the defined encoding values.
      /// </summary>
      public const int _0 = 0;
    }
    
    /// <summary>
    /// Константы для свойства SortType
    /// </summary>
    public static class _SortType
    {
      /// <summary>
      /// UNDEFINIED
      /// </summary>
      public const int _0 = 0;
      
      /// <summary>
      /// FILE_MODIFY_ASC
      /// </summary>
      public const int _1 = 1;
      
      /// <summary>
      /// FILE_MODIFY_DESC
      /// </summary>
      public const int _2 = 2;
      
      /// <summary>
      /// FILE_CREATE_ASC
      /// </summary>
      public const int _3 = 3;
      
      /// <summary>
      /// FILE_CREATE_DESC
      /// </summary>
      public const int _4 = 4;
      
      /// <summary>
      /// FILE_NAME
      /// </summary>
      public const int _5 = 5;
    }
	}
}
