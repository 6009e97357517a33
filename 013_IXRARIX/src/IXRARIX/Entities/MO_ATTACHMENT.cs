/*
 * Typed wrapper over the entity "IES.MO_ATTACHMENT". It gives access to its Guid key, the ENP
 * string, the AttachmentDate date field and a link to an F003_MO object. Scalar fields come back
 * as field objects from Fields, while the MO link reads and writes the Value of its field
 * directly. Instances come from BaseObject or a supplied Apartment via GetInstance, and the
 * KernelGetObject overrides keep copies typed as MO_ATTACHMENT.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Description;

namespace IXRARIX.Entities
{	
	[Serializable]
	public class MO_ATTACHMENT : IESDataObject
	{	
		public const string aMoAttachmentID = "MoAttachmentID";
		public const string aENP = "ENP";
		public const string aAttachmentDate = "AttachmentDate";
		public const string pMO = "MO";
		public const string ObjectDescription = "Прикрепление к медицинской организации";
		public const string _Entity = "IES.MO_ATTACHMENT";
		public MO_ATTACHMENT() : base("IES.MO_ATTACHMENT") { }
		protected MO_ATTACHMENT(string DataName) : base(DataName) { }
		protected MO_ATTACHMENT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected MO_ATTACHMENT(SerializationInfo info, StreamingContext context) : base(info, context) {}

		#region Наборы
		#endregion
		#region Обратные ссылки
		#endregion
		#region Методы

		protected override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new MO_ATTACHMENT(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			return new MO_ATTACHMENT(this.DataName);
		}

#endregion
#region Сгенерированные методы доступа к полям и связям объекта
	#region Поля

		public GuidField MoAttachmentID { get { return (GuidField)(this.Fields[aMoAttachmentID]); } }
		public StringField ENP { get { return (StringField)(this.Fields[aENP]); } }
		public DateTimeField AttachmentDate { get { return (DateTimeField)(this.Fields[aAttachmentDate]); } }
		/// <summary>
		/// The getter casts the stored Value, so an unset link yields null and a Value of another
		/// type throws InvalidCastException. The setter does no check beyond the static F003_MO
		/// parameter type.
		/// </summary>
		public F003_MO MO { get { return (F003_MO)(this.Fields[pMO].Value); } set { this.Fields[pMO].Value = value; } }
		/// <summary>
		/// With no apartment the object comes from BaseObject's static GetInstance, otherwise from
		/// the given Apartment. isNew defaults to true, so a bare call asks for a new object.
		/// </summary>
		public static MO_ATTACHMENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (MO_ATTACHMENT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (MO_ATTACHMENT)apartment.GetInstance(_Entity, isNew);
		}

		public static MO_ATTACHMENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (MO_ATTACHMENT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (MO_ATTACHMENT)apartment.GetInstance(_Entity, primaryKey);
		}

	#endregion
	#endregion	

	#region Шаги идентификации для полей и связей объекта

		public static readonly StepString siaMoAttachmentID = new StepString(aMoAttachmentID);
		public static readonly StepString siaENP = new StepString(aENP);
		public static readonly StepString siaAttachmentDate = new StepString(aAttachmentDate);
		public static readonly StepString sipMO = new StepString(pMO);
	#endregion
	}
}
