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
	/// Вид назначения (joined from the other version's Dictionaries/Destinations)
	/// </summary>
	[Serializable]
	public class DESTINATION_TYPE : IESDataObject
	{
		public const string aCode = "Code";
		public const string aName = "Name";

		public const string ObjectDescription = @"Вид назначения";
		public const string _Entity = "IES.DESTINATION_TYPE";

		public DESTINATION_TYPE() : base(_Entity) { }
		protected DESTINATION_TYPE(string DataName) : base(DataName) { }
		protected DESTINATION_TYPE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected DESTINATION_TYPE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new DESTINATION_TYPE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new DESTINATION_TYPE(DataName); }

		public IntField Code => (IntField)Fields[aCode];
		public StringField Name => (StringField)Fields[aName];

		public static readonly StepString siaCode = new StepString(aCode);
		public static readonly StepString siaName = new StepString(aName);

		public static DESTINATION_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (DESTINATION_TYPE)(apartment ?? Apartment.Root).GetInstance(_Entity, isNew);
		}

		public static DESTINATION_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			return (DESTINATION_TYPE)(apartment ?? Apartment.Root).GetInstance(_Entity, primaryKey);
		}
	}
}
