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
	/// Классификатор организаций, представляющих кандидатуру эксперта качества медицинской помощи
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 28.10.2024 13:31:55</version>
	[Serializable]
	public class R009_ORPREX:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must equal _Entity, because GetInstance resolves by _Entity and casts the result to
		/// R009_ORPREX.
		/// </summary>
		public R009_ORPREX():base("IES.R009_ORPREX")
		{
		}
		
		/// <summary>
		/// Keeps the caller's DataName so that KernelGetObject() copies preserve it.
		/// </summary>
		protected R009_ORPREX(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Target of the description-based factory below.
		/// </summary>
		protected R009_ORPREX(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Required for deserialization of this [Serializable] type through the base ISerializable
		/// path.
		/// </summary>
		protected R009_ORPREX(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// The returned type must be R009_ORPREX, or the casts in GetInstance fail.
			return new R009_ORPREX(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Uses the instance DataName, not the fixed entity literal.
			return new R009_ORPREX(DataName);
		}

		/// <summary>
		/// Код организации
		/// </summary>
		public IntField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Kod is an IntField here, unlike the string code in R006_ISKMO. The cast throws
				// if the description declares another type.
				return (IntField)Fields[aKod];
			}
		}
		/// <summary>
		/// Наименование организации, представившей кандидатуру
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
		/// Код организации
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// Наименование организации, представившей кандидатуру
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
		/// Код организации
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
		/// <summary>
		/// Наименование организации, представившей кандидатуру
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
		/// Классификатор организаций, представляющих кандидатуру эксперта качества медицинской помощи
		/// </summary>
		public const string ObjectDescription = "Классификатор организаций, представляющих кандидатуру эксперта качества медицинской помощи";

		/// <summary>
		/// Сущность(объект) IES.R009_ORPREX
		/// </summary>
		public const string _Entity = "IES.R009_ORPREX";


		/// <summary>
		/// Получить экземпляр сущности R009_ORPREX по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R009_ORPREX GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// With a null apartment the default apartment is used. With an apartment, the search
			// or creation stays inside it.
			if(apartment==null)
				return (R009_ORPREX)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R009_ORPREX)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R009_ORPREX по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R009_ORPREX GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Resolves by primary key. A key that belongs to another entity makes the cast throw
			// InvalidCastException.
			if(apartment==null)
				return (R009_ORPREX)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R009_ORPREX)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
