/*
 * Binds a typed entity class to the data object "IES.V003_LICENSING_WORKS" and exposes its columns
 * as typed getters, plus a parent link and a child collection, so that records can be walked as a
 * hierarchy of LicensingWork instances. Every getter hands the instance, through
 * Runtime2.EntityAccess.phc, and a column name to the same FieldAccessor call, then casts the
 * returned object to the declared value type. Static Open and OpenByKey use session-less runtime
 * calls when no session is given and session-bound calls otherwise. The column strings in the
 * getters, in SetParent and in the FieldName fields must stay identical so that both routes reach
 * the same column.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using RaldaVia.SDProcessing;

namespace Licensing4
{
	/// <summary>
	/// .NET Entity strictly typed class for SD Table 'V003_LICENSING_WORKS'
	/// </summary>
	[Serializable]
	public class LicensingWork : Common.Data.PersistentObjectBase
	{
		#region Constructors
		/// <summary>
		/// The parameterless constructor fixes the data name. The same literal appears again in
		/// Open and OpenByKey, so renaming it means changing all five places.
		/// </summary>
		public LicensingWork() : base("IES.V003_LICENSING_WORKS") { }
		/// <summary>
		/// Lets a derived class bind these same columns to another data name. CreateCopy also
		/// builds its copy through this constructor.
		/// </summary>
		protected LicensingWork(string DataName) : base(DataName) { }
		/// <summary>
		/// Record-based constructor used by CreateFromRecord below. It forwards the definition,
		/// session and primary-key value unchanged.
		/// </summary>
		protected LicensingWork(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected LicensingWork(SerializationInfo info, StreamingContext context): base(info, context) {}
		/// <summary>
		/// Returning LicensingWork here, not a base type, is what lets the casts in GetParent, Open
		/// and OpenByKey succeed when the runtime builds instances through this override.
		/// </summary>
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new LicensingWork(f, s, ap); }
		/// <summary>
		/// The copy is made through the one-argument string constructor, with the value from
		/// EntityHelper.osj(this) as its DataName. Nothing in this class copies field values
		/// itself.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() { return new LicensingWork(Runtime2.EntityHelper.osj(this)); }

		#endregion
		#region Fields

		/// <summary>
		/// Like every getter here, the cast throws InvalidCastException if the accessor returns an
		/// object of another type. A null result passes through as null.
		/// </summary>
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetLeftIndex() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LeftIndex"); }
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetRightIndex() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "RightIndex"); }
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetTreeLevel() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "TreeLevel"); }
		/// <summary>
		/// The C# name differs from the column: LicenseId reads "IDLIC", the same string
		/// LicenseIdDef holds.
		/// </summary>
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetLicenseId() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IDLIC"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetLicenseName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "LICNAME"); }
		/// <summary>
		/// Begin and end dates are separate DateValue columns. Nothing in this class checks that
		/// DATEBEG precedes DATEEND.
		/// </summary>
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetLicenseDateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetLicenseDateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		[SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue GetPrimary() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "PRIM"); }
		[SpecialName]
		public LicensingWork GetParent()
		{
			// Unlike the scalar getters, which cast the accessor result directly, this passes the
			// raw "ParentID" field object through ValueConverter.ovy before the cast.
			return (LicensingWork)Runtime2.ValueConverter.ovy(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ParentID"));
		}
		[SpecialName]
		public void SetParent(LicensingWork value)
		{
			// Reads and writes share the "ParentID" field object. The value is handed to
			// ValueWriter with no null or type check in this class.
			Runtime2.ValueWriter.d241e3c6622143849c6b468cb0d0662c(Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "ParentID"), value);
		}
		/// <summary>
		/// The child collection lives under its own name, "Children". This class does not tie it to
		/// ParentID, so any consistency between the two rests on the runtime.
		/// </summary>
		[SpecialName]
		public __nef40760483bc017dbaefce9e.EntityCollection GetChildren() { return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Children"); }

		#endregion
		#region Loading

		/// <summary>
		/// With no session the lookup goes through EntityFactory; otherwise it goes through
		/// EntityLoader with that session. The flag f, true by default, is passed unchanged on both
		/// paths.
		/// </summary>
		public static LicensingWork Open(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (LicensingWork)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V003_LICENSING_WORKS", f);
			return (LicensingWork)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V003_LICENSING_WORKS", f);
		}
		/// <summary>
		/// Same session split as Open, with the key f passed as an object. The result is cast to
		/// LicensingWork, so a null return stays null while an object of another type throws.
		/// </summary>
		public static LicensingWork OpenByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (LicensingWork)Runtime2.EntityCreator.osz("IES.V003_LICENSING_WORKS", f);
			return (LicensingWork)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V003_LICENSING_WORKS", f);
		}
		#endregion
		#region Field names
		/// <summary>
		/// Public static name descriptors for the columns. Each string matches the one used by the
		/// corresponding getter.
		/// </summary>
		public static FieldNames.FieldName LeftIndexDef = new FieldNames.FieldName("LeftIndex");
		public static FieldNames.FieldName RightIndexDef = new FieldNames.FieldName("RightIndex");
		public static FieldNames.FieldName TreeLevelDef = new FieldNames.FieldName("TreeLevel");
		public static FieldNames.FieldName LicenseIdDef = new FieldNames.FieldName("IDLIC");
		public static FieldNames.FieldName LicenseNameDef = new FieldNames.FieldName("LICNAME");
		public static FieldNames.FieldName LicenseDateBeginDef = new FieldNames.FieldName("DATEBEG");
		public static FieldNames.FieldName LicenseDateEndDef = new FieldNames.FieldName("DATEEND");
		public static FieldNames.FieldName PrimaryDef = new FieldNames.FieldName("PRIM");
		/// <summary>
		/// ParentIdDef names the column that SetParent writes and GetParent reads.
		/// </summary>
		public static FieldNames.FieldName ParentIdDef = new FieldNames.FieldName("ParentID");
		/// <summary>
		/// ChildrenDef pairs with GetChildren.
		/// </summary>
		public static FieldNames.FieldName ChildrenDef = new FieldNames.FieldName("Children");

		#endregion
	}
}
