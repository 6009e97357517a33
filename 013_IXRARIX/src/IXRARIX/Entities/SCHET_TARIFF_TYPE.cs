using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Тип расчета тарифа
/// </summary>
	[Serializable]
	public class SCHET_TARIFF_TYPE : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aSchetTariffTypeID = "SchetTariffTypeID";

/// <summary>
/// Атрибут Name
/// </summary>
		public const string aName = "Name";

/// <summary>
/// Атрибут Префикс для счета
/// </summary>
		public const string aSchetPrefix = "SchetPrefix";

/// <summary>
/// Описание объекта SCHET_TARIFF_TYPE
/// </summary>
		public const string ObjectDescription = "Тип расчета тарифа";

/// <summary>
/// Сущность объекта SCHET_TARIFF_TYPE
/// </summary>
		public const string _Entity = "IXRARIX.SCHET_TARIFF_TYPE";

/// <summary>
/// Конструктор класса
/// </summary>
		public SCHET_TARIFF_TYPE() : base("IXRARIX.SCHET_TARIFF_TYPE")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made.
		/// </summary>
		protected SCHET_TARIFF_TYPE(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a description, an apartment and a key for the three-argument factory.
		/// </summary>
		protected SCHET_TARIFF_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SCHET_TARIFF_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SCHET_TARIFF_TYPE, because GetInstance casts to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHET_TARIFF_TYPE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The empty copy keeps the same entity name.
			return new SCHET_TARIFF_TYPE(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Тип расчета тарифа
/// </summary>
		public IntField SchetTariffTypeID
		{
			get
			{
				// An integer key, unlike the Guid keys of the Q0xx link tables. primaryKey lookups
				// must pass an integer.
				return (IntField)Fields[SCHET_TARIFF_TYPE.aSchetTariffTypeID];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Тип расчета тарифа
/// </summary>
		public StringField Name
		{
			get
			{
				return (StringField)Fields[SCHET_TARIFF_TYPE.aName];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Тип расчета тарифа
/// </summary>
		public StringField SchetPrefix
		{
			get
			{
				// SchetPrefix is a separate string column. Renaming the "SchetPrefix" constant
				// breaks both this lookup and siaSchetPrefix paths.
				return (StringField)Fields[SCHET_TARIFF_TYPE.aSchetPrefix];
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SCHET_TARIFF_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment means the global registry. Otherwise the apartment's scope is
				// used.
				return (SCHET_TARIFF_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SCHET_TARIFF_TYPE)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SCHET_TARIFF_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by integer key, inside the apartment if one is given.
				return (SCHET_TARIFF_TYPE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SCHET_TARIFF_TYPE)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Тип расчета тарифа
/// </summary>
		public static readonly GEst.Expression.StepString siaSchetTariffTypeID = new GEst.Expression.StepString("SchetTariffTypeID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Тип расчета тарифа
/// </summary>
		public static readonly GEst.Expression.StepString siaName = new GEst.Expression.StepString("Name");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Тип расчета тарифа
/// </summary>
		public static readonly GEst.Expression.StepString siaSchetPrefix = new GEst.Expression.StepString("SchetPrefix");

	}
}
