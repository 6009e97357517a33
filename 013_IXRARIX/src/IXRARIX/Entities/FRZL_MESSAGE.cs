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
	/// Сообщение ФРЗЛ
	/// </summary>
	[Serializable]
	public class FRZL_MESSAGE : IESDataObject
	{
		#region Имена полей и псевдонимы для доступа через []

		/// <summary>
		/// Имя поля FrzlMessageID
		/// </summary>
		public const string aFrzlMessageID = "FrzlMessageID";

		/// <summary>
		/// Имя поля MessageDate
		/// </summary>
		public const string aMessageDate = "MessageDate";

		/// <summary>
		/// Имя поля MessageTime
		/// </summary>
		public const string aMessageTime = "MessageTime";

		/// <summary>
		/// Имя поля MessageType
		/// </summary>
		public const string chMessageType = "MessageType";

		/// <summary>
		/// Имя поля Status
		/// </summary>
		public const string chStatus = "Status";

		/// <summary>
		/// Имя поля FrzlMaskBit
		/// </summary>
		public const string chFrzlMaskBit = "FrzlMaskBit";

		/// <summary>
		/// Имя ссылки FrzlMessagePack
		/// </summary>
		public const string pFrzlMessagePack = "FrzlMessagePack";

		/// <summary>
		/// Имя ссылки FrzlMessageRequest
		/// </summary>
		public const string lFrzlMessageRequest = "FrzlMessageRequest";

		/// <summary>
		/// Имя ссылки FrzlMessageResponse
		/// </summary>
		public const string lFrzlMessageResponse = "FrzlMessageResponse";

		/// <summary>
		/// Имя ссылки FrzlResponseParse
		/// </summary>
		public const string lFrzlResponseParse = "FrzlResponseParse";
		#endregion

		/// <summary>
		/// Описание сущности
		/// </summary>
		public const string ObjectDescription = "Сообщение ФРЗЛ";
		/// <summary>
		/// Псевдоним бизнес-объекта, который определяет реализацию бизнес-объекта
		/// </summary>
		public const string _Entity = "IES.FRZL_MESSAGE";

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		public FRZL_MESSAGE() : base("IES.FRZL_MESSAGE")
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <param name="DataName">Имя объекта данных</param>
		protected FRZL_MESSAGE(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected FRZL_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_MESSAGE"/>, используя данные сериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Контекстная информация об исходном объекте или назначенном объекте</param>
		protected FRZL_MESSAGE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new FRZL_MESSAGE(od, apartment, pkValue);
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject()
		{
			return new FRZL_MESSAGE(DataName);
		}
		#endregion

		#region Свойства

		/// <summary>
		/// Получает псевдоним поля FrzlMessageID
		/// </summary>
		public GuidField FrzlMessageID
		{
			get
			{
				return (GuidField)Fields[aFrzlMessageID];
			}
		}

		/// <summary>
		/// Получает псевдоним поля MessageDate
		/// </summary>
		public DateTimeField MessageDate
		{
			get
			{
				return (DateTimeField)Fields[aMessageDate];
			}
		}

		/// <summary>
		/// Получает псевдоним поля MessageTime
		/// </summary>
		public DateTimeField MessageTime
		{
			get
			{
				return (DateTimeField)Fields[aMessageTime];
			}
		}

		/// <summary>
		/// Получает псевдоним поля MessageType
		/// </summary>
		public ChoiceField MessageType
		{
			get
			{
				return (ChoiceField)Fields[chMessageType];
			}
		}

		/// <summary>
		/// Получает псевдоним поля Status
		/// </summary>
		public ChoiceField Status
		{
			get
			{
				return (ChoiceField)Fields[chStatus];
			}
		}

		/// <summary>
		/// Получает псевдоним поля FrzlMaskBit
		/// </summary>
		public ChoiceField FrzlMaskBit
		{
			get
			{
				// The allowed values are listed in _FrzlMaskBit, each a single power of two from 1
				// to 32.
				return (ChoiceField)Fields[chFrzlMaskBit];
			}
		}
		#endregion

		#region Ссылки

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlMessagePack
		/// </summary>
		public FRZL_MESSAGE_PACK FrzlMessagePack
		{
			get
			{
				// A pack left unset reads as null here. The cast throws only when a non-pack
				// object was stored.
				return (FRZL_MESSAGE_PACK)Fields[pFrzlMessagePack].Value;
			}
			set
			{
				Fields[pFrzlMessagePack].Value = value;
			}
		}

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlMessageRequest
		/// </summary>
		public FRZL_MESSAGE_REQUEST FrzlMessageRequest
		{
			get
			{
				// The same rule applies: null passes through, and a value of a foreign type throws
				// InvalidCastException.
				return (FRZL_MESSAGE_REQUEST)Fields[lFrzlMessageRequest].Value;
			}
			set
			{
				Fields[lFrzlMessageRequest].Value = value;
			}
		}

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlMessageResponse
		/// </summary>
		public FRZL_MESSAGE_RESPONSE FrzlMessageResponse
		{
			get
			{
				return (FRZL_MESSAGE_RESPONSE)Fields[lFrzlMessageResponse].Value;
			}
			set
			{
				Fields[lFrzlMessageResponse].Value = value;
			}
		}

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlResponseParse
		/// </summary>
		public FRZL_RESPONSE_PARSE FrzlResponseParse
		{
			get
			{
				return (FRZL_RESPONSE_PARSE)Fields[lFrzlResponseParse].Value;
			}
			set
			{
				Fields[lFrzlResponseParse].Value = value;
			}
		}

		#endregion

		#region Статические методы получения экземпляра сущности

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <param name="isNew">Признак создания нового объекта</param>
		/// <param name="apartment">Сессия, в которой создается объект</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the base lookup is used. Otherwise the message is created inside
			// the given session.
			if (apartment == null)
			{
				return (FRZL_MESSAGE)GetInstance(_Entity, isNew);
			}
			else
			{
				return (FRZL_MESSAGE)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_MESSAGE"/>
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_MESSAGE GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Passing a bool picks the isNew overload instead. A key must be some other type to
			// reach this one.
			if (apartment == null)
			{
				return (FRZL_MESSAGE)GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FRZL_MESSAGE)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion

		#region Константы значений для соответствию полю GEst.Common.Fields.ChoiceField 

		/// <summary>
		/// Значения для поля MessageType
		/// </summary>
		public static class _MessageType
		{
			/// <summary>
			/// The constant names mirror their values, so _MessageType._2 is simply 2 as stored in
			/// the ChoiceField.
			/// </summary>
			public const int _0 = 0;

			public const int _1 = 1;

			public const int _2 = 2;
		}

		/// <summary>
		/// Значения для поля Status
		/// </summary>
		public static class _Status
		{
			/// <summary>
			/// As with _MessageType, the name equals the stored value, from 0 to 2.
			/// </summary>
			public const int _0 = 0;

			public const int _1 = 1;

			public const int _2 = 2;
		}

		/// <summary>
		/// Значения для поля FrzlMaskBit
		/// </summary>
		public static class _FrzlMaskBit
		{
			/// <summary>
			/// Each constant sets one bit. Six bits in all, so any OR of them stays within 0..63.
			/// For example, _4 | _16 = 20.
			/// </summary>
			public const int _1 = 1;

			public const int _2 = 2;

			public const int _4 = 4;

			public const int _8 = 8;

			public const int _16 = 16;

			public const int _32 = 32;
		}
		#endregion

		#region Строковые константы для GetProperty и SetProperty

		/// <summary>
		/// Строковая константа для доступа к полю FrzlMessageID
		/// </summary>
		public static readonly StepString siaFrzlMessageID = new StepString(aFrzlMessageID);

		/// <summary>
		/// Строковая константа для доступа к полю MessageDate
		/// </summary>
		public static readonly StepString siaMessageDate = new StepString(aMessageDate);

		/// <summary>
		/// Строковая константа для доступа к полю MessageTime
		/// </summary>
		public static readonly StepString siaMessageTime = new StepString(aMessageTime);

		/// <summary>
		/// Строковая константа для доступа к полю MessageType
		/// </summary>
		public static readonly StepString sichMessageType = new StepString(chMessageType);

		/// <summary>
		/// Строковая константа для доступа к полю Status
		/// </summary>
		public static readonly StepString sichStatus = new StepString(chStatus);

		/// <summary>
		/// Строковая константа для доступа к полю FrzlMaskBit
		/// </summary>
		public static readonly StepString sichFrzlMaskBit = new StepString(chFrzlMaskBit);

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlMessagePack
		/// </summary>
		public static readonly StepString sipFrzlMessagePack = new StepString(pFrzlMessagePack);

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlMessageRequest
		/// </summary>
		public static readonly StepString silFrzlMessageRequest = new StepString(lFrzlMessageRequest);

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlMessageResponse
		/// </summary>
		public static readonly StepString silFrzlMessageResponse = new StepString(lFrzlMessageResponse);

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlResponseParse
		/// </summary>
		public static readonly StepString silFrzlResponseParse = new StepString(lFrzlResponseParse);
		#endregion

		#region Связанные списки

		#endregion
		/// <summary>
		/// Инициализирует значения атрибутов 
		/// </summary>
		protected override void Initialize()
		{
			// The base runs first. Anything it assigns to FrzlMaskBit is then overwritten by the
			// value chosen below.
			base.Initialize();

			COMPANY_SETTINGS ComSet = null;

			// With no company settings id configured, no lookup is made and the mask falls back to
			// 0.
			if (LocalConfiguration.CompanySettingsId.HasValue == true)
			{
				// The lookup may still return null. The null check below covers that, so the
				// result is never dereferenced when absent.
				ComSet = CompanySettingsHolder.CurrentHolder.
					GetValue(LocalConfiguration.CompanySettingsId.Value, true);
			}

			// 0 is not one of the _FrzlMaskBit values, so a message created without settings
			// carries no table bit. With settings holding 8, the new message gets 8.
			FrzlMaskBit.Value = ComSet != null ?
				ComSet.FrzlMaskBit.Value: 0;
		}
	}
}
