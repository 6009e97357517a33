using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Типы поступлений и переводов
/// </summary>
	[Serializable]
	public class SLUCH_ENTRANCE_TYPE : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aCode = "Code";

/// <summary>
/// Атрибут Наименование
/// </summary>
		public const string aName = "Name";

/// <summary>
/// Описание объекта SLUCH_ENTRANCE_TYPE
/// </summary>
		public const string ObjectDescription = "Типы поступлений и переводов";

/// <summary>
/// Сущность объекта SLUCH_ENTRANCE_TYPE
/// </summary>
		public const string _Entity = "IXRARIX.SLUCH_ENTRANCE_TYPE";

/// <summary>
/// Конструктор класса
/// </summary>
		public SLUCH_ENTRANCE_TYPE() : base("IXRARIX.SLUCH_ENTRANCE_TYPE")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made.
		/// </summary>
		protected SLUCH_ENTRANCE_TYPE(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a description, an apartment and a key for the three-argument factory.
		/// </summary>
		protected SLUCH_ENTRANCE_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SLUCH_ENTRANCE_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SLUCH_ENTRANCE_TYPE, because GetInstance casts to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SLUCH_ENTRANCE_TYPE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The empty copy maps to the same entity by name.
			return new SLUCH_ENTRANCE_TYPE(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Типы поступлений и переводов
/// </summary>
		public IntField Code
		{
			get
			{
				// The key is an integer Code, so primaryKey lookups expect an integer.
				return (IntField)Fields[SLUCH_ENTRANCE_TYPE.aCode];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Типы поступлений и переводов
/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[SLUCH_ENTRANCE_TYPE.aName];
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SLUCH_ENTRANCE_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment means the global registry. Otherwise the apartment's scope is
				// used.
				return (SLUCH_ENTRANCE_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SLUCH_ENTRANCE_TYPE)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SLUCH_ENTRANCE_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by the integer Code.
				return (SLUCH_ENTRANCE_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SLUCH_ENTRANCE_TYPE)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Типы поступлений и переводов
/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Типы поступлений и переводов
/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

	}
}
