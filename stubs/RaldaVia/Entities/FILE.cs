// Stand-in for the framework's entity RaldaVia.FILE (Файл): only the attributes the project's code reads.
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
	public partial class FILE : RaldaViaDataObject
	{
		public const string ObjectDescription = "Файл";
		public const string _Entity = "RaldaVia.FILE";

		public FILE() : base(_Entity) { }
		protected FILE(string DataName) : base(DataName) { }
		protected FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new FILE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new FILE(DataName); }

		public const string aFileID = "FileID";
		public static readonly StepString siaFileID = new StepString("FileID");
		public GuidField FileID { get { return (GuidField)Fields[aFileID]; } }
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString("Name");
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public const string aContent = "Content";
		public static readonly StepString siaContent = new StepString("Content");
		public BinaryField Content { get { return (BinaryField)Fields[aContent]; } }
		public const string chFileNameForm = "FileNameForm";
		public static readonly StepString sichFileNameForm = new StepString("FileNameForm");
		public ChoiceField FileNameForm { get { return (ChoiceField)Fields[chFileNameForm]; } }
		public const string cAttachedFiles = "AttachedFiles";
		public static readonly StepString sicAttachedFiles = new StepString("AttachedFiles");
		public ChildList AttachedFiles { get { return (ChildList)Fields[cAttachedFiles]; } }

		public static FILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (FILE)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static FILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (FILE)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
