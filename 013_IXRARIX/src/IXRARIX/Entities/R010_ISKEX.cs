using System;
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

// Файл создан автоматически: Дата 28.10.2024 13:31:55
// Платформа - 5.1.7319.2412

namespace IXRARIX.Entities
{
	/// <summary>
	/// Классификатор причин исключения эксперта качества медицинской помощи из территориального реестра
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 28.10.2024 13:31:55</version>
	[Serializable]
	public class R010_ISKEX:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must match _Entity, because the static GetInstance methods depend on that name and cast
		/// to R010_ISKEX.
		/// </summary>
		public R010_ISKEX():base("IES.R010_ISKEX")
		{
		}
		
		/// <summary>
		/// Lets KernelGetObject() reproduce an instance under its current DataName.
		/// </summary>
		protected R010_ISKEX(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Called by the description-based KernelGetObject override.
		/// </summary>
		protected R010_ISKEX(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Needed because the class is [Serializable] and the base restores state from
		/// SerializationInfo.
		/// </summary>
		protected R010_ISKEX(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must construct R010_ISKEX itself, since callers cast the base result to this class.
			return new R010_ISKEX(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Preserves DataName instead of hard-coding "IES.R010_ISKEX".
			return new R010_ISKEX(DataName);
		}

		/// <summary>
		/// Код причины исключения
		/// </summary>
		public IntField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The field name constant must match the object description, and the field must be
				// an IntField, or this cast throws.
				return (IntField)Fields[aKod];
			}
		}
		/// <summary>
		/// Наименование причины исключения
		/// </summary>
		public StringField Opis
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (StringField)Fields[aOpis];
			}
		}
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
		public DateTimeField DATEBEG
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DateTimeField)Fields[aDATEBEG];
			}
		}
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
		public DateTimeField DATEEND
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DateTimeField)Fields[aDATEEND];
			}
		}
		/// <summary>
		/// Код причины исключения
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// Наименование причины исключения
		/// </summary>
		public const string aOpis = "Opis";
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
		public const string aDATEBEG = "DATEBEG";
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
		public const string aDATEEND = "DATEEND";
		
		/// <summary>
		/// Код причины исключения
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
		/// <summary>
		/// Наименование причины исключения
		/// </summary>
        public readonly static StepString siaOpis =
			new StepString(aOpis);
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
        public readonly static StepString siaDATEBEG =
			new StepString(aDATEBEG);
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
        public readonly static StepString siaDATEEND =
			new StepString(aDATEEND);

		/// <summary>
		/// Классификатор причин исключения эксперта качества медицинской помощи из территориального реестра
		/// </summary>
		public const string ObjectDescription = "Классификатор причин исключения эксперта качества медицинской помощи из территориального реестра";

		/// <summary>
		/// Сущность(объект) IES.R010_ISKEX
		/// </summary>
		public const string _Entity = "IES.R010_ISKEX";


		/// <summary>
		/// Получить экземпляр сущности R010_ISKEX по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R010_ISKEX GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment means the default apartment. A given apartment scopes the lookup or
			// creation.
			if(apartment==null)
				return (R010_ISKEX)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R010_ISKEX)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R010_ISKEX по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R010_ISKEX GetInstance(object primaryKey, Apartment apartment=null)
		{
			// A primary key lookup. The cast fails if the key maps to another entity.
			if(apartment==null)
				return (R010_ISKEX)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R010_ISKEX)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
