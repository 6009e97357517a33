/*
 * Wraps a stored e-mail record as typed field accessors over the inherited Fields collection:
 * subject, body, address, forwarding date and a link to an integration queue. It also exposes the
 * same data as plain values through the IEmailNotify interface. Each column has a StepString path
 * for addressing it elsewhere and a const string that the properties use as the Fields key, so
 * both spellings must stay identical. The KernelGetObject overrides let the framework construct
 * this type, and GetInstance casts the result back to it.
 */
using System;
using System.Runtime.Serialization;

using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst;
using GEst.Description;
using GEst.Attributes;

namespace IXRARIX.Entities
{
	[IObjectDescriptionClass]
	[Serializable]
	[IEntityAttribute("EMAIL_NOTIFY")]
	public class EMAIL_NOTIFY : IESDataObject, RaldaVia.Entities.IEmailNotify
	{
		// Поля
		public static readonly StepString siaEmailNotifyID = new StepString("EmailNotifyID");
		public static readonly StepString siaSubject = new StepString("Subject");
		public static readonly StepString siaBody = new StepString("Body");
		public static readonly StepString siaEmailAddress = new StepString("EmailAddress");
		public static readonly StepString siaForwardDate = new StepString("ForwardDate");
		
		// Внешние ключи
		public static readonly StepString sipIntegrationQueue = new StepString("IntegrationQueue");
		
		public const string aEmailNotifyID = "EmailNotifyID";
		public const string aSubject = "Subject";
		public const string aBody = "Body";
		public const string aEmailAddress = "EmailAddress";
		public const string aForwardDate = "ForwardDate";
		public const string pIntegrationQueue = "IntegrationQueue";
		public const String ObjectDescription = "Рассылка по электорной почте";
		public const String _Entity = "IES.EMAIL_NOTIFY";
		
		public EMAIL_NOTIFY ()
			: base (_Entity)
		{
		}
		
		protected EMAIL_NOTIFY(String DataName)
			: base (DataName)
		{		
		}

		protected EMAIL_NOTIFY(IObjectDescription od, Apartment apartment, Object pkValue)
			: base(od, apartment, pkValue)
		{
    	}
    	
		protected EMAIL_NOTIFY(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, Object pkValue)
		{
		    return new EMAIL_NOTIFY(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
		    return new EMAIL_NOTIFY(DataName);
		}
		
		#region Свойства		
		public GuidField EmailNotifyID => (GuidField)Fields[aEmailNotifyID];
		public StringField Subject => (StringField)Fields[aSubject];
		public StringField Body => (StringField)Fields[aBody];
		public StringField EmailAddress => (StringField)Fields[aEmailAddress];
		public DateTimeField ForwardDate => (DateTimeField)Fields[aForwardDate];
		/// <summary>
		/// The stored value is cast to INTEGRATION_QUEUE, so a linked object of another type throws
		/// InvalidCastException on read, while null passes through the cast unchanged.
		/// </summary>
		public INTEGRATION_QUEUE IntegrationQueue
		{
			get { return (INTEGRATION_QUEUE) Fields[pIntegrationQueue].Value; }
			set { Fields[pIntegrationQueue].Value = value; }
		}
		/// <summary>
		/// These explicit interface members avoid a clash with the public properties of the same
		/// names, which return field objects. Here the fields' Value is returned instead.
		/// </summary>
		string RaldaVia.Entities.IEmailNotify.Body => Body.Value;

		string RaldaVia.Entities.IEmailNotify.Subject => Subject.Value;

		DateTime RaldaVia.Entities.IEmailNotify.ForwardDate => ForwardDate.Value;

		string RaldaVia.Entities.IEmailNotify.EmailAddress => EmailAddress.Value;


		#endregion
		
		#region Статические методы		
		public static new EMAIL_NOTIFY GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			    return (EMAIL_NOTIFY)GetInstance(_Entity, isNew);
			else
			    return (EMAIL_NOTIFY)apartment.GetInstance(_Entity, isNew);
		}
		
		/// <summary>
		/// Any non-bool argument, for example a Guid key, picks this overload. A null apartment
		/// falls back to the inherited static lookup.
		/// </summary>
		public static new EMAIL_NOTIFY GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			    return (EMAIL_NOTIFY)GetInstance(_Entity, primaryKey);
			else
			    return (EMAIL_NOTIFY)apartment.GetInstance(_Entity, primaryKey);
		}		
		#endregion
    }
}
