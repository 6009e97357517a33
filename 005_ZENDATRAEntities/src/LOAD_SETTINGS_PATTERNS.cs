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
	/// Link entity that joins LOAD_SETTINGS to VERIFICATION_PATTERN, so one settings object can use
	/// many patterns and one pattern can serve many settings.
	/// </summary>
	[Serializable()]
	public class LOAD_SETTINGS_PATTERNS : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Загрузка настроек паттернов
		/// </summary>
		new public const string aLoadSettingsPatternsID = "LoadSettingsPatternsID";
		/// <summary>
		/// The reference names must match the child list names on both parents so the framework can
		/// fill those lists.
		/// </summary>
		new public const string pLoadSettings = "LoadSettings";
		new public const string pVerificationPattern = "VerificationPattern";
		new public const string ObjectDescription = "Загрузка настроек паттернов";

		new public const string _Entity = "ZENDATRA.LOAD_SETTINGS_PATTERNS";

		public LOAD_SETTINGS_PATTERNS() : base("ZENDATRA.LOAD_SETTINGS_PATTERNS")
		{}
		protected LOAD_SETTINGS_PATTERNS(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected LOAD_SETTINGS_PATTERNS(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		protected LOAD_SETTINGS_PATTERNS(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			return new LOAD_SETTINGS_PATTERNS(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new LOAD_SETTINGS_PATTERNS(DataName);
		}

		#endregion

		#region Статические свойства классов полей

		new public static readonly StepString
			siaLoadSettingsPatternsID = new StepString("LoadSettingsPatternsID"),
			sipLoadSettings = new StepString("LoadSettings"),
			sipVerificationPattern = new StepString("VerificationPattern");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю LoadSettingsPatternsID (primary key)
		/// </summary>
		public GuidField LoadSettingsPatternsID
		{
			get { return ((GuidField)(Fields[aLoadSettingsPatternsID])); }
		}
		/// <summary>
		/// Доступ к полю LoadSettings
		/// </summary>
		public LOAD_SETTINGS LoadSettings
		{
			// A null reference comes back as null; any other object type makes the cast throw.
			get { return ((LOAD_SETTINGS)(Fields[pLoadSettings].Value)); }
			set { Fields[pLoadSettings].Value = value; }
		}
		/// <summary>
		/// Доступ к полю VerificationPattern
		/// </summary>
		public VERIFICATION_PATTERN VerificationPattern
		{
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
		new public static LOAD_SETTINGS_PATTERNS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Falls back to the shared lookup when no apartment is given.
			if (apartment == null)
			{
				return (LOAD_SETTINGS_PATTERNS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (LOAD_SETTINGS_PATTERNS)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static LOAD_SETTINGS_PATTERNS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (LOAD_SETTINGS_PATTERNS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (LOAD_SETTINGS_PATTERNS)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
