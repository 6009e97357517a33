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
	/// ФРЗЛ ошибки препятствующие выполнению операции
	/// </summary>
	[Serializable]
	public class FRZL_ERROR_ITEM : IESDataObject
	{
		#region Имена полей и псевдонимы для доступа через []

		/// <summary>
		/// Имя поля FrzlErrorItemID
		/// </summary>
		public const string aFrzlErrorItemID = "FrzlErrorItemID";

		/// <summary>
		/// Имя поля Code
		/// </summary>
		public const string aCode = "Code";

		/// <summary>
		/// Имя поля Message
		/// </summary>
		public const string aMessage = "Message";

		/// <summary>
		/// Имя поля Tag
		/// </summary>
		public const string aTag = "Tag";

		/// <summary>
		/// Имя поля Value
		/// </summary>
		public const string aValue = "Value";

		/// <summary>
		/// Имя ссылки FrzlResponseParse
		/// </summary>
		public const string pFrzlResponseParse = "FrzlResponseParse";
		#endregion

		/// <summary>
		/// Описание сущности
		/// </summary>
		public const string ObjectDescription = "ФРЗЛ ошибки препятствующие выполнению операции";
		/// <summary>
		/// Псевдоним бизнес-объекта, который определяет реализацию бизнес-объекта
		/// </summary>
		public const string _Entity = "IES.FRZL_ERROR_ITEM";

		#region Конструкторы

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		public FRZL_ERROR_ITEM() : base("IES.FRZL_ERROR_ITEM")
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <param name="DataName">Имя объекта данных</param>
		protected FRZL_ERROR_ITEM(string DataName) : base(DataName)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		protected FRZL_ERROR_ITEM(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		/// <summary>
		/// Инициализирует новый экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>, используя данные сериализации
		/// </summary>
		/// <param name="info">Данные, необходимые для сериализации или десериализации объекта</param>
		/// <param name="context">Контекстная информация об исходном объекте или назначенном объекте</param>
		protected FRZL_ERROR_ITEM(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <param name="pkValue">Значение первичного ключа</param>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Called with a description, a session and a key. It returns this concrete type, so a
			// subclass that does not override it gets a FRZL_ERROR_ITEM back, not an instance of
			// its own type.
			return new FRZL_ERROR_ITEM(od, apartment, pkValue);
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <returns>Экземпляр объекта</returns>
		protected override BaseObject KernelGetObject()
		{
			// Passes on the current DataName rather than the _Entity alias, so an instance built
			// through the protected string constructor keeps its own data name.
			return new FRZL_ERROR_ITEM(DataName);
		}
		#endregion

		#region Свойства

		/// <summary>
		/// Получает псевдоним поля FrzlErrorItemID
		/// </summary>
		public GuidField FrzlErrorItemID
		{
			get
			{
				// A hard cast. If the field stored under aFrzlErrorItemID is not a GuidField, this
				// throws InvalidCastException on access.
				return (GuidField)Fields[aFrzlErrorItemID];
			}
		}

		/// <summary>
		/// Получает псевдоним поля Code
		/// </summary>
		public StringField Code
		{
			get
			{
				return (StringField)Fields[aCode];
			}
		}

		/// <summary>
		/// Получает псевдоним поля Message
		/// </summary>
		public StringField Message
		{
			get
			{
				return (StringField)Fields[aMessage];
			}
		}

		/// <summary>
		/// Получает псевдоним поля Tag
		/// </summary>
		public StringField Tag
		{
			get
			{
				return (StringField)Fields[aTag];
			}
		}

		/// <summary>
		/// Получает псевдоним поля Value
		/// </summary>
		public StringField Value
		{
			get
			{
				return (StringField)Fields[aValue];
			}
		}
		#endregion

		#region Ссылки

		/// <summary>
		/// Получает или устанавливает значение ссылки FrzlResponseParse
		/// </summary>
		public FRZL_RESPONSE_PARSE FrzlResponseParse
		{
			get
			{
				// A null field value casts to null and is returned as null. A value of any other
				// type throws InvalidCastException.
				return (FRZL_RESPONSE_PARSE)Fields[pFrzlResponseParse].Value;
			}
			set
			{
				// The name pFrzlResponseParse must match the reference declared for this entity,
				// or the Fields lookup fails.
				Fields[pFrzlResponseParse].Value = value;
			}
		}

		#endregion

		#region Статические методы получения экземпляра сущности

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <param name="isNew">Признак создания нового объекта</param>
		/// <param name="apartment">Сессия, в которой создается объект</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_ERROR_ITEM GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the shared base GetInstance is used. Otherwise the object is
			// created in the given session. In both cases the cast throws if _Entity resolves to
			// another type.
			if (apartment == null)
			{
				return (FRZL_ERROR_ITEM)GetInstance(_Entity, isNew);
			}
			else
			{
				return (FRZL_ERROR_ITEM)apartment.GetInstance(_Entity, isNew);
			}
		}

		/// <summary>
		/// Создает экземпляр объекта <see cref="FRZL_ERROR_ITEM"/>
		/// </summary>
		/// <param name="primaryKey">Значение первичного ключа</param>
		/// <param name="apartment">Сессия, в которой создается экземпляр объекта</param>
		/// <returns>Экземпляр объекта</returns>
		public static FRZL_ERROR_ITEM GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Overload choice: GetInstance() and GetInstance(true) pick the bool overload, because
			// primaryKey has no default. Any non-bool key, for example a Guid, boxes to object and
			// lands here.
			if (apartment == null)
			{
				return (FRZL_ERROR_ITEM)GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (FRZL_ERROR_ITEM)apartment.GetInstance(_Entity, primaryKey);
			}
		}
		#endregion

		#region Строковые константы для GetProperty и SetProperty

		/// <summary>
		/// Строковая константа для доступа к полю FrzlErrorItemID
		/// </summary>
		public static readonly StepString siaFrzlErrorItemID = new StepString(aFrzlErrorItemID);

		/// <summary>
		/// Строковая константа для доступа к полю Code
		/// </summary>
		public static readonly StepString siaCode = new StepString(aCode);

		/// <summary>
		/// Строковая константа для доступа к полю Message
		/// </summary>
		public static readonly StepString siaMessage = new StepString(aMessage);

		/// <summary>
		/// Строковая константа для доступа к полю Tag
		/// </summary>
		public static readonly StepString siaTag = new StepString(aTag);

		/// <summary>
		/// Строковая константа для доступа к полю Value
		/// </summary>
		public static readonly StepString siaValue = new StepString(aValue);

		/// <summary>
		/// Строковая константа для доступа к ссылке FrzlResponseParse
		/// </summary>
		public static readonly StepString sipFrzlResponseParse = new StepString(pFrzlResponseParse);
		#endregion

		#region Связанные списки

		#endregion
	}
}
