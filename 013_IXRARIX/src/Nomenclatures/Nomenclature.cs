/*
 * Maps the data object "IES.V001_NOMENCLATURE" to a typed class. Each getter passes the instance,
 * through Runtime2.EntityAccess.phc, and a column name to one FieldAccessor call, then casts the
 * result. The class has the same constructors, CreateFromRecord and CreateCopy overrides and
 * session-split Open and OpenByKey as the other entity classes, but no setters, so values are only
 * read through it. The "Mess" collection is its one collection field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using RaldaVia.SDProcessing;

namespace Nomenclatures
{
	/// <summary>
	/// .NET Entity strictly typed class for SD Table 'V001_NOMENCLATURE'
	/// </summary>
	[Serializable]
	public class Nomenclature : Common.Data.PersistentObjectBase
	{
		#region Constructors
		/// <summary>
		/// The data name literal here reappears in Open and OpenByKey, and all of them must agree.
		/// </summary>
		public Nomenclature() : base("IES.V001_NOMENCLATURE") { }
		protected Nomenclature(string DataName) : base(DataName) { }
		protected Nomenclature(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected Nomenclature(SerializationInfo info, StreamingContext context): base(info, context) {}
		/// <summary>
		/// Returns a Nomenclature so that the casts in Open and OpenByKey succeed for instances
		/// built through this override.
		/// </summary>
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition f, Domain.Session s, object ap) { return new Nomenclature(f, s, ap); }
		/// <summary>
		/// The copy is built through the DataName constructor, using the value from
		/// EntityHelper.osj(this).
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy() { return new Nomenclature(Runtime2.EntityHelper.osj(this)); }

		#endregion
		#region Fields

		/// <summary>
		/// The key column is typed as Types.IdValue, unlike the CodeValue keys of the other entity
		/// classes. If the runtime returns a different type, the cast throws InvalidCastException.
		/// </summary>
		[SpecialName]
		public Types.IdValue GetNomenclatureId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "NomenclatureID"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetCode() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Code"); }
		[SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue GetName() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Name"); }
		/// <summary>
		/// DATEBEG and DATEEND are column names shared with the other entity classes. Each class
		/// reads them from its own data object.
		/// </summary>
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetDateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		[SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue GetDateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// IsOperation comes back as a FlagValue wrapper, not a bool.
		/// </summary>
		[SpecialName]
		public __n3bc8671d28339bdca1440b46.FlagValue GetIsOperation() { return (__n3bc8671d28339bdca1440b46.FlagValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "IsOperation"); }
		/// <summary>
		/// Returns the "Mess" collection as an EntityCollection. This class does not fix its
		/// element type.
		/// </summary>
		[SpecialName]
		public __nef40760483bc017dbaefce9e.EntityCollection GetMess() { return (__nef40760483bc017dbaefce9e.EntityCollection)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Mess"); }

		#endregion
		#region Loading

		/// <summary>
		/// A null session goes through EntityFactory and any other session through EntityLoader.
		/// The flag f is forwarded unchanged.
		/// </summary>
		public static Nomenclature Open(bool f = true, Domain.Session s = null)
		{
			if (s == null)
				return (Nomenclature)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.V001_NOMENCLATURE", f);
			return (Nomenclature)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(s, "IES.V001_NOMENCLATURE", f);
		}
		/// <summary>
		/// Key lookup splits the same way: EntityCreator without a session, EntityFinder with one.
		/// </summary>
		public static Nomenclature OpenByKey(object f, Domain.Session s = null)
		{
			if (s == null)
				return (Nomenclature)Runtime2.EntityCreator.osz("IES.V001_NOMENCLATURE", f);
			return (Nomenclature)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(s, "IES.V001_NOMENCLATURE", f);
		}
		#endregion
		#region Field names
		/// <summary>
		/// Each descriptor string is the same as the one in its getter, so renaming a column means
		/// editing both.
		/// </summary>
		public static FieldNames.FieldName NomenclatureIdDef = new FieldNames.FieldName("NomenclatureID");
		public static FieldNames.FieldName CodeDef = new FieldNames.FieldName("Code");
		public static FieldNames.FieldName NameDef = new FieldNames.FieldName("Name");
		public static FieldNames.FieldName DateBeginDef = new FieldNames.FieldName("DATEBEG");
		public static FieldNames.FieldName DateEndDef = new FieldNames.FieldName("DATEEND");
		public static FieldNames.FieldName IsOperationDef = new FieldNames.FieldName("IsOperation");
		public static FieldNames.FieldName MessDef = new FieldNames.FieldName("Mess");

		#endregion
	}
}
