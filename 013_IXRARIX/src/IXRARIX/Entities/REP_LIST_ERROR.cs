using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;
using GEst.Description;
// Файл создан автоматически: Дата 17.06.2020 17:25:21
// Платформа - 5.1.7319.2412

namespace IXRARIX.Entities
{
	/// <summary>
	/// Ошибки протоколов обработки
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 17.06.2020 17:25:21</version>
	[Serializable]
	public class REP_LIST_ERROR:IESDataObject
	{
		/// <summary>
		/// Must match _Entity. This class does not implement IFederalDictionary, unlike the R0xx
		/// classifiers.
		/// </summary>
		public REP_LIST_ERROR():base("IES.REP_LIST_ERROR")
		{
		}
		
		/// <summary>
		/// Lets KernelGetObject() keep the current DataName.
		/// </summary>
		protected REP_LIST_ERROR(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Used by the description-based factory override.
		/// </summary>
		protected REP_LIST_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Needed for deserialization through the [Serializable] base.
		/// </summary>
		protected REP_LIST_ERROR(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
		
		/// <summary>
		/// Создать объект данного класса на основе описания
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Этаж</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Созданный объект</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Must construct REP_LIST_ERROR so that the casts in GetInstance succeed.
			return new REP_LIST_ERROR(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Preserves DataName instead of the fixed entity name.
			return new REP_LIST_ERROR(DataName);
		}

		/// <summary>
		/// Код ошибки
		/// </summary>
		public IntField OSHIB
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The error code is stored under "OSHIB" here but under "Number" in
				// STOP_LIST_ERROR, so the two lists cannot share field names.
				return (IntField)Fields[aOSHIB];
			}
		}
		/// <summary>
		/// Описание ошибки
		/// </summary>
		public StringField Description
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (StringField)Fields[aDescription];
			}
		}
		/// <summary>
		/// Код ошибки
		/// </summary>
		public const string aOSHIB = "OSHIB";
		/// <summary>
		/// Описание ошибки
		/// </summary>
		public const string aDescription = "Description";
		
		/// <summary>
		/// Код ошибки
		/// </summary>
        public readonly static StepString siaOSHIB =
			new StepString(aOSHIB);
		/// <summary>
		/// Описание ошибки
		/// </summary>
        public readonly static StepString siaDescription =
			new StepString(aDescription);

		/// <summary>
		/// Ошибки протоколов обработки
		/// </summary>
		public const string ObjectDescription = "Ошибки протоколов обработки";

		/// <summary>
		/// Сущность(объект) IES.REP_LIST_ERROR
		/// </summary>
		public const string _Entity = "IES.REP_LIST_ERROR";


		/// <summary>
		/// Получить экземпляр сущности REP_LIST_ERROR по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static REP_LIST_ERROR GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the default apartment. Otherwise the given apartment is used.
			if(apartment==null)
				return (REP_LIST_ERROR)BaseObject.GetInstance(_Entity, isNew);
			else
				return (REP_LIST_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности REP_LIST_ERROR по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static REP_LIST_ERROR GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Lookup by primary key. The cast throws on an object of another entity.
			if(apartment==null)
				return (REP_LIST_ERROR)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (REP_LIST_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
