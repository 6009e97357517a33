/*
 * Defines a serializable entity type that exposes three named fields of a stored record, each as a
 * typed property over the base class's Fields collection. Its static factories create or load
 * instances by entity name, through a given Apartment or through BaseObject when none is given.
 * The KernelGetObject overrides let the base class make new objects of this concrete type.
 */
namespace IXRARIX.Entities
{
	using System;
	using System.Runtime.Serialization;
	using GEst.Common;
	// --->>>ExtDefinationUsedNameSpaces
	// <<<---ExtDefinationUsedNameSpaces
		
	[Serializable]
	public class M003_PROFILE : IESDataObject, IFederalDictionary
	{
		/// <summary>
		/// These names are the keys used by the typed properties below and by the matching
		/// StepString objects, so renaming one changes both lookups.
		/// </summary>
		public const string aM003ProfileID = "M003ProfileID";
		public const string aID = "ID";
		public const string aPROFILE = "PROFILE";

		#region Extension methods
		public static readonly GEst.Expression.StepString siaM003ProfileID = new GEst.Expression.StepString(aM003ProfileID);
		public static readonly GEst.Expression.StepString siaID = new GEst.Expression.StepString(aID);
		public static readonly GEst.Expression.StepString siaPROFILE = new GEst.Expression.StepString(aPROFILE);
		#endregion
			
		#region Constructor
		public M003_PROFILE() : base(_Entity) { }
		protected M003_PROFILE(string DataName) : base(DataName) { }
		protected M003_PROFILE(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected M003_PROFILE(SerializationInfo info, StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Both overrides return this concrete type, one from a description, apartment and key, the
		/// other from the current DataName.
		/// </summary>
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
		{ return new M003_PROFILE(od, apartment, pkValue); }
		protected override BaseObject KernelGetObject() { return new M003_PROFILE(this.DataName); }
		#endregion		
		#region Properties
		/// <summary>
		/// Each getter casts the stored field, so a field of another type under that key throws
		/// InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.GuidField M003ProfileID {get { return ((GEst.Common.Fields.GuidField)this.Fields[aM003ProfileID]);}}
		public GEst.Common.Fields.IntField ID {get { return ((GEst.Common.Fields.IntField)this.Fields[aID]);}}
		public GEst.Common.Fields.StringField PROFILE {get { return ((GEst.Common.Fields.StringField)this.Fields[aPROFILE]);}}
		#endregion
		#region Custom Properties
		#endregion
		#region Utility Members
		public const string ObjectDescription = "Профили медицинской помощи"; 
		public const string _Entity = "IES.M003_PROFILE";
		#endregion
			
		#region static v1
		public static M003_PROFILE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			// With no apartment the static BaseObject lookup is used, otherwise the apartment
			// resolves the entity name.
			if (apartment == null)
				return (M003_PROFILE)BaseObject.GetInstance(_Entity, isNew);
			else
				return (M003_PROFILE)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// A key whose static type is bool binds to the isNew overload instead of this one.
		/// </summary>
		public static M003_PROFILE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (M003_PROFILE)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (M003_PROFILE)apartment.GetInstance(_Entity, primaryKey);
		}
			
		#endregion
			
		#region Class-ExtDefinationCommon
		#endregion
		#region Instance-ExtDefinationEntityBag
		#endregion
		#region ExtDefinationEntityMethod
		#endregion

		#region ExtDefinationEntityEvent
		#endregion
	}
}
