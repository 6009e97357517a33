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
	/// Data object for load settings; it owns a child list of links to verification patterns.
	/// </summary>
	[Serializable()]
	public class LOAD_SETTINGS : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Настройки загрузок
		/// </summary>
		new public const string aLoadSettingsID = "LoadSettingsID";
		new public const string aName = "Name";
		new public const string aCreateData = "CreateData";
		new public const string aIsBulk = "IsBulk";
		new public const string aIsAdditional = "IsAdditional";
		/// <summary>
		/// The doubled "ss" is part of the field name and must stay as written to match the
		/// description.
		/// </summary>
		new public const string cLoadSettingsPatternss = "LoadSettingsPatternss";
		new public const string ObjectDescription = "Настройка загрузки";

		new public const string _Entity = "ZENDATRA.LOAD_SETTINGS";

		public LOAD_SETTINGS() : base("ZENDATRA.LOAD_SETTINGS")
		{}
		protected LOAD_SETTINGS(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected LOAD_SETTINGS(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		protected LOAD_SETTINGS(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			return new LOAD_SETTINGS(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new LOAD_SETTINGS(DataName);
		}

		/// <summary>
		/// CreateData is stamped with local time before base initialization runs, so base logic
		/// already sees a filled date.
		/// </summary>
		protected override void Initialize() {
			// DateTime.Now is local time, not UTC, so values taken on machines in different time
			// zones cannot be compared directly.
			CreateData.Value = DateTime.Now;
			base.Initialize();
		}

		#endregion

		#region Статические свойства классов полей

		new public static readonly StepString
			siaLoadSettingsID = new StepString("LoadSettingsID"),
			siaName = new StepString("Name"),
			siaCreateData = new StepString("CreateData"),
			siaIsBulk = new StepString("IsBulk"),
			siaIsAdditional = new StepString("IsAdditional"),
			sicLoadSettingsPatternss = new StepString("LoadSettingsPatternss");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю LoadSettingsID (primary key)
		/// </summary>
		public GuidField LoadSettingsID
		{
			get { return ((GuidField)(Fields[aLoadSettingsID])); }
		}
		/// <summary>
		/// Доступ к полю Name
		/// </summary>
		public StringField Name
		{
			get { return ((StringField)(Fields[aName])); }
		}
		/// <summary>
		/// Доступ к полю CreateData
		/// </summary>
		public DateTimeField CreateData
		{
			get { return ((DateTimeField)(Fields[aCreateData])); }
		}
		/// <summary>
		/// Доступ к полю IsBulk
		/// </summary>
		public BoolField IsBulk
		{
			get { return ((BoolField)(Fields[aIsBulk])); }
		}
		/// <summary>
		/// Доступ к полю IsAdditional
		/// </summary>
		public BoolField IsAdditional
		{
			get { return ((BoolField)(Fields[aIsAdditional])); }
		}
		/// <summary>
		/// Доступ к полю LoadSettingsPatternss
		/// </summary>
		public ChildList LoadSettingsPatternss
		{
			// ChildList holds the LOAD_SETTINGS_PATTERNS rows that refer back to this object
			// through their LoadSettings field.
			get { return ((ChildList)(Fields[cLoadSettingsPatternss])); }
		}
		#endregion

		#region GetInstance static methods

		/// <summary>
		/// Получить/создать новый объект коллекции
		/// </summary>
		/// <param name="isnew">True - создать новый объект, false - попытаться найти объект в локальном кэше</param>
		/// <returns>Ссылка на созданный объект данного типа</returns>
		new public static LOAD_SETTINGS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment falls back to the shared BaseObject lookup; isNew chooses between
			// creating an object and searching the local cache.
			if (apartment == null)
			{
				return (LOAD_SETTINGS)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (LOAD_SETTINGS)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static LOAD_SETTINGS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (LOAD_SETTINGS)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (LOAD_SETTINGS)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
