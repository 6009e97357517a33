using System;
using System.Runtime.Serialization;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using RaldaVia.Entities;
namespace IXRARIX.Entities
{
	/// <summary>
	/// Пакет сообщений в ФРЗЛ
	/// </summary>
	[Serializable]
	public class FRZL_MESSAGE_PACK : IESDataObject
	{
		#region Имена полей и псевдонимы для доступа через []

		/// <summary>
		/// Имя поля FrzlMessagePackID
		/// </summary>
		public const string aFrzlMessagePackID = "FrzlMessagePackID";

		/// <summary>
		/// Имя поля CreateDate
		/// </summary>
		public const string aCreateDate = "CreateDate";

		/// <summary>
		/// Имя поля SendTime
		/// </summary>
		public const string aSendTime = "SendTime";

		/// <summary>
		/// Имя связанного списка FrzlMessages
		/// </summary>
		public const string cFrzlMessages = "FrzlMessages";
		#endregion

		/// <summary>
		/// Описание сущности
		/// </summary>
		public const string ObjectDescription = "Пакет сообщений в ФРЗЛ";
		/// <summary>
		/// Псевдоним бизнес-объекта, который определяет реализацию бизнес-объекта
		/// </summary>
		public const string _Entity = "IES.FRZL_MESSAGE_PACK";

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		public FRZL_MESSAGE_PACK() : base("IES.FRZL_MESSAGE_PACK")
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <param name="DataName">Имя объекта данных</param>
		protected FRZL_MESSAGE_PACK(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected FRZL_MESSAGE_PACK(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>, используя данные сериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Контекстная информация об исходном объекте или назначенном объекте</param>
		protected FRZL_MESSAGE_PACK(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Returns this concrete type for a session and key. A subclass must override this to
			// get its own type back.
			return new FRZL_MESSAGE_PACK(od, apartment, pkValue);
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject()
		{
			// Reuses the instance's DataName, so a subclass built through the protected
			// constructor keeps its name.
			return new FRZL_MESSAGE_PACK(DataName);
		}
		#endregion

		#region Свойства

		/// <summary>
		/// Получает псевдоним поля FrzlMessagePackID
		/// </summary>
		public GuidField FrzlMessagePackID
		{
			get
			{
				// Throws InvalidCastException if the field under aFrzlMessagePackID is not a
				// GuidField.
				return (GuidField)Fields[aFrzlMessagePackID];
			}
		}

		/// <summary>
		/// Получает псевдоним поля CreateDate
		/// </summary>
		public DateTimeField CreateDate
		{
			get
			{
				// CreateDate and SendTime are separate DateTimeFields. Nothing in this class sets
				// or relates them.
				return (DateTimeField)Fields[aCreateDate];
			}
		}

		/// <summary>
		/// Получает псевдоним поля SendTime
		/// </summary>
		public DateTimeField SendTime
		{
			get
			{
				return (DateTimeField)Fields[aSendTime];
			}
		}

		/// <summary>
		/// Получает псевдоним связанного списка FrzlMessages
		/// </summary>
		public ChildList FrzlMessages
		{
			get
			{
				// The list of messages belonging to this pack. A hard cast: if the field under
				// cFrzlMessages is not a ChildList, this throws on access.
				return (ChildList)Fields[cFrzlMessages];
			}
		}
		#endregion

		#region Статические методы получения экземпляра сущности

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <param name="isNew">Признак создания нового объекта</param>
		/// <param name="apartment">Сессия, в которой создается объект</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE_PACK GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// Without an apartment, the base lookup creates the pack. With one, the pack belongs
			// to that session.
			if (apartment == null)
			{
				return (FRZL_MESSAGE_PACK)GetInstance(_Entity, isNew);
			}
			else
			{
				return (FRZL_MESSAGE_PACK)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_PACK"/>
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE_PACK GetInstance(object primaryKey, Apartment apartment = null)
		{
			// GetInstance() and GetInstance(false) both resolve to the isNew overload, so a key
			// must be passed as a non-bool value.
			if (apartment == null)
			{
				return (FRZL_MESSAGE_PACK)GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FRZL_MESSAGE_PACK)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion

		#region Строковые константы для GetProperty и SetProperty

		/// <summary>
		/// Строковая константа для доступа к полю FrzlMessagePackID
		/// </summary>
		public static readonly StepString siaFrzlMessagePackID = new StepString(aFrzlMessagePackID);

		/// <summary>
		/// Строковая константа для доступа к полю CreateDate
		/// </summary>
		public static readonly StepString siaCreateDate = new StepString(aCreateDate);

		/// <summary>
		/// Строковая константа для доступа к полю SendTime
		/// </summary>
		public static readonly StepString siaSendTime = new StepString(aSendTime);
		#endregion

		#region Связанные списки

		/// <summary>
		/// Строковая константа для доступа к связанному списку FrzlMessages
		/// </summary>
		public static readonly StepString sicFrzlMessages = new StepString(cFrzlMessages);
		#endregion
	}
}
