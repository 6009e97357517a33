// Stand-in for the framework's entity RaldaVia.ATTRIBUTE_COPY_ENTITY (Тип объекта копирования атрибутов): an entity
// type whose copies are made as another, extended entity; only the attribute the project's code reads.
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class ATTRIBUTE_COPY_ENTITY : ENTITIES
	{
		public new const string ObjectDescription = "Тип объекта копирования атрибутов";
		public new const string _Entity = "RaldaVia.ATTRIBUTE_COPY_ENTITY";

		public ATTRIBUTE_COPY_ENTITY() : base(_Entity) { }
		protected ATTRIBUTE_COPY_ENTITY(string DataName) : base(DataName) { }
		protected ATTRIBUTE_COPY_ENTITY(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ATTRIBUTE_COPY_ENTITY(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ATTRIBUTE_COPY_ENTITY(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ATTRIBUTE_COPY_ENTITY(DataName); }

		public const string pExtendedResultEntity = "ExtendedResultEntity";
		public static readonly StepString siaExtendedResultEntity = new StepString(pExtendedResultEntity);

		/// <summary>The entity the copies are made as.</summary>
		public ENTITIES ExtendedResultEntity { get { return (ENTITIES)Fields[pExtendedResultEntity].Value; } set { Fields[pExtendedResultEntity].Value = value; } }
	}
}
