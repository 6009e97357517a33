using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Entities;
using GEst.Expression;
using GEst.Description;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Data object for a file pattern; fields are read by name from Fields, so each constant below
	/// must match the field name in the type description or the casts in the accessors fail.
	/// </summary>
	[Serializable()]
	public class FILE_PATTERN : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Паттерн файлов
		/// </summary>
		new public const string aFilePatternID = "FilePatternID";
		/// <summary>
		/// The attribute constants hide same-named members of the base class through "new"; the
		/// field name strings are the contract with the description.
		/// </summary>
		new public const string aPattern = "Pattern";
		new public const string aXsdSchema = "XsdSchema";
		new public const string aLoadBulkSchema = "LoadBulkSchema";
		new public const string aProcedure = "Procedure";
		new public const string aVersion = "Version";
		new public const string aIsRequired = "IsRequired";
		/// <summary>
		/// Constants with the "p" prefix name reference fields whose Value holds another data
		/// object rather than a scalar.
		/// </summary>
		new public const string pVerificationPattern = "VerificationPattern";
		new public const string ObjectDescription = "Паттерн файлов";

		/// <summary>
		/// Entity name used for registration and lookup; it must equal the string passed to the
		/// default constructor.
		/// </summary>
		new public const string _Entity = "ZENDATRA.FILE_PATTERN";

		public FILE_PATTERN() : base("ZENDATRA.FILE_PATTERN")
		{}
		protected FILE_PATTERN(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		/// <summary>
		/// Used by KernelGetObject to bind an instance to a description, an apartment and a primary
		/// key.
		/// </summary>
		protected FILE_PATTERN(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		/// <summary>
		/// Required for deserialization of a type marked Serializable; without it, a deserialized
		/// instance cannot be rebuilt.
		/// </summary>
		protected FILE_PATTERN(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			// The factory hands back this concrete type, so instances created from the description
			// keep their typed accessors.
			return new FILE_PATTERN(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			// Builds a local object that has only its data name, with no apartment and no key.
			return new FILE_PATTERN(DataName);
		}

		#endregion

		#region Статические свойства классов полей

		/// <summary>
		/// Step strings for building expressions over these fields; each literal must equal the
		/// matching constant above.
		/// </summary>
		new public static readonly StepString
			siaFilePatternID = new StepString("FilePatternID"),
			siaPattern = new StepString("Pattern"),
			siaXsdSchema = new StepString("XsdSchema"),
			siaLoadBulkSchema = new StepString("LoadBulkSchema"),
			siaProcedure = new StepString("Procedure"),
			siaVersion = new StepString("Version"),
			siaIsRequired = new StepString("IsRequired"),
			sipVerificationPattern = new StepString("VerificationPattern");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю FilePatternID (primary key)
		/// </summary>
		public GuidField FilePatternID
		{
			get { return ((GuidField)(Fields[aFilePatternID])); }
		}
		/// <summary>
		/// Доступ к полю Pattern
		/// </summary>
		public StringField Pattern
		{
			get { return ((StringField)(Fields[aPattern])); }
		}
		/// <summary>
		/// Доступ к полю XsdSchema
		/// </summary>
		public StringField XsdSchema
		{
			get { return ((StringField)(Fields[aXsdSchema])); }
		}
		/// <summary>
		/// Доступ к полю LoadBulkSchema
		/// </summary>
		public StringField LoadBulkSchema
		{
			get { return ((StringField)(Fields[aLoadBulkSchema])); }
		}
		/// <summary>
		/// Доступ к полю Procedure
		/// </summary>
		public StringField Procedure
		{
			get { return ((StringField)(Fields[aProcedure])); }
		}
		/// <summary>
		/// Доступ к полю Version
		/// </summary>
		public StringField Version
		{
			get { return ((StringField)(Fields[aVersion])); }
		}
		/// <summary>
		/// Доступ к полю IsRequired
		/// </summary>
		public BoolField IsRequired
		{
			get { return ((BoolField)(Fields[aIsRequired])); }
		}
		/// <summary>
		/// Доступ к полю VerificationPattern
		/// </summary>
		public VERIFICATION_PATTERN VerificationPattern
		{
			// The cast throws if the field holds an object of another type; a null value passes
			// through as null.
			get { return ((VERIFICATION_PATTERN)(Fields[pVerificationPattern].Value)); }
			set { Fields[pVerificationPattern].Value = value; }
		}
		#endregion

		#region GetInstance static methods

		/// <summary>
		/// Получить/создать новый объект коллекции
		/// </summary>
		/// <param name="isnew">True - создать новый объект, false - попытаться найти объект в локальном кэше</param>
		/// <returns>Ссылка на созданный объект данного типа</returns>
		new public static FILE_PATTERN GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the lookup goes through the shared BaseObject.GetInstance instead
			// of a specific apartment.
			if (apartment == null)
			{
				return (FILE_PATTERN)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (FILE_PATTERN)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static FILE_PATTERN GetInstance(object primaryKey, Apartment apartment = null)
		{
			// The primary key is passed on untyped; its type must match the key field, which is a
			// GuidField here.
			if (apartment == null)
			{
				return (FILE_PATTERN)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FILE_PATTERN)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
