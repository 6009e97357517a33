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
// Файл создан автоматически: Дата 15.07.2024 8:37:39
// Платформа - 5.1.7319.2703

namespace IXRARIX.Entities
{
	/// <summary>
	/// R006 Классификатор причин исключения из реестра МО
	/// </summary>
	/// 2024-05-31 08:58 модификатор доступа атрибутов
	/// <version>(R24.05.31) 15.07.2024 8:37:39</version>
	[Serializable]
	public class R006_ISKMO:IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// The entity name passed here must stay equal to _Entity, because GetInstance looks
		/// objects up by _Entity and casts the result to this class.
		/// </summary>
		public R006_ISKMO():base("IES.R006_ISKMO")
		{
		}
		
		/// <summary>
		/// Used by KernelGetObject() so that a copy keeps the DataName of the instance that made
		/// it, not the fixed literal.
		/// </summary>
		protected R006_ISKMO(string DataName):base(DataName)
		{}
		
		/// <summary>
		/// Used by the factory override below when an object is built from a description, an
		/// apartment and a primary key value.
		/// </summary>
		protected R006_ISKMO(IObjectDescription od, Apartment apartment, object pkValue) : base(od,apartment,pkValue){}

		/// <summary>
		/// Deserialization constructor. It is needed because the class is marked [Serializable] and
		/// the base takes SerializationInfo; without it, deserializing this type fails.
		/// </summary>
		protected R006_ISKMO(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// Must return this exact type. GetInstance casts the base result to R006_ISKMO and
			// would throw InvalidCastException on any other type.
			return new R006_ISKMO(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			// Carries the current DataName rather than "IES.R006_ISKMO", so an instance created
			// under another name reproduces that name.
			return new R006_ISKMO(DataName);
		}

		/// <summary>
		/// Строковый код из справочника
		/// </summary>
		public StringField Kod
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Kod is a StringField here, while the sibling R0xx classifiers use IntField.
				// Callers must not assume a numeric code. The cast throws if the description maps
				// "Kod" to another field type.
				return (StringField)Fields[aKod];
			}
		}
		public StringField Opis
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (StringField)Fields[aOpis];
			}
		}
		public DateTimeField DATEBEG
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DateTimeField)Fields[aDATEBEG];
			}
		}
		public DateTimeField DATEEND
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (DateTimeField)Fields[aDATEEND];
			}
		}
		/// <summary>
		/// Строковый код из справочника
		/// </summary>
		public const string aKod = "Kod";
		/// <summary>
		/// These names are the keys used in Fields[...]. Renaming one without changing the object
		/// description breaks the matching property at run time.
		/// </summary>
		public const string aOpis = "Opis";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		
		/// <summary>
		/// Строковый код из справочника
		/// </summary>
        public readonly static StepString siaKod =
			new StepString(aKod);
        /// <summary>
        /// StepString wrappers of the same field names, one per constant above, so the two sets
        /// must change together.
        /// </summary>
        public readonly static StepString siaOpis =
			new StepString(aOpis);
        public readonly static StepString siaDATEBEG =
			new StepString(aDATEBEG);
        public readonly static StepString siaDATEEND =
			new StepString(aDATEEND);

		/// <summary>
		/// R006 Классификатор причин исключения из реестра МО
		/// </summary>
		public const string ObjectDescription = "R006 Классификатор причин исключения из реестра МО";

		/// <summary>
		/// Сущность(объект) IES.R006_ISKMO
		/// </summary>
		public const string _Entity = "IES.R006_ISKMO";


		/// <summary>
		/// Получить экземпляр сущности R006_ISKMO по умолчанию с возможностью создания новой сущности
		/// </summary>
		/// <param name="isNew">false: найти в текущем Apartment; 
		/// true: будет создана новая и добавлена в дефолтный apartment</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R006_ISKMO GetInstance (bool isNew=true, Apartment apartment=null)
		{
			// A null apartment falls back to the default apartment through BaseObject. Otherwise
			// the lookup or creation is scoped to the given apartment.
			if(apartment==null)
				return (R006_ISKMO)BaseObject.GetInstance(_Entity, isNew);
			else
				return (R006_ISKMO)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получить экземпляр сущности R006_ISKMO по умолчанию с поиском по первичному ключу
		/// </summary>
		/// <param name="primaryKey">Первичный ключ</param>
		/// <param name="apartment">Текущий Apartment</param>
		/// <returns>Новый/существующий объект</returns>
		public new static R006_ISKMO GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Lookup by primary key. The cast throws if the key resolves to an object of another
			// entity type.
			if(apartment==null)
				return (R006_ISKMO)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (R006_ISKMO)apartment.GetInstance(_Entity, primaryKey);
		}
	}
}
