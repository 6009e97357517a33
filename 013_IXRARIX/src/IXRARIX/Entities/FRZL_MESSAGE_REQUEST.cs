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
	/// Файл запроса в ФРЗЛ
	/// </summary>
	[Serializable]
	public class FRZL_MESSAGE_REQUEST : FILE
	{
		#region Имена полей и псевдонимы для доступа через []

		/// <summary>
		/// Имя ссылки FrzlMessage
		/// </summary>
		public const string pFrzlMessage = "FrzlMessage";
		#endregion

		/// <summary>
		/// Описание сущности
		/// </summary>
		public const string ObjectDescription = "Файл запроса в ФРЗЛ";
		/// <summary>
		/// Псевдоним бизнес-объекта, который определяет реализацию бизнес-объекта
		/// </summary>
		public const string _Entity = "IES.FRZL_MESSAGE_REQUEST";

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		public FRZL_MESSAGE_REQUEST() : base("IES.FRZL_MESSAGE_REQUEST")
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <param name="DataName">Имя объекта данных</param>
		protected FRZL_MESSAGE_REQUEST(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected FRZL_MESSAGE_REQUEST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>, используя данные сериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Контекстная информация об исходном объекте или назначенном объекте</param>
		protected FRZL_MESSAGE_REQUEST(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The class derives from FILE, so the file fields come from the base. This override
			// makes instances created for a session and key come back as FRZL_MESSAGE_REQUEST.
			return new FRZL_MESSAGE_REQUEST(od, apartment, pkValue);
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName, so a subclass created through the protected string
			// constructor passes on its own name.
			return new FRZL_MESSAGE_REQUEST(DataName);
		}
		#endregion

		#region Ссылки

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlMessage
		/// </summary>
		public FRZL_MESSAGE FrzlMessage
		{
			get
			{
				// Returns null when no message is linked. A stored object of another type throws
				// InvalidCastException.
				return (FRZL_MESSAGE)Fields[pFrzlMessage].Value;
			}
			set
			{
				// This is the request side of the link. The message holds its own reference back
				// through lFrzlMessageRequest.
				Fields[pFrzlMessage].Value = value;
			}
		}

		#endregion

		#region Статические методы получения экземпляра сущности

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <param name="isNew">Признак создания нового объекта</param>
		/// <param name="apartment">Сессия, в которой создается объект</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE_REQUEST GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the shared base lookup is used. Otherwise the request file is
			// created in the given session.
			if (apartment == null)
			{
				return (FRZL_MESSAGE_REQUEST)GetInstance(_Entity, isNew);
			}
			else
			{
				return (FRZL_MESSAGE_REQUEST)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE_REQUEST"/>
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE_REQUEST GetInstance(object primaryKey, Apartment apartment = null)
		{
			// A bool argument selects the isNew overload instead, so a key must be some other
			// type.
			if (apartment == null)
			{
				return (FRZL_MESSAGE_REQUEST)GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FRZL_MESSAGE_REQUEST)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion

		#region Строковые константы для GetProperty и SetProperty

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlMessage
		/// </summary>
		public static readonly StepString sipFrzlMessage = new StepString(pFrzlMessage);
		#endregion

		#region Связанные списки

		#endregion
	}
}
