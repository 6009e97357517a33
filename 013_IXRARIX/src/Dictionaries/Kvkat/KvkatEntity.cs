/*
 * Binds records under the data name "IES.R011_KVKAT" to a typed entity class built on
 * Common.Data.PersistentObjectBase. The code, description and two date getters each fetch a column
 * by its literal name through Runtime2.FieldAccessor and cast it to a specific value type.
 * Matching FieldName constants expose the same literals for name-based access. The static loaders
 * send the data name either to a session-free runtime path or to a session-bound one, depending on
 * whether a session is supplied.
 */
namespace Dictionaries.Kvkat {
    	
	/// <summary>
	/// Serializable, paired with the SerializationInfo constructor below, which runtime
	/// serialization calls when rebuilding an instance.
	/// </summary>
	[System.Serializable]
	public class KvkatEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// Keep this literal in step with the one repeated in Load and LoadByKey, or construction
		/// and loading will name different data.
		/// </summary>
		public KvkatEntity() : base("IES.R011_KVKAT"){}  
		/// <summary>
		/// Lets a derived class supply its own data name instead of "IES.R011_KVKAT"; the
		/// clone-style override below also routes through it.
		/// </summary>
		protected KvkatEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// Target of the factory override that follows; the parameters are passed straight to the
		/// base class unchanged.
		/// </summary>
		protected KvkatEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected KvkatEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Without this override, instances the base creates from a definition, a session and a key
		/// would not be KvkatEntity, and the casts in the loaders could fail.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new KvkatEntity(definition, session, pkValue); }
		/// <summary>
		/// Builds a fresh instance whose data name is the string Runtime2.EntityHelper.osj derives
		/// from this one.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new KvkatEntity(Runtime2.EntityHelper.osj(this)); }

		///<summary>Primarni kljuc</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kod"); }
		///<summary>Opis</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Opis"); }
		/// <summary>
		/// Returns the "DATEBEG" column cast to DateValue. A stored value of another type throws
		/// InvalidCastException instead of yielding null.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		/// <summary>
		/// Same pattern for "DATEEND"; its name must agree with DateEndField.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// A null session means the session-free Runtime2.EntityFactory call. Otherwise
		/// Runtime2.EntityLoader receives the session, the data name and fetch, which defaults to
		/// true.
		/// </summary>
		public static KvkatEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (KvkatEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.R011_KVKAT", fetch); return (KvkatEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.R011_KVKAT", fetch); }
		/// <summary>
		/// Looks up a single record by key, through Runtime2.EntityCreator.osz when no session is
		/// given or Runtime2.EntityFinder when one is, and casts the result to KvkatEntity.
		/// </summary>
		public static KvkatEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (KvkatEntity)Runtime2.EntityCreator.osz("IES.R011_KVKAT", key); return (KvkatEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.R011_KVKAT", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("Kod");
		///<summary>Opis</summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Opis");
		/// <summary>
		/// Carries the column name "DATEBEG" used by DateBegin.
		/// </summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
		/// <summary>
		/// Carries "DATEEND", which DateEnd also reads.
		/// </summary>
		public static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
	}

}
