// Stand-in for the framework's entity RaldaVia.EMAIL_ADDRESS (Адрес электронной почты) and the contact's list
// of them (RaldaVia.CONTACT.EmailAddresss): only the attributes the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class EMAIL_ADDRESS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Адрес электронной почты";
		public const string _Entity = "RaldaVia.EMAIL_ADDRESS";

		public EMAIL_ADDRESS() : base(_Entity) { }
		protected EMAIL_ADDRESS(string DataName) : base(DataName) { }
		protected EMAIL_ADDRESS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected EMAIL_ADDRESS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new EMAIL_ADDRESS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new EMAIL_ADDRESS(DataName); }

		public const string aEmailAddressID = "EmailAddressID";
		public const string aEMail = "EMail";
		public const string pContact = "Contact";
		public static readonly StepString siaEmailAddressID = new StepString(aEmailAddressID);
		public static readonly StepString siaEMail = new StepString(aEMail);
		public static readonly StepString sipContact = new StepString(pContact);

		public GuidField EmailAddressID { get { return (GuidField)Fields[aEmailAddressID]; } }
		public StringField EMail { get { return (StringField)Fields[aEMail]; } }
		public CONTACT Contact { get { return (CONTACT)Fields[pContact].Value; } set { Fields[pContact].Value = value; } }

		public static EMAIL_ADDRESS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (EMAIL_ADDRESS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}
	}

	public partial class CONTACT
	{
		public const string cEmailAddresss = "EmailAddresss";
		public static readonly StepString sicEmailAddresss = new StepString(cEmailAddresss);

		public ChildList EmailAddresss { get { return (ChildList)Fields[cEmailAddresss]; } }
	}
}
