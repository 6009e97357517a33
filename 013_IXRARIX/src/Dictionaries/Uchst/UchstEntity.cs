/*
 * Exposes records under the data name "IES.R012_UCHST" as a typed entity carrying a code, a
 * description and a date range. Getters resolve each column by string through
 * Runtime2.FieldAccessor and cast the result, while FieldName constants carry the same strings for
 * name-based use. The start date here is stored as "DATEBEGIN", whereas the other dictionary
 * entities in this set use "DATEBEG". Load and LoadByKey pick the session-free or session-bound
 * runtime call and cast to this class.
 */
namespace Dictionaries.Uchst {
    	
	/// <summary>
	/// The serialization attribute pairs with the protected SerializationInfo constructor.
	/// </summary>
	[System.Serializable]
	public class UchstEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// This data name is duplicated in Load and LoadByKey, so keep all copies equal.
		/// </summary>
		public UchstEntity() : base("IES.R012_UCHST"){}  
		/// <summary>
		/// A protected entry point for subclasses with their own data name; the override below also
		/// uses it.
		/// </summary>
		protected UchstEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// The factory override calls this to bind a new instance to a definition, a session and a
		/// key.
		/// </summary>
		protected UchstEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected UchstEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Ensures the base class creates UchstEntity objects, which the casts in the static
		/// loaders rely on.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new UchstEntity(definition, session, pkValue); }
		/// <summary>
		/// The string returned by Runtime2.EntityHelper.osj(this) becomes the data name of the new
		/// instance.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new UchstEntity(Runtime2.EntityHelper.osj(this)); }

		///<summary>Primarni kljuc</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kod"); }
		///<summary>Opis</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Opis"); }
		///<summary>Datume pocetka aktivnosti statusa</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEGIN"); }
		/// <summary>
		/// Reads "DATEEND", the same end-date column name that the sibling entities use. The cast
		/// throws InvalidCastException if another value type is returned.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// For a null session the call goes to Runtime2.EntityFactory with the data name and fetch;
		/// otherwise it goes to Runtime2.EntityLoader with the session. Both results are cast to
		/// UchstEntity.
		/// </summary>
		public static UchstEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (UchstEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.R012_UCHST", fetch); return (UchstEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.R012_UCHST", fetch); }
		/// <summary>
		/// A key lookup splits the same way, between Runtime2.EntityCreator.osz and
		/// Runtime2.EntityFinder, and the object key is passed through unchecked.
		/// </summary>
		public static UchstEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (UchstEntity)Runtime2.EntityCreator.osz("IES.R012_UCHST", key); return (UchstEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.R012_UCHST", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("Kod");
		///<summary>Opis</summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Opis");
		///<summary>Datume pocetka aktivnosti statusa</summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEGIN");
		/// <summary>
		/// Shares "DATEEND" with the DateEnd getter, so rename them together.
		/// </summary>
		public static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
	}

}
