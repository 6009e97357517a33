// Stand-in for the framework's entity RaldaVia.ENUMS (Значение перечисления): only the attributes the project's code reads.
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
	public partial class ENUMS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Значение перечисления";
		public const string _Entity = "RaldaVia.ENUMS";

		public ENUMS() : base(_Entity) { }
		protected ENUMS(string DataName) : base(DataName) { }
		protected ENUMS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ENUMS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ENUMS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ENUMS(DataName); }

		public const string aEnumID = "EnumID";
		public static readonly StepString siaEnumID = new StepString("EnumID");
		public IntField EnumID { get { return (IntField)Fields[aEnumID]; } }
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString("Name");
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public const string aValue = "Value";
		public static readonly StepString siaValue = new StepString("Value");
		public IntField Value { get { return (IntField)Fields[aValue]; } }

		public static ENUMS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (ENUMS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static ENUMS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (ENUMS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
