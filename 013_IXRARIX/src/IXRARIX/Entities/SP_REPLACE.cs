using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Replacement of a stored procedure: the name a caller asks for and the procedure run in its
	/// place; the server's SPReplaceHolder swaps the names.
	/// </summary>
	[Serializable]
	public class SP_REPLACE : IESDataObject
	{
		public const string aSPReplaceID = "SPReplaceID";
		public const string aOriginalSPName = "OriginalSPName";
		public const string aCurrentSPName = "CurrentSPName";
		public const string ObjectDescription = "Замена хранимой процедуры";
		public const string _Entity = "IES.SP_REPLACE";
		public const string EntityName = _Entity;

		public SP_REPLACE() : base(_Entity) { }
		protected SP_REPLACE(string DataName) : base(DataName) { }
		protected SP_REPLACE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected SP_REPLACE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) { return new SP_REPLACE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new SP_REPLACE(DataName); }

		public GuidField SPReplaceID { get { return (GuidField)Fields[aSPReplaceID]; } }
		/// <summary>Name of the procedure callers ask for.</summary>
		public StringField OriginalSPName { get { return (StringField)Fields[aOriginalSPName]; } }
		/// <summary>Name of the procedure run instead.</summary>
		public StringField CurrentSPName { get { return (StringField)Fields[aCurrentSPName]; } }

		public static readonly StepString siaOriginalSPName = new StepString(aOriginalSPName);
		public static readonly StepString siaCurrentSPName = new StepString(aCurrentSPName);

		public static SP_REPLACE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			return (SP_REPLACE)(apartment == null ? BaseObject.GetInstance(_Entity, isNew) : apartment.GetInstance(_Entity, isNew));
		}
	}
}
