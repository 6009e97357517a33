using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Допустимые типы передаваемых данных Q022
/// </summary>
	[Serializable]
	public class Q022_FLK_MPR_TYPE_MD : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aQ022FlkMprTypeMdID = "Q022FlkMprTypeMdID";

/// <summary>
/// Идентификатор Справочника ошибок файлов ИПО - МПР
/// </summary>
		public const string pQ022FlkMpr = "Q022FlkMpr";
		
/// <summary>
/// Идентификатор типа данных
/// </summary>
		public const string pQ019TypeDat = "Q019TypeDat";

/// <summary>
/// Описание объекта Q022
/// </summary>
		public const string ObjectDescription = "Допустимые типы передаваемых данных Q022";

/// <summary>
/// Сущность объекта Q022
/// </summary>
		public const string _Entity = "IXRARIX.Q022_FLK_MPR_TYPE_MD";

/// <summary>
/// Конструктор класса
/// </summary>
		public Q022_FLK_MPR_TYPE_MD() : base("IXRARIX.Q022_FLK_MPR_TYPE_MD")
		{
		}

		/// <summary>
		/// Rebuilds an instance from the data name alone. The parameterless KernelGetObject uses it
		/// to keep the entity name.
		/// </summary>
		protected Q022_FLK_MPR_TYPE_MD(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds to a description, an apartment and a key value. The three-argument KernelGetObject
		/// factory uses it.
		/// </summary>
		protected Q022_FLK_MPR_TYPE_MD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected Q022_FLK_MPR_TYPE_MD(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return Q022_FLK_MPR_TYPE_MD, because GetInstance casts whatever the base factory
		/// produces to this type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new Q022_FLK_MPR_TYPE_MD(od, apartment, pkValue);
		}

		/// <summary>
		/// The empty copy keeps this instance's DataName, so it maps to the same entity.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new Q022_FLK_MPR_TYPE_MD(this.DataName);
		}

/// <summary>
/// Общедоступное свойство объекта Справочника ошибок файлов ИПО - МПР
/// </summary>
		public GuidField Q022FlkMprTypeMdID
		{
			get
			{
				// The cast to GuidField relies on the key attribute being declared as a Guid in
				// the description.
				return (GuidField)Fields[Q022_FLK_MPR_TYPE_MD.aQ022FlkMprTypeMdID];
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Справочника ошибок файлов ИПО - МПР
/// </summary>
		public Q022_FLK_MPR Q022FlkMpr
		{
			get
			{
				// The cast throws on a value of another type and passes null through. The link is
				// to the Q022_FLK_MPR record.
				return (Q022_FLK_MPR)Fields[Q022_FLK_MPR_TYPE_MD.pQ022FlkMpr].Value;
			}
			set
			{
				Fields[Q022_FLK_MPR_TYPE_MD.pQ022FlkMpr].Value = value;
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Типу данных
/// </summary>
		public Q019_TYPE_DAT Q019TypeDat
		{
			get
			{
				// Same cast rule. Together with Q022FlkMpr, this gives one allowed data type per
				// row.
				return (Q019_TYPE_DAT)Fields[Q022_FLK_MPR_TYPE_MD.pQ019TypeDat].Value;
			}
			set
			{
				Fields[Q022_FLK_MPR_TYPE_MD.pQ019TypeDat].Value = value;
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static Q022_FLK_MPR_TYPE_MD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// A null apartment routes the lookup to the global BaseObject registry. Otherwise the
			// apartment's own scope is used.
			if (apartment == null)
			{
				return (Q022_FLK_MPR_TYPE_MD)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (Q022_FLK_MPR_TYPE_MD)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static Q022_FLK_MPR_TYPE_MD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key, inside the apartment if one is given.
			if (apartment == null)
			{
				return (Q022_FLK_MPR_TYPE_MD)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (Q022_FLK_MPR_TYPE_MD)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Справочника ошибок файлов ИПО - МПР
/// </summary>
		public static readonly GEst.Expression.StepString siaQ022FlkMprTypeMdID = new GEst.Expression.StepString("Q022FlkMprTypeMdID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Справочника ошибок файлов ИПО - МПР
/// </summary>
		public static readonly GEst.Expression.StepString sipQ022FlkMpr = new GEst.Expression.StepString("Q022FlkMpr");
		
/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Типу данных
/// </summary>
		public static readonly GEst.Expression.StepString sipQ019TypeDat = new GEst.Expression.StepString("Q019TypeDat");

	}
}
