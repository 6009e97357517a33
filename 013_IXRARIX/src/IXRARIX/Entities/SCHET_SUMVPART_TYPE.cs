using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Тип составляющей суммы
/// </summary>
	[Serializable]
	public class SCHET_SUMVPART_TYPE : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aCode = "Code";

/// <summary>
/// Атрибут Имя
/// </summary>
		public const string aName = "Name";

/// <summary>
/// Описание объекта SCHET_SUMVPART_TYPE
/// </summary>
		public const string ObjectDescription = "Тип составляющей суммы";

/// <summary>
/// Сущность объекта SCHET_SUMVPART_TYPE
/// </summary>
		public const string _Entity = "IXRARIX.SCHET_SUMVPART_TYPE";

/// <summary>
/// Конструктор класса
/// </summary>
		public SCHET_SUMVPART_TYPE() : base("IXRARIX.SCHET_SUMVPART_TYPE")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made.
		/// </summary>
		protected SCHET_SUMVPART_TYPE(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a description, an apartment and a key for the three-argument factory.
		/// </summary>
		protected SCHET_SUMVPART_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SCHET_SUMVPART_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SCHET_SUMVPART_TYPE, because GetInstance casts to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_SUMVPART_TYPE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The empty copy maps to the same entity by name.
			return new SCHET_SUMVPART_TYPE(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Тип составляющей суммы
/// </summary>
		public IntField Code
		{
			get
			{
				// The key is an integer Code, so primaryKey lookups expect an integer value, not a
				// Guid.
				return (IntField)Fields[SCHET_SUMVPART_TYPE.aCode];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Тип составляющей суммы
/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[SCHET_SUMVPART_TYPE.aName];
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SCHET_SUMVPART_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment routes to the global registry. Otherwise the apartment resolves
				// the entity.
				return (SCHET_SUMVPART_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SCHET_SUMVPART_TYPE)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SCHET_SUMVPART_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by the integer Code.
				return (SCHET_SUMVPART_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SCHET_SUMVPART_TYPE)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Тип составляющей суммы
/// </summary>
		public static readonly GEst.Expression.StepString siaCode = new GEst.Expression.StepString("Code");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Тип составляющей суммы
/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

	}
}
