/*
 * Wraps one record of entity "IES.RAJONRT" with three typed accessors, an ID, a name and a code,
 * each casting the field stored under its name constant. It holds no references, child lists or
 * choice codes. Instances come from the GetInstance overloads or from KernelGetObject.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable]
	public class RAJONRT : IESDataObject
	{
		public new const string ObjectDescription = "Район региона";
		public new const string _Entity = "IES.RAJONRT";

		/// <summary>
		/// Uses the same literal as _Entity, and GetInstance relies on _Entity, so both must change
		/// together.
		/// </summary>
		public RAJONRT() : base("IES.RAJONRT")
		{
		}

		protected RAJONRT(string DataName) : base(DataName)
		{
		}

		protected RAJONRT(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}

		#region "Serialization support"
		protected RAJONRT(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}
		#endregion //"Serialization support"

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new RAJONRT(od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject()
		{
			return new RAJONRT(DataName);
		}

		/// <summary>
		/// GuidField cast; a field of another class stored under RajonrtID throws
		/// InvalidCastException.
		/// </summary>
		public GuidField RajonrtID => (GuidField)Fields[aRajonrtID];
		public const string aRajonrtID = "RajonrtID";

		public StringField Name => (StringField)Fields[aName];
		public const string aName = "Name";

		public StringField Code => (StringField)Fields[aCode];
		public const string aCode = "Code";
		public static RAJONRT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (RAJONRT)BaseObject.GetInstance(_Entity, isNew);
			else
				return (RAJONRT)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// A bool argument binds to the isNew overload, so only non-bool keys reach this method.
		/// </summary>
		public static RAJONRT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (RAJONRT)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (RAJONRT)apartment.GetInstance(_Entity, primaryKey);
		}


		/// <summary>
		/// Each StepString's text equals the matching name constant above.
		/// </summary>
		public static readonly StepString siaRajonrtID = new StepString("RajonrtID");
		public static readonly StepString siaName = new StepString("Name");
		public static readonly StepString siaCode = new StepString("Code");


	}
}
