using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Тип контакта (joined from the other version's Dictionaries/Contacts)
	/// </summary>
	[Serializable]
	public class CONTACT_TYPE : IESDataObject
	{
		public const string aContactTypeID = "ContactTypeID";
		public const string aName = "Name";
		public const string aFullName = "FullName";

		public const string ObjectDescription = @"Тип контакта";
		public const string _Entity = "IES.CONTACT_TYPE";

		public CONTACT_TYPE() : base(_Entity) { }
		protected CONTACT_TYPE(string DataName) : base(DataName) { }
		protected CONTACT_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CONTACT_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new CONTACT_TYPE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new CONTACT_TYPE(DataName); }

		public GuidField ContactTypeID => (GuidField)Fields[aContactTypeID];
		public StringField Name => (StringField)Fields[aName];
		public StringField FullName => (StringField)Fields[aFullName];

		public static readonly StepString siaContactTypeID = new StepString(aContactTypeID);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaFullName = new StepString(aFullName);

		public static CONTACT_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (CONTACT_TYPE)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static CONTACT_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (CONTACT_TYPE)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
