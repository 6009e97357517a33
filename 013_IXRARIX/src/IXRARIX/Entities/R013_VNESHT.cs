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
	/// Классификатор главных внештатных специалистов
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 28.10.2024 13:31:55</version>
	[Serializable]
	public class R013_VNESHT:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must equal _Entity, which the static GetInstance methods resolve and cast to
		/// R013_VNESHT.
		/// </summary>
		public R013_VNESHT():base("IES.R013_VNESHT")
		{
		}
		
		/// <summary>
		/// Allows copies to keep their source DataName.
		/// </summary>
		protected R013_VNESHT(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Target of the description-based factory.
		/// </summary>
		protected R013_VNESHT(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Deserialization constructor required by the [Serializable] base.
		/// </summary>
		protected R013_VNESHT(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must return this exact type for the GetInstance casts.
			return new R013_VNESHT(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Uses the current DataName, not the fixed literal.
			return new R013_VNESHT(DataName);
		}

		/// <summary>
		/// Первичный ключ таблицы классификатора R013_VNESHT
		/// </summary>
		public GuidField R013VneshtID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// A Guid primary key. Unlike the sibling classifiers, this class exposes its key
				// as a field, so GetInstance(primaryKey) is expected to take a Guid here.
				return (GuidField)Fields[aR013VneshtID];
			}
		}
		/// <summary>
		/// Код главного внештатного специалиста
		/// </summary>
		public IntField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Kod is a separate IntField, distinct from the Guid key above.
				return (IntField)Fields[aKod];
			}
		}
		/// <summary>
		/// Наименование специальности главного внештатного специалиста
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
		/// Первичный ключ таблицы классификатора R013_VNESHT
		/// </summary>
		public const string aR013VneshtID = "R013VneshtID";
		/// <summary>
		/// Код главного внештатного специалиста
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// Наименование специальности главного внештатного специалиста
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
		/// Первичный ключ таблицы классификатора R013_VNESHT
		/// </summary>
        public readonly static StepString siaR013VneshtID =
			new StepString(aR013VneshtID);
		/// <summary>
		/// Код главного внештатного специалиста
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
		/// <summary>
		/// Наименование специальности главного внештатного специалиста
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
		/// Классификатор главных внештатных специалистов
		/// </summary>
		public const string ObjectDescription = "Классификатор главных внештатных специалистов";

		/// <summary>
		/// Сущность(объект) IES.R013_VNESHT
		/// </summary>
		public const string _Entity = "IES.R013_VNESHT";


		/// <summary>
		/// Получить экземпляр сущности R013_VNESHT по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R013_VNESHT GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment falls back to the default apartment.
			if(apartment==null)
				return (R013_VNESHT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R013_VNESHT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R013_VNESHT по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R013_VNESHT GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Looks up by primary key. A key from another entity makes the cast throw.
			if(apartment==null)
				return (R013_VNESHT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R013_VNESHT)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
