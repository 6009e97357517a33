using System;
using System.Runtime.Serialization;

using GEst.Common.Fields;
using GEst.Common;
using GEst.Description;

namespace IXRARIX.Entities
{
/// <summary>
/// Лицензии на осуществление страховой медицинской деятельности
/// </summary>
	[Serializable]
	public class SMO_LICENSE : IESDataObject
	{
/// <summary>
/// Атрибут ключа
/// </summary>
		public const string aSmoLicenseID = "SmoLicenseID";

/// <summary>
/// Атрибут Реквизиты документа
/// </summary>
		public const string an_doc = "n_doc";

/// <summary>
/// Атрибут Дата начала действия лицензии
/// </summary>
		public const string ad_start = "d_start";

/// <summary>
/// Атрибут Дата окончания действия лицензии
/// </summary>
		public const string adate_e = "date_e";

/// <summary>
/// Идентификатор Сведения о страховых медицинских организациях
/// </summary>
		public const string pF002Smo = "F002Smo";

/// <summary>
/// Описание объекта SMO_LICENSE
/// </summary>
		public const string ObjectDescription = "Лицензии на осуществление страховой медицинской деятельности";

/// <summary>
/// Сущность объекта SMO_LICENSE
/// </summary>
		public const string _Entity = "IXRARIX.SMO_LICENSE";

/// <summary>
/// Конструктор класса
/// </summary>
		public SMO_LICENSE() : base("IXRARIX.SMO_LICENSE")
		{
		}

		/// <summary>
		/// Keeps the DataName when an empty copy is made.
		/// </summary>
		protected SMO_LICENSE(string DataName) : base(DataName) {}

		/// <summary>
		/// Binds a description, an apartment and a key for the three-argument factory.
		/// </summary>
		protected SMO_LICENSE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

/// <summary>
/// Используется в процессе сериализации, когда класс не был установлен для свойства, потому что сериализация этого не сохраняет, и мы просим об этом, чтобы получить правильный класс обратно. Within the serialization process, when the class was not set for the property because the serialization does not save it, and we ask it to get the correct class back.
/// </summary>
		protected SMO_LICENSE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Must return SMO_LICENSE, because GetInstance casts to it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SMO_LICENSE(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			// The empty copy maps to the same entity by name.
			return new SMO_LICENSE(this.DataName);
		}

/// <summary>
/// Общедоступное свойство атрибута ключа объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public GuidField SmoLicenseID
		{
			get
			{
				// A Guid key, separate from the licence document details in n_doc.
				return (GuidField)Fields[SMO_LICENSE.aSmoLicenseID];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public StringField n_doc
		{
			get
			{
				return (StringField)Fields[SMO_LICENSE.an_doc];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public DateTimeField d_start
		{
			get
			{
				// Licence start date. No check in this class ties it to date_e, so the order of
				// the two dates is not enforced here.
				return (DateTimeField)Fields[SMO_LICENSE.ad_start];
			}
		}

/// <summary>
/// Общедоступное свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public DateTimeField date_e
		{
			get
			{
				// Licence end date. It is not validated against d_start here.
				return (DateTimeField)Fields[SMO_LICENSE.adate_e];
			}
		}

/// <summary>
/// Общедоступное свойство атрибута ключа Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public F002_SMO F002Smo
		{
			get
			{
				// Links the licence to its insurer record. The cast throws on another type and
				// returns null when no link is set.
				return (F002_SMO)Fields[SMO_LICENSE.pF002Smo].Value;
			}
			set
			{
				Fields[SMO_LICENSE.pF002Smo].Value = value;
			}
		}

/// <summary>
/// Статический конструктор класса
/// </summary>
		public new static SMO_LICENSE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// A null apartment means the global registry. Otherwise the apartment's scope is
				// used.
				return (SMO_LICENSE)BaseObject.GetInstance(_Entity, isNew);
			}
			else
			{
				return (SMO_LICENSE)apartment.GetInstance(_Entity, isNew);
			}
		}

		 /// <summary>
		 /// Статический конструктор класса
		 /// </summary>
		 public new static SMO_LICENSE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				// Loads by Guid key, inside the apartment if one is given.
				return (SMO_LICENSE)BaseObject.GetInstance(_Entity, primaryKey);
			}
			else
			{
				return (SMO_LICENSE)apartment.GetInstance(_Entity, primaryKey);
			}
		}

/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public static readonly GEst.Expression.StepString siaSmoLicenseID = new GEst.Expression.StepString("SmoLicenseID");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public static readonly GEst.Expression.StepString sian_doc = new GEst.Expression.StepString("n_doc");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public static readonly GEst.Expression.StepString siad_start = new GEst.Expression.StepString("d_start");

/// <summary>
/// Общедоступное неизменяемое строкой свойство объекта Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public static readonly GEst.Expression.StepString siadate_e = new GEst.Expression.StepString("date_e");
		
/// <summary>
/// Общедоступное неизменяемое строкой свойство атрибута ключа Лицензии на осуществление страховой медицинской деятельности
/// </summary>
		public static readonly GEst.Expression.StepString sipF002Smo = new GEst.Expression.StepString("F002Smo");

	}
}
