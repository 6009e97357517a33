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
	/// Integration queue entity, holding run parameters, a run state and the load settings it uses.
	/// </summary>
	[Serializable()]
	public class INTEGRATION_QUEUE : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Интеграционная очередь
		/// </summary>
		new public const string aIntegrationQueueID = "IntegrationQueueID";
		new public const string aInput = "Input";
		new public const string aOutput = "Output";
		new public const string aTimeOut = "TimeOut";
		new public const string aName = "Name";
		new public const string aThreadCount = "ThreadCount";
		/// <summary>
		/// Constants with the "ch" prefix name a choice field; its allowed values are listed in
		/// _State.
		/// </summary>
		new public const string chState = "State";
		new public const string pLoadSettings = "LoadSettings";
		new public const string ObjectDescription = "Интеграционная очередь";

		new public const string _Entity = "ZENDATRA.INTEGRATION_QUEUE";

		public INTEGRATION_QUEUE() : base("ZENDATRA.INTEGRATION_QUEUE")
		{}
		protected INTEGRATION_QUEUE(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected INTEGRATION_QUEUE(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		protected INTEGRATION_QUEUE(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			return new INTEGRATION_QUEUE(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new INTEGRATION_QUEUE(DataName);
		}

		#endregion

		#region Статические свойства классов полей

		new public static readonly StepString
			siaIntegrationQueueID = new StepString("IntegrationQueueID"),
			siaInput = new StepString("Input"),
			siaOutput = new StepString("Output"),
			siaTimeOut = new StepString("TimeOut"),
			siaName = new StepString("Name"),
			siaThreadCount = new StepString("ThreadCount"),
			sichState = new StepString("State"),
			sipLoadSettings = new StepString("LoadSettings");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю IntegrationQueueID (primary key)
		/// </summary>
		public GuidField IntegrationQueueID
		{
			get { return ((GuidField)(Fields[aIntegrationQueueID])); }
		}
		/// <summary>
		/// Доступ к полю Input
		/// </summary>
		public StringField Input
		{
			get { return ((StringField)(Fields[aInput])); }
		}
		/// <summary>
		/// Доступ к полю Output
		/// </summary>
		public StringField Output
		{
			get { return ((StringField)(Fields[aOutput])); }
		}
		/// <summary>
		/// Доступ к полю TimeOut
		/// </summary>
		public IntField TimeOut
		{
			get { return ((IntField)(Fields[aTimeOut])); }
		}
		/// <summary>
		/// Доступ к полю Name
		/// </summary>
		public StringField Name
		{
			get { return ((StringField)(Fields[aName])); }
		}
		/// <summary>
		/// Доступ к полю ThreadCount
		/// </summary>
		public IntField ThreadCount
		{
			get { return ((IntField)(Fields[aThreadCount])); }
		}
		/// <summary>
		/// Доступ к полю State
		/// </summary>
		public ChoiceField State
		{
			// The stored value is an int taken from _State.
			get { return ((ChoiceField)(Fields[chState])); }
		}

		/// <summary>
		/// Доступ к значениям перечисления State
		/// </summary>
		new public static class _State
		{
			/// <summary>
			/// Остановлена
			/// </summary>
			public const int _0 = 0;
			/// <summary>
			/// Запущена
			/// </summary>
			public const int _1 = 1;
		}
		/// <summary>
		/// Доступ к полю LoadSettings
		/// </summary>
		public LOAD_SETTINGS LoadSettings
		{
			// The load settings this queue runs with; null when the queue has none.
			get { return ((LOAD_SETTINGS)(Fields[pLoadSettings].Value)); }
			set { Fields[pLoadSettings].Value = value; }
		}
		#endregion

		#region GetInstance static methods

		/// <summary>
		/// Получить/создать новый объект коллекции
		/// </summary>
		/// <param name="isnew">True - создать новый объект, false - попытаться найти объект в локальном кэше</param>
		/// <returns>Ссылка на созданный объект данного типа</returns>
		new public static INTEGRATION_QUEUE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes the call to the shared BaseObject lookup.
			if (apartment == null)
			{
				return (INTEGRATION_QUEUE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (INTEGRATION_QUEUE)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static INTEGRATION_QUEUE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (INTEGRATION_QUEUE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (INTEGRATION_QUEUE)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
