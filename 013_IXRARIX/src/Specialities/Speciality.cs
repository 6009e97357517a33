/*
 * Typed wrapper for "IES.V004_SPECIALITY" with four columns: id, name, begin date and end date.
 * Each is fetched by name through FieldAccessor and cast to its value type, and this class has no
 * setter. Static Open and OpenByKey use session-less or session-bound runtime calls depending on
 * whether a session is given.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using RaldaVia.SDProcessing;

namespace Specialities
{
	/// <summary>
	/// .NET Entity strictly typed class for SD Table 'V004_SPECIALITY'
	/// </summary>
	[Serializable]
	public class Speciality : Common.Data.PersistentObjectBase
	{
		#region Constructors
		/// <summary>
		/// This data name literal must match the ones in Open and OpenByKey.
		/// </summary>
		public Speciality() : base("IES.V004_SPECIALITY") { }
		protected Speciality(string DataName) : base(DataName) { }
		protected Speciality(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected Speciality(SerializationInfo info, StreamingContext context): base(info, context) {}
		/// <summary>
		/// The Speciality return type keeps the casts in Open and OpenByKey valid for instances
		/// made here.
		/// </summary>
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new Speciality(f, s, ap); }
		/// <summary>
		/// The copy goes through the DataName constructor, using the value from
		/// EntityHelper.osj(this).
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() { return new Speciality(Runtime2.EntityHelper.osj(this)); }

		#endregion
		#region Fields

		/// <summary>
		/// The id column is "IDMSP", and GetMspId and MspIdDef both use that exact string.
		/// </summary>
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetMspId() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDMSP"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetMspName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "MSPNAME"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetSpecialityDateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetSpecialityDateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }

		#endregion
		#region Loading

		/// <summary>
		/// A null session routes the call to EntityFactory; otherwise EntityLoader receives the
		/// session.
		/// </summary>
		public static Speciality Open(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Speciality)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V004_SPECIALITY", f);
			return (Speciality)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V004_SPECIALITY", f);
		}
		/// <summary>
		/// Key lookup splits the same way, between EntityCreator and EntityFinder.
		/// </summary>
		public static Speciality OpenByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (Speciality)Runtime2.EntityCreator.osz("IES.V004_SPECIALITY", f);
			return (Speciality)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V004_SPECIALITY", f);
		}
		#endregion
		#region Field names
		/// <summary>
		/// These descriptors mirror the getter strings and must be renamed together with them.
		/// </summary>
		public static FieldNames.FieldName MspIdDef = new FieldNames.FieldName("IDMSP");
		public static FieldNames.FieldName MspNameDef = new FieldNames.FieldName("MSPNAME");
		public static FieldNames.FieldName SpecialityDateBeginDef = new FieldNames.FieldName("DATEBEG");
		public static FieldNames.FieldName SpecialityDateEndDef = new FieldNames.FieldName("DATEEND");

		#endregion
	}
}
