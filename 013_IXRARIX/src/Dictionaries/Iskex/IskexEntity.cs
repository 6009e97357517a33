/*
 * Maps records stored under the data name "IES.R010_ISKEX" onto a typed class derived from
 * Common.Data.PersistentObjectBase. Each getter passes the instance to Runtime2.EntityAccess.phc,
 * asks Runtime2.FieldAccessor for a column by its string name, and casts the result to a typed
 * value. The static FieldName constants hold the same column names, for callers that refer to
 * fields by name rather than through the getters. Load and LoadByKey choose a session-bound or a
 * session-free runtime call and cast whatever comes back to this class.
 */
namespace Dictionaries.Iskex {
    	
	/// <summary>
	/// The attribute works together with the protected SerializationInfo constructor so that
	/// instances can pass through .NET runtime serialization.
	/// </summary>
	[System.Serializable]
	public class IskexEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// The data name given here must stay identical to the literal used in Load and LoadByKey,
		/// so that new and loaded instances target the same data name.
		/// </summary>
		public IskexEntity() : base("IES.R010_ISKEX"){}  
		protected IskexEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// Called only by the factory override below, to build an instance bound to a definition, a
		/// session and a primary key value.
		/// </summary>
		protected IskexEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected IskexEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Overrides the base factory hook so that any instance the base class creates from a
		/// definition, a session and a key is an IskexEntity rather than a base-typed object.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new IskexEntity(definition, session, pkValue); }
		/// <summary>
		/// The only one-argument constructor takes a string, so the value returned by
		/// Runtime2.EntityHelper.osj(this) becomes the new instance's data name.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new IskexEntity(Runtime2.EntityHelper.osj(this)); }

		///<summary>Primarni kljuc</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kod"); }
		///<summary>Opis</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Opis"); }
		/// <summary>
		/// Reads the column "DATEBEG". As with every getter here, the explicit cast throws
		/// InvalidCastException if the runtime hands back another value type, and the literal must
		/// match DateBeginField.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		/// <summary>
		/// Reads "DATEEND" through the same accessor path as DateBegin.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// With no session, the data name and the fetch flag go to Runtime2.EntityFactory. With a
		/// session, the session goes first to Runtime2.EntityLoader. Either result is cast to
		/// IskexEntity, so a mismatched type throws.
		/// </summary>
		public static IskexEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (IskexEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.R010_ISKEX", fetch); return (IskexEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.R010_ISKEX", fetch); }
		/// <summary>
		/// Uses the same session split as Load: without a session the key goes to
		/// Runtime2.EntityCreator.osz, with one to Runtime2.EntityFinder. The key is typed as
		/// object, so nothing checks its type at this point.
		/// </summary>
		public static IskexEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (IskexEntity)Runtime2.EntityCreator.osz("IES.R010_ISKEX", key); return (IskexEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.R010_ISKEX", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("Kod");
		///<summary>Opis</summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Opis");
		/// <summary>
		/// Holds the same column name as the DateBegin getter, so rename both together.
		/// </summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
		/// <summary>
		/// Pairs with the DateEnd getter in the same way.
		/// </summary>
		public static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
	}

}
