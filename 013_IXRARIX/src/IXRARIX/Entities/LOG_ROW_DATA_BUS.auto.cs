using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using GEst.Common;
using GEst.Description;
using GEst.Expression;

using RaldaVia.Common;  
using RaldaVia.Entities;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Запись лога очереди сообщений
	/// </summary>

	[Serializable()]
	public class LOG_ROW_DATA_BUS : Entities.LOG_ROW
	{
		/// <summary>
		/// These names are the keys into Fields and the query step names. They must match the field
		/// names in the entity description exactly.
		/// </summary>
		public const string aRoutingKey = "RoutingKey";
		public const string aPacketObjectType = "PacketObjectType";
		public const string aProcessName = "ProcessName";
		public const string aQueueName = "QueueName";
		public const string aIsRPC = "IsRPC";
		public const string aParameter = "Parameter";
		public const string chPacketType = "PacketType";

		public const string ObjectDescription = "Запись лога очереди сообщений";
		/// <summary>
		/// Full entity name passed to the base constructor and to every GetInstance call. Changing
		/// it breaks lookup of the description and factory.
		/// </summary>
		public const string _Entity = "IXRARIX.LOG_ROW_DATA_BUS";


		#region Конструкторы
		public LOG_ROW_DATA_BUS() : base(_Entity)
		{
		}

		protected LOG_ROW_DATA_BUS(string DataName) : base(DataName)
		{
		}

		protected LOG_ROW_DATA_BUS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{

		}

		#region IObjectImplementation
		/// <summary>
		/// The runtime calls this constructor when deserializing a [Serializable] object. Removing
		/// it makes deserialization fail.
		/// </summary>
		protected LOG_ROW_DATA_BUS(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		#endregion IObjectImplementation
		#endregion Конструкторы
		
		#region Методы
		/// <summary>
		/// The base class builds new instances through this factory, so it must return this class
		/// and not LOG_ROW; otherwise loaded rows would lose the typed properties below.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new LOG_ROW_DATA_BUS(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// Passes the current DataName rather than _Entity, so a copy made from a subclass or a
			// renamed instance keeps the same data name.
			return new LOG_ROW_DATA_BUS(DataName);
		}
		#endregion Методы

		#region Свойства
		/// <summary>
		/// Each property casts the stored field to a fixed kind. If the description declares a
		/// different field type under the same name, the cast throws InvalidCastException on
		/// access.
		/// </summary>
		public GEst.Common.Fields.StringField RoutingKey { get { return (GEst.Common.Fields.StringField)Fields[aRoutingKey]; } }
		public GEst.Common.Fields.StringField PacketObjectType { get { return (GEst.Common.Fields.StringField)Fields[aPacketObjectType]; } }
		public GEst.Common.Fields.StringField ProcessName { get { return (GEst.Common.Fields.StringField)Fields[aProcessName]; } }
		public GEst.Common.Fields.StringField QueueName { get { return (GEst.Common.Fields.StringField)Fields[aQueueName]; } }
		public GEst.Common.Fields.BoolField IsRPC { get { return (GEst.Common.Fields.BoolField)Fields[aIsRPC]; } }
		public GEst.Common.Fields.StringField Parameter { get { return (GEst.Common.Fields.StringField)Fields[aParameter]; } }
		public GEst.Common.Fields.ChoiceField PacketType { get { return (GEst.Common.Fields.ChoiceField)Fields[chPacketType]; } }

		#endregion Свойства

		#region Статические методы




		/// <summary>
		/// Получение экземпляра объекта Queue-запись лога очереди сообщений
		/// </summary>
		/// <param name="isNew">Если true - создаётся новый экземпляр объекта, иначе - загружается из БД по указанному первичному ключу</param>
		/// <param name="apartment">Объект, к которому данный объект привязан (если задан, то объект берётся уже со всеми связями с другими объектами).</param>
		/// <returns>Объект запрошенного типа</returns>
		public static LOG_ROW_DATA_BUS GetInstance(bool isNew = true, GEst.Common.Apartment apartment = null)
		{
			// With no apartment the object comes from the global factory. With one it is created
			// inside that apartment, so its links to the apartment's other objects are kept.
			if (apartment == null)
				return (LOG_ROW_DATA_BUS)GEst.Common.BaseObject.GetInstance(_Entity, isNew);
			else
				return (LOG_ROW_DATA_BUS)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Получение экземпляра объекта Queue-запись лога очереди сообщений
		/// </summary>
		/// <param name="primaryKey">Первичный ключ объекта. Этот ключ будет назначен новому экземпляру.</param>
		/// <param name="apartment">Объект, к которому данный объект привязан (если задан, то объект берётся уже со всеми связями с другими объектами).</param>
		/// <returns></returns>
		public static LOG_ROW_DATA_BUS GetInstance(object primaryKey, GEst.Common.Apartment apartment = null)
		{
			// Same branching as above, but the object is fetched or keyed by primaryKey instead of
			// being created new or loaded by flag.
			if (apartment == null)
				return (LOG_ROW_DATA_BUS)GEst.Common.BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (LOG_ROW_DATA_BUS)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion Статические методы

		#region Запросы к таблице сущностей

		#region StepString Endpoint
		/// <summary>
		/// Ключ маршрутизации
		/// </summary>
		public static readonly StepString siaRoutingKey = new StepString(aRoutingKey);

		/// <summary>
		/// Тип объекта пакета данных
		/// </summary>
		public static readonly StepString siaPacketObjectType = new StepString(aPacketObjectType);

		/// <summary>
		/// Имя процесса
		/// </summary>
		public static readonly StepString siaProcessName = new StepString(aProcessName);

		/// <summary>
		/// Имя очереди
		/// </summary>
		public static readonly StepString siaQueueName = new StepString(aQueueName);

		/// <summary>
		/// Признак того, что сообщение было отправлено методом RPC
		/// </summary>
		public static readonly StepString siaIsRPC = new StepString(aIsRPC);

		/// <summary>
		/// Параметр
		/// </summary>
		public static readonly StepString siaParameter = new StepString(aParameter);

		/// <summary>
		/// Тип пакета данных
		/// </summary>
		public static readonly StepString sichPacketType = new StepString(chPacketType);
		#endregion StepString Endpoint

		#region Константы Тип пакета данных



		/// <summary>
		/// Тип пакета данных
		/// </summary>
		public static class _PacketType
		{
			/// <summary>
			/// Stored values of the PacketType choice field. Comparisons against PacketType should
			/// use these constants rather than literals.
			/// </summary>
			public const int _0 = 0;
			public const int _1 = 1;
		}


		#endregion Константы Тип пакета данных
		#endregion запросы к таблице сущностей
	}
}
