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
	/// Ошибки стоп-листов
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 17.06.2020 17:25:21</version>
	[Serializable]
	public class STOP_LIST_ERROR:IESDataObject
	{
		/// <summary>
		/// Must match _Entity. This class, like REP_LIST_ERROR, is not an IFederalDictionary.
		/// </summary>
		public STOP_LIST_ERROR():base("IES.STOP_LIST_ERROR")
		{
		}
		
		/// <summary>
		/// Keeps DataName for copies.
		/// </summary>
		protected STOP_LIST_ERROR(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Target of the description-based factory.
		/// </summary>
		protected STOP_LIST_ERROR(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Deserialization constructor for the [Serializable] base.
		/// </summary>
		protected STOP_LIST_ERROR(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must return STOP_LIST_ERROR for the GetInstance casts.
			return new STOP_LIST_ERROR(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName.
			return new STOP_LIST_ERROR(DataName);
		}

		/// <summary>
		/// Юнион. Код ошибки из S005_ERR при условии REZ_ERR!=1 IntField(2)
		/// </summary>
		public IntField Number
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The code must be described as an IntField, or this cast throws.
				return (IntField)Fields[aNumber];
			}
		}
		/// <summary>
		/// Текстовое описание ошибки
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
		/// Юнион. Код ошибки из S005_ERR при условии REZ_ERR!=1 IntField(2)
		/// </summary>
		public const string aNumber = "Number";
		/// <summary>
		/// Текстовое описание ошибки
		/// </summary>
		public const string aDescription = "Description";
		
		/// <summary>
		/// Юнион. Код ошибки из S005_ERR при условии REZ_ERR!=1 IntField(2)
		/// </summary>
        public readonly static StepString siaNumber =
			new StepString(aNumber);
		/// <summary>
		/// Текстовое описание ошибки
		/// </summary>
        public readonly static StepString siaDescription =
			new StepString(aDescription);

		/// <summary>
		/// Ошибки стоп-листов
		/// </summary>
		public const string ObjectDescription = "Ошибки стоп-листов";

		/// <summary>
		/// Сущность(объект) IES.STOP_LIST_ERROR
		/// </summary>
		public const string _Entity = "IES.STOP_LIST_ERROR";


		/// <summary>
		/// Получить экземпляр сущности STOP_LIST_ERROR по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static STOP_LIST_ERROR GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the default apartment.
			if(apartment==null)
				return (STOP_LIST_ERROR)BaseObject.GetInstance(_Entity, isNew);
			else
				return (STOP_LIST_ERROR)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности STOP_LIST_ERROR по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static STOP_LIST_ERROR GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Resolves by primary key. A key from another entity fails the cast.
			if(apartment==null)
				return (STOP_LIST_ERROR)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (STOP_LIST_ERROR)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
