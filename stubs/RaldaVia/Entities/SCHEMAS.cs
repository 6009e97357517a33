// Stand-in for the framework's entity RaldaVia.SCHEMAS (Схема): only the attributes the project's code reads.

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
	/// Схема
	/// </summary>
	[Serializable]
	public partial class SCHEMAS : RaldaViaDataObject
	{
		public const string aSchemaID = "SchemaID";
		public const string aName = "Name";

		public const string ObjectDescription = @"Схема";
		public const string _Entity = "RaldaVia.SCHEMAS";

		public SCHEMAS() : base(_Entity) { }
		protected SCHEMAS(string DataName) : base(DataName) { }
		protected SCHEMAS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected SCHEMAS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new SCHEMAS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new SCHEMAS(DataName); }

		public IntField SchemaID => (IntField)Fields[aSchemaID];
		public StringField Name => (StringField)Fields[aName];

		public static readonly StepString siaSchemaID = new StepString(aSchemaID);
		public static readonly StepString siaName = new StepString(aName);

		public static SCHEMAS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (SCHEMAS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static SCHEMAS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (SCHEMAS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
