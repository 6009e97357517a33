// Stand-in for the framework's entity RaldaVia.CONTACT (Контакт): only the attributes the project's code reads.

using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	/// <summary>
	/// Контакт
	/// </summary>
	[Serializable]
	public partial class CONTACT : RaldaViaDataObject
	{
		public const string aContactID = "ContactID";

		public const string ObjectDescription = @"Контакт";
		public const string _Entity = "RaldaVia.CONTACT";

		public CONTACT() : base(_Entity) { }
		protected CONTACT(string DataName) : base(DataName) { }
		protected CONTACT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CONTACT(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new CONTACT(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new CONTACT(DataName); }

		public GuidField ContactID => (GuidField)Fields[aContactID];

		public static readonly StepString siaContactID = new StepString(aContactID);

		public static CONTACT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (CONTACT)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static CONTACT GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (CONTACT)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
