// Stand-in for the framework's entity RaldaVia.CHANGESET (Набор изменений): only the attributes the project's code reads.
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
	public partial class CHANGESET : RaldaViaDataObject
	{
		public const string ObjectDescription = "Набор изменений";
		public const string _Entity = "RaldaVia.CHANGESET";

		public CHANGESET() : base(_Entity) { }
		protected CHANGESET(string DataName) : base(DataName) { }
		protected CHANGESET(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CHANGESET(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new CHANGESET(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new CHANGESET(DataName); }

		public const string aChangesetID = "ChangesetID";
		public static readonly StepString siaChangesetID = new StepString("ChangesetID");
		public GuidField ChangesetID { get { return (GuidField)Fields[aChangesetID]; } }
		public const string aDate = "Date";
		public static readonly StepString siaDate = new StepString("Date");
		public DateTimeField Date { get { return (DateTimeField)Fields[aDate]; } }
		public const string aUserName = "UserName";
		public static readonly StepString siaUserName = new StepString("UserName");
		public StringField UserName { get { return (StringField)Fields[aUserName]; } }

		public static CHANGESET GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (CHANGESET)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static CHANGESET GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (CHANGESET)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
