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
	/// Классификатор учёных степеней
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 28.10.2024 13:31:55</version>
	[Serializable]
	public class R012_UCHST:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must match _Entity, or GetInstance would resolve a different entity than this class.
		/// </summary>
		public R012_UCHST():base("IES.R012_UCHST")
		{
		}
		
		/// <summary>
		/// Keeps the caller's DataName for KernelGetObject() copies.
		/// </summary>
		protected R012_UCHST(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Used by the description-based factory override.
		/// </summary>
		protected R012_UCHST(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Required for deserialization through the [Serializable] base.
		/// </summary>
		protected R012_UCHST(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must build R012_UCHST itself, because the GetInstance casts rely on it.
			return new R012_UCHST(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Preserves DataName across the parameterless factory.
			return new R012_UCHST(DataName);
		}

		/// <summary>
		/// Код ученой степени
		/// </summary>
		public IntField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (IntField)Fields[aKod];
			}
		}
		/// <summary>
		/// Наименование ученой степени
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
		public DateTimeField DATEBEGIN
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The start date field here is named "DATEBEGIN", not "DATEBEG" as in the sibling
				// classifiers. Code written against those classes cannot reuse that name here.
				return (DateTimeField)Fields[aDATEBEGIN];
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
		/// Код ученой степени
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// Наименование ученой степени
		/// </summary>
		public const string aOpis = "Opis";
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
		public const string aDATEBEGIN = "DATEBEGIN";
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
		public const string aDATEEND = "DATEEND";
		
		/// <summary>
		/// Код ученой степени
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
		/// <summary>
		/// Наименование ученой степени
		/// </summary>
        public readonly static StepString siaOpis =
			new StepString(aOpis);
		/// <summary>
		/// Дата начала действия записи
		/// </summary>
        public readonly static StepString siaDATEBEGIN =
			new StepString(aDATEBEGIN);
		/// <summary>
		/// Дата окончания действия записи
		/// </summary>
        public readonly static StepString siaDATEEND =
			new StepString(aDATEEND);

		/// <summary>
		/// Классификатор учёных степеней
		/// </summary>
		public const string ObjectDescription = "Классификатор учёных степеней";

		/// <summary>
		/// Сущность(объект) IES.R012_UCHST
		/// </summary>
		public const string _Entity = "IES.R012_UCHST";


		/// <summary>
		/// Получить экземпляр сущности R012_UCHST по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R012_UCHST GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment uses the default apartment. Otherwise the given apartment is used.
			if(apartment==null)
				return (R012_UCHST)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R012_UCHST)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R012_UCHST по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R012_UCHST GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Resolves by primary key. The cast throws for an object of another entity.
			if(apartment==null)
				return (R012_UCHST)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R012_UCHST)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
