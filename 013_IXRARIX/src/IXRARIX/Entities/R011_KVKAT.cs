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
	/// Классификатор квалификационных категорий
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 28.10.2024 13:31:55</version>
	[Serializable]
	public class R011_KVKAT:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// Must stay equal to _Entity, which GetInstance uses before casting to R011_KVKAT.
		/// </summary>
		public R011_KVKAT():base("IES.R011_KVKAT")
		{
		}
		
		/// <summary>
		/// Used so that copies keep the DataName of their source.
		/// </summary>
		protected R011_KVKAT(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Target of the description-based factory override.
		/// </summary>
		protected R011_KVKAT(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Deserialization constructor for the [Serializable] base contract. Removing it breaks
		/// deserialization of this type.
		/// </summary>
		protected R011_KVKAT(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must return R011_KVKAT, because GetInstance casts to it.
			return new R011_KVKAT(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName rather than the fixed entity literal.
			return new R011_KVKAT(DataName);
		}

		/// <summary>
		/// Код квалификационной категории
		/// </summary>
		public IntField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Relies on the "Kod" field being described as IntField. Any other type makes this
				// cast throw.
				return (IntField)Fields[aKod];
			}
		}
		/// <summary>
		/// Наименование квалификационной категории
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
		/// Код квалификационной категории
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// Наименование квалификационной категории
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
		/// Код квалификационной категории
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
		/// <summary>
		/// Наименование квалификационной категории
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
		/// Классификатор квалификационных категорий
		/// </summary>
		public const string ObjectDescription = "Классификатор квалификационных категорий";

		/// <summary>
		/// Сущность(объект) IES.R011_KVKAT
		/// </summary>
		public const string _Entity = "IES.R011_KVKAT";


		/// <summary>
		/// Получить экземпляр сущности R011_KVKAT по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R011_KVKAT GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment routes to the default apartment through BaseObject.
			if(apartment==null)
				return (R011_KVKAT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R011_KVKAT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R011_KVKAT по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R011_KVKAT GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Lookup by primary key inside the chosen apartment. A wrong entity type causes an
			// InvalidCastException.
			if(apartment==null)
				return (R011_KVKAT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R011_KVKAT)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
