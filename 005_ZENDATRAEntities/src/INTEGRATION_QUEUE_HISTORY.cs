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
	/// Change-history row for an integration queue; it keeps the queue's own fields next to the
	/// change metadata.
	/// </summary>
	[Serializable()]
	public class INTEGRATION_QUEUE_HISTORY : ZENDATRADataObject
	{
		/// <summary>
		/// Имя data-класса для сущности Интеграционная очередь - история изменений
		/// </summary>
		new public const string aHistoryID = "HistoryID";
		/// <summary>
		/// This holds the queue's Guid as a plain value, not a reference, so the row stays readable
		/// once the queue is gone.
		/// </summary>
		new public const string aIntegrationQueueID = "IntegrationQueueID";
		new public const string aInput = "Input";
		new public const string aOutput = "Output";
		new public const string aTimeOut = "TimeOut";
		new public const string aName = "Name";
		new public const string aThreadCount = "ThreadCount";
		/// <summary>
		/// The EntityType, ChangeType and Changeset references point to RaldaVia entities.
		/// </summary>
		new public const string pEntityType = "EntityType";
		new public const string pChangeType = "ChangeType";
		new public const string pChangeset = "Changeset";
		new public const string ObjectDescription = "Интеграционная очередь - история изменений";

		new public const string _Entity = "ZENDATRA.INTEGRATION_QUEUE_HISTORY";

		public INTEGRATION_QUEUE_HISTORY() : base("ZENDATRA.INTEGRATION_QUEUE_HISTORY")
		{}
		protected INTEGRATION_QUEUE_HISTORY(string DataName) : base(DataName)
		{}

		#region Конструкторы со стандартной сигнатурой
		protected INTEGRATION_QUEUE_HISTORY(IObjectDescription od, Apartment apartment,
			object pkValue) :
			base (od, apartment, pkValue)
		{}

		protected INTEGRATION_QUEUE_HISTORY(SerializationInfo info, StreamingContext context) : base (info, context)
		{}
		#endregion

		#region Абстрактные методы, переопределенные из DataObject
		/// <summary>
		/// Отвечает за создание объекта данного класса
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment,
			object pkValue)
		{
			return new INTEGRATION_QUEUE_HISTORY(od, apartment, pkValue);
		}

		/// <summary>
		/// Отвечает за создание объекта данного класса и заполнение его полей
		/// </summary>
		protected override BaseObject KernelGetObject() 
		{
			return new INTEGRATION_QUEUE_HISTORY(DataName);
		}

		#endregion

		#region Статические свойства классов полей

		new public static readonly StepString
			siaHistoryID = new StepString("HistoryID"),
			siaIntegrationQueueID = new StepString("IntegrationQueueID"),
			siaInput = new StepString("Input"),
			siaOutput = new StepString("Output"),
			siaTimeOut = new StepString("TimeOut"),
			siaName = new StepString("Name"),
			siaThreadCount = new StepString("ThreadCount"),
			sipEntityType = new StepString("EntityType"),
			sipChangeType = new StepString("ChangeType"),
			sipChangeset = new StepString("Changeset");

		#endregion

		#region Специальный метод для обращения к значениям полей
		/// <summary>
		/// Доступ к полю HistoryID (primary key)
		/// </summary>
		public IntField HistoryID
		{
			// HistoryID is an IntField, so a primary key passed to GetInstance must be an int, not
			// a Guid.
			get { return ((IntField)(Fields[aHistoryID])); }
		}
		/// <summary>
		/// Доступ к полю IntegrationQueueID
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
		/// Доступ к полю EntityType
		/// </summary>
		public RaldaVia.Entities.ENTITIES EntityType
		{
			// The cast expects a RaldaVia ENTITIES object and throws on any other type.
			get { return ((RaldaVia.Entities.ENTITIES)(Fields[pEntityType].Value)); }
			set { Fields[pEntityType].Value = value; }
		}
		/// <summary>
		/// Доступ к полю ChangeType
		/// </summary>
		public RaldaVia.Entities.ENUMS ChangeType
		{
			// ChangeType refers to a RaldaVia ENUMS row, not to a CLR enum.
			get { return ((RaldaVia.Entities.ENUMS)(Fields[pChangeType].Value)); }
			set { Fields[pChangeType].Value = value; }
		}
		/// <summary>
		/// Доступ к полю Changeset
		/// </summary>
		public RaldaVia.Entities.CHANGESET Changeset
		{
			get { return ((RaldaVia.Entities.CHANGESET)(Fields[pChangeset].Value)); }
			set { Fields[pChangeset].Value = value; }
		}
		#endregion

		#region GetInstance static methods

		/// <summary>
		/// Получить/создать новый объект коллекции
		/// </summary>
		/// <param name="isnew">True - создать новый объект, false - попытаться найти объект в локальном кэше</param>
		/// <returns>Ссылка на созданный объект данного типа</returns>
		new public static INTEGRATION_QUEUE_HISTORY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Falls back to the shared lookup when no apartment is given.
			if (apartment == null)
			{
				return (INTEGRATION_QUEUE_HISTORY)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (INTEGRATION_QUEUE_HISTORY)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Получить объект по значению первичного ключа
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <returns>Ссылка на объект данного типа</returns>
		new public static INTEGRATION_QUEUE_HISTORY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (INTEGRATION_QUEUE_HISTORY)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (INTEGRATION_QUEUE_HISTORY)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion
	}
}
