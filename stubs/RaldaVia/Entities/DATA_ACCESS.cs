// Stand-in for the framework's entity RaldaVia.DATA_ACCESS (Правило доступа к данным): only the attributes the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class DATA_ACCESS : RaldaViaDataObject
	{
		public const string ObjectDescription = "Правило доступа к данным";
		public const string _Entity = "RaldaVia.DATA_ACCESS";

		public DATA_ACCESS() : base(_Entity) { }
		protected DATA_ACCESS(string DataName) : base(DataName) { }
		protected DATA_ACCESS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected DATA_ACCESS(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new DATA_ACCESS(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new DATA_ACCESS(DataName); }

		public const string aDataAccessID = "DataAccessID";
		public const string aName = "Name";
		public const string aApplying = "Applying";
		public const string aFilter = "Filter";
		public const string pEntities = "Entities";
		public static readonly StepString siaDataAccessID = new StepString(aDataAccessID);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaApplying = new StepString(aApplying);
		public static readonly StepString siaFilter = new StepString(aFilter);
		public static readonly StepString sipEntities = new StepString(pEntities);

		public GuidField DataAccessID { get { return (GuidField)Fields[aDataAccessID]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		/// <summary>Where the rule applies (the framework's codes, stored as given).</summary>
		public IntField Applying { get { return (IntField)Fields[aApplying]; } }
		/// <summary>The rule's condition, as expression XML.</summary>
		public StringField Filter { get { return (StringField)Fields[aFilter]; } }
		public ENTITIES Entities { get { return (ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } }

		public static DATA_ACCESS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (DATA_ACCESS)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static DATA_ACCESS GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (DATA_ACCESS)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
