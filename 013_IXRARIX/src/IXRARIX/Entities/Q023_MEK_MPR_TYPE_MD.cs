using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Допустимые типы передаваемых данных Q023
/// </summary>
	[Serializable]
	public class Q023_MEK_MPR_TYPE_MD : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aQ023MekMprTypeMdID = "Q023MekMprTypeMdID";

/// <summary>
/// Идентификатор типа данных
/// </summary>
		public const string pQ019TypeDat = "Q019TypeDat";

/// <summary>
/// Идентификатор данных по Межучережденческому справочнику ИПО - МПР
/// </summary>
		public const string pQ023MekMpr = "Q023MekMpr";
		
/// <summary>
/// Описание объекта Q023
/// </summary>
		public const string ObjectDescription = "Допустимые типы передаваемых данных Q023";

/// <summary>
/// Сущность объекта Q023
/// </summary>
		public const string _Entity = "IXRARIX.Q023_MEK_MPR_TYPE_MD";

/// <summary>
/// Конструктор класса
/// </summary>
		public Q023_MEK_MPR_TYPE_MD() : base("IXRARIX.Q023_MEK_MPR_TYPE_MD")
		{
		}

		/// <summary>
		/// Keeps the DataName for copies made through the parameterless KernelGetObject.
		/// </summary>
		protected Q023_MEK_MPR_TYPE_MD(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds to a description, an apartment and a key. The three-argument factory override uses
		/// it.
		/// </summary>
		protected Q023_MEK_MPR_TYPE_MD(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected Q023_MEK_MPR_TYPE_MD(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must produce Q023_MEK_MPR_TYPE_MD, because GetInstance casts the base result to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new Q023_MEK_MPR_TYPE_MD(od, apartment, pkValue);
		}

		/// <summary>
		/// The empty copy carries the same DataName, so it targets the same entity.
		/// </summary>
		protected override BaseObject KernelGetObject()
		{
			return new Q023_MEK_MPR_TYPE_MD(this.DataName);
		}

/// <summary>
/// Общедоступное свойство объекта Межучережденческому справочнику ИПО - МПР
/// </summary>
		public GuidField Q023MekMprTypeMdID
		{
			get
			{
				// Assumes the key attribute is described as a Guid. Any other field type makes
				// this cast fail.
				return (GuidField)Fields[Q023_MEK_MPR_TYPE_MD.aQ023MekMprTypeMdID];
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Типу данных
/// </summary>
		public Q019_TYPE_DAT Q019TypeDat
		{
			get
			{
				// Declared first in this class, unlike the Q016 and Q022 pairs. The property name,
				// not the order, determines which field is read.
				return (Q019_TYPE_DAT)Fields[Q023_MEK_MPR_TYPE_MD.pQ019TypeDat].Value;
			}
			set
			{
				Fields[Q023_MEK_MPR_TYPE_MD.pQ019TypeDat].Value = value;
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Межучережденческому справочнику ИПО - МПР
/// </summary>
		public Q023_MEK_MPR Q023MekMpr
		{
			get
			{
				// A value of another type throws on cast, and null is returned as is.
				return (Q023_MEK_MPR)Fields[Q023_MEK_MPR_TYPE_MD.pQ023MekMpr].Value;
			}
			set
			{
				Fields[Q023_MEK_MPR_TYPE_MD.pQ023MekMpr].Value = value;
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static Q023_MEK_MPR_TYPE_MD GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment, the global registry resolves the entity. Otherwise the given
			// apartment does.
			if (apartment == null)
			{
				return (Q023_MEK_MPR_TYPE_MD)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (Q023_MEK_MPR_TYPE_MD)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static Q023_MEK_MPR_TYPE_MD GetInstance(object primaryKey, Apartment apartment = null)
		{
			// Loads by primary key, inside the apartment if one is given.
			if (apartment == null)
			{
				return (Q023_MEK_MPR_TYPE_MD)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (Q023_MEK_MPR_TYPE_MD)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Межучережденческому справочнику ИПО - МПР
/// </summary>
		public static readonly GEst.Expression.StepString siaQ023MekMprTypeMdID = new GEst.Expression.StepString("Q023MekMprTypeMdID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Типу данных
/// </summary>
		public static readonly GEst.Expression.StepString sipQ019TypeDat = new GEst.Expression.StepString("Q019TypeDat");
		
/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Межучережденческому справочнику ИПО - МПР
/// </summary>
		public static readonly GEst.Expression.StepString sipQ023MekMpr = new GEst.Expression.StepString("Q023MekMpr");

	}
}
