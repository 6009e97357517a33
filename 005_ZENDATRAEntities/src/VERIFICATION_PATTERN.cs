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
	/// Data object for a verification pattern; it is the parent of file patterns and of link rows
	/// to load settings.
	/// </summary>
	[Serializable()]
	public class VERIFICATION_PATTERN : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Паттерн проверки
		/// </summary>
		new public const string aVerificationPatternID = "VerificationPatternID";
		new public const string aNamePattern = "NamePattern";
		new public const string aDescr = "Descr";
		new public const string aVersion = "Version";
		/// <summary>
		/// IgnoreFileCount is stored as a boolean flag; this class does not read it itself.
		/// </summary>
		new public const string aIgnoreFileCount = "IgnoreFileCount";
		new public const string aProcedure = "Procedure";
		/// <summary>
		/// Child list of FILE_PATTERN rows whose VerificationPattern reference points to this
		/// object.
		/// </summary>
		new public const string cFilePatterns = "FilePatterns";
		/// <summary>
		/// The field name keeps the doubled "ss", the same spelling as in LOAD_SETTINGS.
		/// </summary>
		new public const string cLoadSettingsPatternss = "LoadSettingsPatternss";
		new public const string ObjectDescription = "Паттерн проверки";

		new public const string _Entity = "ZENDATRA.VERIFICATION_PATTERN";

		public VERIFICATION_PATTERN() : base("ZENDATRA.VERIFICATION_PATTERN")
		{}
		protected VERIFICATION_PATTERN(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected VERIFICATION_PATTERN(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		protected VERIFICATION_PATTERN(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			return new VERIFICATION_PATTERN(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new VERIFICATION_PATTERN(DataName);
		}

		#endregion

		#region Статические свойства классов полей

		new public static readonly StepString
			siaVerificationPatternID = new StepString("VerificationPatternID"),
			siaNamePattern = new StepString("NamePattern"),
			siaDescr = new StepString("Descr"),
			siaVersion = new StepString("Version"),
			siaIgnoreFileCount = new StepString("IgnoreFileCount"),
			siaProcedure = new StepString("Procedure"),
			sicFilePatterns = new StepString("FilePatterns"),
			sicLoadSettingsPatternss = new StepString("LoadSettingsPatternss");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю VerificationPatternID (primary key)
		/// </summary>
		public GuidField VerificationPatternID
		{
			get { return ((GuidField)(Fields[aVerificationPatternID])); }
		}
		/// <summary>
		/// Доступ к полю NamePattern
		/// </summary>
		public StringField NamePattern
		{
			get { return ((StringField)(Fields[aNamePattern])); }
		}
		/// <summary>
		/// Доступ к полю Descr
		/// </summary>
		public StringField Descr
		{
			get { return ((StringField)(Fields[aDescr])); }
		}
		/// <summary>
		/// Доступ к полю Version
		/// </summary>
		public StringField Version
		{
			get { return ((StringField)(Fields[aVersion])); }
		}
		/// <summary>
		/// Доступ к полю IgnoreFileCount
		/// </summary>
		public BoolField IgnoreFileCount
		{
			get { return ((BoolField)(Fields[aIgnoreFileCount])); }
		}
		/// <summary>
		/// Доступ к полю Procedure
		/// </summary>
		public StringField Procedure
		{
			get { return ((StringField)(Fields[aProcedure])); }
		}
		/// <summary>
		/// Доступ к полю FilePatterns
		/// </summary>
		public ChildList FilePatterns
		{
			// Returns the list field itself, so adding to or removing from it changes this
			// object's children.
			get { return ((ChildList)(Fields[cFilePatterns])); }
		}
		/// <summary>
		/// Доступ к полю LoadSettingsPatternss
		/// </summary>
		public ChildList LoadSettingsPatternss
		{
			get { return ((ChildList)(Fields[cLoadSettingsPatternss])); }
		}
		#endregion

		#region GetInstance static methods

		/// <summary>
		/// Получить/создать новый объект коллекции
		/// </summary>
		/// <param name="isnew">True - создать новый объект, false - попытаться найти объект в локальном кэше</param>
		/// <returns>Ссылка на созданный объект данного типа</returns>
		new public static VERIFICATION_PATTERN GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes the call to the shared BaseObject lookup.
			if (apartment == null)
			{
				return (VERIFICATION_PATTERN)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (VERIFICATION_PATTERN)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static VERIFICATION_PATTERN GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (VERIFICATION_PATTERN)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (VERIFICATION_PATTERN)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
