/*
 * Presents records under the data name "IES.R009_ORPREX" as a typed entity with a code, a
 * description and begin and end dates. Every getter resolves its column by string through
 * Runtime2.FieldAccessor on the handle returned by Runtime2.EntityAccess.phc and casts it to a
 * value type. The FieldName constants repeat those column strings. The two static loaders branch
 * on whether a session is supplied and cast the runtime's result to this class.
 */
namespace Dictionaries.Orprex {
    	
	/// <summary>
	/// Serializable together with the protected SerializationInfo constructor, which runtime
	/// deserialization invokes.
	/// </summary>
	[System.Serializable]
	public class OrprexEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// The literal "IES.R009_ORPREX" appears here and in both loaders; a mismatch would make
		/// construction and loading use different data names.
		/// </summary>
		public OrprexEntity() : base("IES.R009_ORPREX"){}  
		/// <summary>
		/// Open to subclasses that need a data name other than the default.
		/// </summary>
		protected OrprexEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// Definition, session and key go straight to the base class; the factory override below
		/// calls this.
		/// </summary>
		protected OrprexEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected OrprexEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Returns OrprexEntity instances to the base class whenever it builds one from a
		/// definition, a session and a key, which keeps the loader casts valid.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new OrprexEntity(definition, session, pkValue); }
		/// <summary>
		/// Passes the string from Runtime2.EntityHelper.osj(this) to the data-name constructor to
		/// build a new instance.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new OrprexEntity(Runtime2.EntityHelper.osj(this)); }

		///<summary>Primarni kljuc</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kod"); }
		///<summary>Opis</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Opis"); }
		/// <summary>
		/// The start date is read from "DATEBEG"; a value of another type throws
		/// InvalidCastException at the cast.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		/// <summary>
		/// The end date is read from "DATEEND" the same way.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// The session decides the route: null goes to Runtime2.EntityFactory, and anything else
		/// goes to Runtime2.EntityLoader with the session first. The result is cast to OrprexEntity
		/// in both cases.
		/// </summary>
		public static OrprexEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (OrprexEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.R009_ORPREX", fetch); return (OrprexEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.R009_ORPREX", fetch); }
		/// <summary>
		/// The same branch applies for a key lookup, using Runtime2.EntityCreator.osz or
		/// Runtime2.EntityFinder, and the key is not type-checked here.
		/// </summary>
		public static OrprexEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (OrprexEntity)Runtime2.EntityCreator.osz("IES.R009_ORPREX", key); return (OrprexEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.R009_ORPREX", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("Kod");
		///<summary>Opis</summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Opis");
		/// <summary>
		/// Must equal the literal in DateBegin.
		/// </summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
		/// <summary>
		/// Must equal the literal in DateEnd.
		/// </summary>
		public static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
	}
}
