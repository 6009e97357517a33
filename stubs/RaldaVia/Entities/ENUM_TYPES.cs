// Stand-in for the framework's entity RaldaVia.ENUM_TYPES (Тип перечисления) with its values (RaldaVia.ENUMS), and
// the framework's holder of the enum types by name (GEst.Entities.BaseEnumHolder.CurrentHolder[name]).
using System;
using System.Linq;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace RaldaVia.Entities
{
	[Serializable]
	public partial class ENUM_TYPES : RaldaViaDataObject
	{
		public const string ObjectDescription = "Тип перечисления";
		public const string _Entity = "RaldaVia.ENUM_TYPES";

		public ENUM_TYPES() : base(_Entity) { }
		protected ENUM_TYPES(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ENUM_TYPES(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new ENUM_TYPES(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new ENUM_TYPES(); }

		public const string aEnumTypeID = "EnumTypeID";
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		public const string aDescription = "Description";
		public const string cENUMS = "ENUMS";

		public IntField EnumTypeID { get { return (IntField)Fields[aEnumTypeID]; } }
		public StringField Name { get { return (StringField)Fields[aName]; } }
		public StringField Description { get { return (StringField)Fields[aDescription]; } }
		public ChildList TYPES_OF_ENUM { get { return (ChildList)Fields[cENUMS]; } }
	}

	public partial class ENUMS
	{
		public const string pEnumType = "EnumType";

		public ENUM_TYPES EnumType { get { return (ENUM_TYPES)Fields[pEnumType].Value; } set { Fields[pEnumType].Value = value; } }
	}
}

namespace GEst.Entities
{
	using RaldaVia.Entities;

	public partial class BaseEnumHolder
	{
		public static BaseEnumHolder CurrentHolder { get; } = new BaseEnumHolder();

		/// <summary>The stored enum type of the name (null when there is none).</summary>
		public ENUM_TYPES this[string name]
		{
			get { return (ENUM_TYPES)new Query(ENUM_TYPES._Entity) { Condition = new Criterion(ENUM_TYPES.siaName, new ConstOperand(name)) }.Run().FirstOrDefault(); }
		}
	}
}
