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
	/// Роли справочников
	/// </summary>
	[Serializable]
	public class DICTIONARY_LIST_ROLES : IESDataObject
	{

		// Свойства скомпилированного объекта DICTIONARY_LIST_ROLES из словаря
		public const string aDictionaryListRolesID = "DictionaryListRolesID";
		public static readonly StepString siaDictionaryListRolesID = new StepString(aDictionaryListRolesID);
		/// <summary>
		/// Each record links one directory to one role, and nothing here prevents the same pair
		/// from appearing twice.
		/// </summary>
		public const string pDictionaryList = "DictionaryList";
		public static readonly StepString sipDictionaryList = new StepString(pDictionaryList);
		public const string pRoles = "Roles";
		public static readonly StepString sipRoles = new StepString(pRoles);
		// Объект компайлера, используемый для регистрации типа объектов в системе
		public const string ObjectDescription = "Роли справочников";
		public const string _Entity = "IXRARIX.DICTIONARY_LIST_ROLES";

		#region Конструкторы

		public DICTIONARY_LIST_ROLES() : base("IXRARIX.DICTIONARY_LIST_ROLES")
		{
		}
		/// <summary>
		/// Инициализировать тип объекта по его ClassName
		/// </summary>
		/// <param name="DataName"></param>
		protected DICTIONARY_LIST_ROLES(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Воссоздать из описания объекта по первичному ключу
		/// </summary>
		/// <param name="od"></param>
		/// <param name="apartment"></param>
		/// <param name="pkValue"></param>
		protected DICTIONARY_LIST_ROLES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{	
		}

		#region Сериализация
		/// <summary>
		/// Инициализировать объект из сериализованного представления
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected DICTIONARY_LIST_ROLES(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new DICTIONARY_LIST_ROLES(od, apartment, pkValue);
		}

		/// <summary>
		/// Создать объект по описанию
		/// </summary>
		/// <param name="od"></param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			return new DICTIONARY_LIST_ROLES(DataName);
		}


		#endregion
		#endregion

		#region Свойства
		public GuidField DictionaryListRolesID
		{
			get
			{
				return (GuidField)Fields[DICTIONARY_LIST_ROLES.aDictionaryListRolesID];
			}
		}
		public DICTIONARY_LIST DictionaryList
		{
			get
			{
				return (DICTIONARY_LIST)Fields[DICTIONARY_LIST_ROLES.pDictionaryList].Value;
			}
			set
			{
				Fields[DICTIONARY_LIST_ROLES.pDictionaryList].Value = value;
			}
		}
		/// <summary>
		/// Both ends are plain references with no validation, so either one may be left null.
		/// </summary>
		public RaldaVia.Entities.ROLES Roles
		{
			get
			{
				return (RaldaVia.Entities.ROLES)Fields[DICTIONARY_LIST_ROLES.pRoles].Value;
			}
			set
			{
				Fields[DICTIONARY_LIST_ROLES.pRoles].Value = value;
			}
		}
		#endregion

		#region Отсальное
		/// <summary>
		/// Получить экземпляр объекта компилятора
		/// </summary>
		/// <returns></returns>
		public static DICTIONARY_LIST_ROLES GetInstance(bool isNew = true, Apartment apartment = null)
                {
                        if (apartment is null)
                        {
                            // This record is created through the registry by its _Entity name
                            // rather than with new, so that registration stays consistent.
                            return (DICTIONARY_LIST_ROLES)GEst.Common.BaseObject.GetInstance(DICTIONARY_LIST_ROLES._Entity, isNew);
                        }
                        else return (DICTIONARY_LIST_ROLES)apartment.GetInstance(_Entity, isNew);
                }
        /// <summary>
        /// Получить экземпляр объекта компилятора
        /// </summary>
        /// <returns></returns>
        public static DICTIONARY_LIST_ROLES GetInstance(object primaryKey, Apartment apartment = null)
        {
            if (apartment is null)
            {
                return (DICTIONARY_LIST_ROLES)GEst.Common.BaseObject.GetInstance(DICTIONARY_LIST_ROLES._Entity, primaryKey);
            }
            else return (DICTIONARY_LIST_ROLES)apartment.GetInstance(_Entity, primaryKey);
        }
        #endregion
    }
}
