// Stand-in for the framework's entity RaldaVia.OBJECT_COPY_TEMPLATE (Шаблон копирования объекта): only the attributes the project's code reads.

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
	/// Шаблон копирования объекта
	/// </summary>
	[Serializable]
	public partial class OBJECT_COPY_TEMPLATE : RaldaViaDataObject
	{
		public const string aObjectCopyTemplateID = "ObjectCopyTemplateID";
		public const string pEntities = "Entities";
		public const string aCopyAttributes = "CopyAttributes";
		public const string aChildPath = "ChildPath";

		public const string ObjectDescription = @"Шаблон копирования объекта";
		public const string _Entity = "RaldaVia.OBJECT_COPY_TEMPLATE";

		public OBJECT_COPY_TEMPLATE() : base(_Entity) { }
		protected OBJECT_COPY_TEMPLATE(string DataName) : base(DataName) { }
		protected OBJECT_COPY_TEMPLATE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected OBJECT_COPY_TEMPLATE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new OBJECT_COPY_TEMPLATE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new OBJECT_COPY_TEMPLATE(DataName); }

		public GuidField ObjectCopyTemplateID => (GuidField)Fields[aObjectCopyTemplateID];
		public ENTITIES Entities { get { return (ENTITIES)Fields[pEntities].Value; } set { Fields[pEntities].Value = value; } }
		public StringField CopyAttributes => (StringField)Fields[aCopyAttributes];
		public StringField ChildPath => (StringField)Fields[aChildPath];

		public static readonly StepString siaObjectCopyTemplateID = new StepString(aObjectCopyTemplateID);
		public static readonly StepString sipEntities = new StepString(pEntities);
		public static readonly StepString siaCopyAttributes = new StepString(aCopyAttributes);
		public static readonly StepString siaChildPath = new StepString(aChildPath);

		public static OBJECT_COPY_TEMPLATE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (OBJECT_COPY_TEMPLATE)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static OBJECT_COPY_TEMPLATE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (OBJECT_COPY_TEMPLATE)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
