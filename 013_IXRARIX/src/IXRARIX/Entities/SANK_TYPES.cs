using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Типы санкции
/// </summary>
	[Serializable]
	public class SANK_TYPES : IESDataObject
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
/// Описание объекта SANK_TYPES
/// </summary>
		public const string ObjectDescription = "Типы санкции";

/// <summary>
/// Сущность объекта SANK_TYPES
/// </summary>
		public const string _Entity = "IXRARIX.SANK_TYPES";

/// <summary>
/// Конструктор класса
/// </summary>
		public SANK_TYPES() : base("IXRARIX.SANK_TYPES")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made.
		/// </summary>
		protected SANK_TYPES(string DataName) : base(DataName) {}

		/// <summary>
		/// Used by the three-argument factory to bind a description, an apartment and a key.
		/// </summary>
		protected SANK_TYPES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SANK_TYPES(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SANK_TYPES for the casts in GetInstance to succeed.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SANK_TYPES(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The copy keeps the source DataName, so it maps to the same entity.
			return new SANK_TYPES(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Типы санкции
/// </summary>
		public IntField Code
		{
			get
			{
				// Here the key is an integer Code, not a Guid. Lookups by primaryKey must pass an
				// int-compatible value.
				return (IntField)Fields[SANK_TYPES.aCode];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Типы санкции
/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[SANK_TYPES.aName];
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SANK_TYPES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment means global registry resolution. Otherwise the apartment's
				// scope is used.
				return (SANK_TYPES)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SANK_TYPES)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SANK_TYPES GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by the integer Code through GetInstance(object primaryKey).
				return (SANK_TYPES)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SANK_TYPES)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Типы санкции
/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Типы санкции
/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

	}
}
