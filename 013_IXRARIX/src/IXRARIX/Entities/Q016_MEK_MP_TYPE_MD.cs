using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Допустимые типы передаваемых данных Q016
/// </summary>
	[Serializable]
	public class Q016_MEK_MP_TYPE_MD : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aQ016MekMpTypeMdID = "Q016MekMpTypeMdID";

/// <summary>
/// Идентификатор даннных по Межучережденческому справочнику
/// </summary>
		public const string pQ016MekMp = "Q016MekMp";
		
/// <summary>
/// Идентификатор типа данных
/// </summary>
		public const string pQ019TypeDat = "Q019TypeDat";

/// <summary>
/// Описание объекта Q016
/// </summary>
		public const string ObjectDescription = "Допустимые типы передаваемых данных Q016";

/// <summary>
/// Сущность объекта Q016
/// </summary>
		public const string _Entity = "IXRARIX.Q016_MEK_MP_TYPE_MD";

/// <summary>
/// Конструктор класса
/// </summary>
		public Q016_MEK_MP_TYPE_MD() : base("IXRARIX.Q016_MEK_MP_TYPE_MD")
		{
		}

		/// <summary>
		/// Rebuilds an instance from the data name alone. The parameterless KernelGetObject calls
		/// this so that a clone keeps the same entity name as its source.
		/// </summary>
		protected Q016_MEK_MP_TYPE_MD(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a new instance to a description, an apartment and a primary key value. The
		/// three-argument KernelGetObject factory uses it.
		/// </summary>
		protected Q016_MEK_MP_TYPE_MD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected Q016_MEK_MP_TYPE_MD(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Factory override for the base class. It has to return this concrete type, because the
		/// typed GetInstance methods cast the result to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new Q016_MEK_MP_TYPE_MD(od, apartment, pkValue);
		}

		/// <summary>
		/// Makes an empty instance with the same DataName as this one, so the copy maps to the same
		/// stored entity.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new Q016_MEK_MP_TYPE_MD(this.DataName);
		}

/// <summary>
/// Общедоступное свойство объекта Межучережденческому справочнику
/// </summary>
		public GuidField Q016MekMpTypeMdID
		{
			get
			{
				// The key field is read-only here. The cast to GuidField assumes the field
				// description declares this attribute as a Guid.
				return (GuidField)Fields[Q016_MEK_MP_TYPE_MD.aQ016MekMpTypeMdID];
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Межучережденческому справочнику
/// </summary>
		public Q016_MEK_MP Q016MekMp
		{
			get
			{
				// The cast throws InvalidCastException if the stored value is some other object
				// type. A null value passes through as null.
				return (Q016_MEK_MP)Fields[Q016_MEK_MP_TYPE_MD.pQ016MekMp].Value;
			}
			set
			{
				Fields[Q016_MEK_MP_TYPE_MD.pQ016MekMp].Value = value;
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Типу данных
/// </summary>
		public Q019_TYPE_DAT Q019TypeDat
		{
			get
			{
				// Same cast rule as Q016MekMp. Q019TypeDat is the second half of the pair that
				// gives this record its meaning.
				return (Q019_TYPE_DAT)Fields[Q016_MEK_MP_TYPE_MD.pQ019TypeDat].Value;
			}
			set
			{
				Fields[Q016_MEK_MP_TYPE_MD.pQ019TypeDat].Value = value;
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static Q016_MEK_MP_TYPE_MD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the global BaseObject registry resolves the entity. Otherwise the
			// given apartment's own scope resolves it.
			if (apartment == null)
			{
				return (Q016_MEK_MP_TYPE_MD)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (Q016_MEK_MP_TYPE_MD)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static Q016_MEK_MP_TYPE_MD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Looks up an existing record by key, in the given apartment if there is one and in
			// the global registry if not.
			if (apartment == null)
			{
				return (Q016_MEK_MP_TYPE_MD)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (Q016_MEK_MP_TYPE_MD)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Межучережденческому справочнику
/// </summary>
		public static readonly GEst.Expression.StepString siaQ016MekMpTypeMdID = new GEst.Expression.StepString("Q016MekMpTypeMdID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Межучережденческому справочнику
/// </summary>
		public static readonly GEst.Expression.StepString sipQ016MekMp = new GEst.Expression.StepString("Q016MekMp");
		
/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Типу данных
/// </summary>
		public static readonly GEst.Expression.StepString sipQ019TypeDat = new GEst.Expression.StepString("Q019TypeDat");

	}
}
