/*
 * Typed wrapper for "IES.V002_PROFILE" with getters for the id, name, validity dates and regional
 * fields. Each getter fetches a column by name through FieldAccessor and casts it to its value
 * type. Construction, copying and the Open/OpenByKey session split follow the same shape as the
 * other entity classes here. The profile has no setters and no parent, child or collection fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using RaldaVia.SDProcessing;

namespace Profiles
{
	/// <summary>
	/// .NET Entity strictly typed class for SD Table 'V002_PROFILE'
	/// </summary>
	[Serializable]
	public class Profile : Common.Data.PersistentObjectBase
	{
		#region Constructors
		/// <summary>
		/// The data name is repeated in Open and OpenByKey, so keep the literals equal.
		/// </summary>
		public Profile() : base("IES.V002_PROFILE") { }
		protected Profile(string DataName) : base(DataName) { }
		protected Profile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// The deserialization path passes SerializationInfo and StreamingContext straight to the
		/// base.
		/// </summary>
		protected Profile(SerializationInfo info, StreamingContext context): base(info, context) {}
		/// <summary>
		/// Returning Profile here lets the casts in Open and OpenByKey accept instances created
		/// through this override.
		/// </summary>
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new Profile(f, s, ap); }
		protected override EntityModels.EntityInstance CreateCopy() { return new Profile(Runtime2.EntityHelper.osj(this)); }

		#endregion
		#region Fields

		/// <summary>
		/// ProfileId reads column "IDPR" as a CodeValue. ProfileIdDef holds the same short column
		/// name.
		/// </summary>
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetProfileId() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDPR"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetProfileName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PRNAME"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetProfileDateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetProfileDateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// The regional code is a TextValue, not a CodeValue like the profile's own id.
		/// </summary>
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetRegionalCode() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalCode"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetRegionalName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RegionalName"); }

		#endregion
		#region Loading

		/// <summary>
		/// Without a session, EntityFactory serves the request; with one, EntityLoader does. The
		/// flag is forwarded unchanged either way.
		/// </summary>
		public static Profile Open(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Profile)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V002_PROFILE", f);
			return (Profile)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V002_PROFILE", f);
		}
		/// <summary>
		/// Key lookup uses EntityCreator with no session and EntityFinder with a session. A result
		/// that is not a Profile throws on the cast.
		/// </summary>
		public static Profile OpenByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (Profile)Runtime2.EntityCreator.osz("IES.V002_PROFILE", f);
			return (Profile)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V002_PROFILE", f);
		}
		#endregion
		#region Field names
		/// <summary>
		/// Column descriptors, each of which must match the string in its getter.
		/// </summary>
		public static FieldNames.FieldName ProfileIdDef = new FieldNames.FieldName("IDPR");
		public static FieldNames.FieldName ProfileNameDef = new FieldNames.FieldName("PRNAME");
		public static FieldNames.FieldName ProfileDateBeginDef = new FieldNames.FieldName("DATEBEG");
		public static FieldNames.FieldName ProfileDateEndDef = new FieldNames.FieldName("DATEEND");
		public static FieldNames.FieldName RegionalCodeDef = new FieldNames.FieldName("RegionalCode");
		public static FieldNames.FieldName RegionalNameDef = new FieldNames.FieldName("RegionalName");

		#endregion
	}
}
