// Stand-in for the framework's entity RaldaVia.ENTITIES (Тип объекта): only the attributes the project's code reads.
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
	public partial class ENTITIES : RaldaViaDataObject
	{
		public const string ObjectDescription = "Тип объекта";
		public const string _Entity = "RaldaVia.ENTITIES";

		public ENTITIES() : base(_Entity) { }
		protected ENTITIES(string DataName) : base(DataName) { }
		protected ENTITIES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ENTITIES(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ENTITIES(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ENTITIES(DataName); }

		public const string aEntityID = "EntityID";
		public static readonly StepString siaEntityID = new StepString("EntityID");
		public IntField EntityID { get { return (IntField)Fields[aEntityID]; } }
		public const string aEntName = "EntName";
		public static readonly StepString siaEntName = new StepString("EntName");
		public StringField EntName { get { return (StringField)Fields[aEntName]; } }
		public const string aCaption = "Caption";
		public static readonly StepString siaCaption = new StepString("Caption");
		public StringField Caption { get { return (StringField)Fields[aCaption]; } }

		public static ENTITIES GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (ENTITIES)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static ENTITIES GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (ENTITIES)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
