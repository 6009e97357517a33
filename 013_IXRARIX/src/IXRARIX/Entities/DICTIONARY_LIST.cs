using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Список справочников  
	/// </summary>
	[Serializable]
	public class DICTIONARY_LIST : IESDataObject
	{

		// Свойства скомпилированного объекта DICTIONARY_LIST из словаря
		public const string aDictionaryListID = "DictionaryListID";
		public static readonly StepString siaDictionaryListID = new StepString(aDictionaryListID);
		public const string aCode = "Code";
		public static readonly StepString siaCode = new StepString(aCode);
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		public const string aVersion = "Version";
		public static readonly StepString siaVersion = new StepString(aVersion);
		public const string aEditDate = "EditDate";
		public static readonly StepString siaEditDate = new StepString(aEditDate);
		/// <summary>
		/// DictionaryType and Entities are references set by assignment. Nothing here checks that
		/// they are not null.
		/// </summary>
		public const string pDictionaryType = "DictionaryType";
		public static readonly StepString sipDictionaryType = new StepString(pDictionaryType);
		public const string pEntities = "Entities";
		public static readonly StepString sipEntities = new StepString(pEntities);
		/// <summary>
		/// This child list holds DICTIONARY_LIST_ROLES records, each of which points back through
		/// its DictionaryList reference.
		/// </summary>
		public const string cDictionaryListRoless = "DictionaryListRoless";
		public static readonly StepString sicDictionaryListRoless = new StepString(cDictionaryListRoless);
		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Список справочников";
		public const string _Entity = "IXRARIX.DICTIONARY_LIST";

		#region Конструкторы

		public DICTIONARY_LIST() : base("IXRARIX.DICTIONARY_LIST")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected DICTIONARY_LIST(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected DICTIONARY_LIST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected DICTIONARY_LIST(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		#endregion

		#region Базовые фабрики

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new DICTIONARY_LIST(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new DICTIONARY_LIST(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		public GuidField DictionaryListID
		{
			get
			{
				return (GuidField)Fields[DICTIONARY_LIST.aDictionaryListID];
			}
		}
		public StringField Code
		{
			get
			{
				return (StringField)Fields[DICTIONARY_LIST.aCode];
			}
		}
		public StringField Name
		{
			get
			{
				return (StringField)Fields[DICTIONARY_LIST.aName];
			}
		}
		public StringField Version
		{
			get
			{
				return (StringField)Fields[DICTIONARY_LIST.aVersion];
			}
		}
		/// <summary>
		/// Дата последнего изменения
		/// </summary>
		public DateTimeField EditDate
		{
			// EditDate is stored as given and is never updated automatically when the record
			// changes.
			get
			{
				return (DateTimeField)Fields[DICTIONARY_LIST.aEditDate];
			}
		}
		/// <summary>
		/// Тип справочника
		/// </summary>
		public DICTIONARY_TYPE DictionaryType
		{
			get
			{
				return (DICTIONARY_TYPE)Fields[DICTIONARY_LIST.pDictionaryType].Value;
			}
			set
			{
				Fields[DICTIONARY_LIST.pDictionaryType].Value = value;
			}
		}
		/// <summary>
		/// Сущность
		/// </summary>
		public RaldaVia.Entities.ENTITIES Entities
		{
			get
			{
				// The cast fails if the field holds something other than a RaldaVia.Entities.ENTITIES
				// object.
				return (RaldaVia.Entities.ENTITIES)Fields[DICTIONARY_LIST.pEntities].Value;
			}
			set
			{
				Fields[DICTIONARY_LIST.pEntities].Value = value;
			}
		}
		public ChildList DictionaryListRoless
		{
			get
			{
				return (ChildList)Fields[DICTIONARY_LIST.cDictionaryListRoless];
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static DICTIONARY_LIST GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            // Without an apartment the global registry is used. With one, lookups
                            // stay inside that apartment.
                            return (DICTIONARY_LIST)GEst.Common.BaseObject.GetInstance(DICTIONARY_LIST._Entity, isNew);
                        }
                        else return (DICTIONARY_LIST)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static DICTIONARY_LIST GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (DICTIONARY_LIST)GEst.Common.BaseObject.GetInstance(DICTIONARY_LIST._Entity, primaryKey);
            }
            else return (DICTIONARY_LIST)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
