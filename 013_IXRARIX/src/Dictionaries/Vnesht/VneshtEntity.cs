/*
 * Maps records under the data name "IES.R013_VNESHT" onto a typed entity. Unlike the other
 * dictionary entities, it has a separate record identifier column, "R013VneshtID", marked as the
 * primary key, and the code is an ordinary column. Each getter fetches its column by string
 * through Runtime2.FieldAccessor and casts it to a value type. Matching FieldName constants repeat
 * the same strings. The static loaders use a session-free runtime call when no session is given
 * and a session-bound one otherwise.
 */
namespace Dictionaries.Vnesht {
    	
	/// <summary>
	/// Serializable, with the protected SerializationInfo constructor as its deserialization entry
	/// point.
	/// </summary>
	[System.Serializable]
	public class VneshtEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// Load and LoadByKey repeat this data name, so the three literals must agree.
		/// </summary>
		public VneshtEntity() : base("IES.R013_VNESHT"){}  
		/// <summary>
		/// Subclasses can pass their own data name through this constructor.
		/// </summary>
		protected VneshtEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// The factory override uses this to tie an instance to a definition, a session and a key
		/// value, such as an identifier from "R013VneshtID".
		/// </summary>
		protected VneshtEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected VneshtEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Makes base-class instance creation yield VneshtEntity objects, so the casts in the
		/// loaders succeed.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new VneshtEntity(definition, session, pkValue); }
		/// <summary>
		/// Creates a new instance whose data name is the string Runtime2.EntityHelper.osj computes
		/// from this one.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new VneshtEntity(Runtime2.EntityHelper.osj(this)); }

		///<summary>Primarni kljuc</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public Types.IdValue RecordId() { return (Types.IdValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "R013VneshtID"); }
		///<summary>Kod</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Kod"); }
		///<summary>Опис</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Opis"); }
		/// <summary>
		/// Reads "DATEBEG" as a DateValue; a different stored type throws InvalidCastException at
		/// the cast.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateBegin() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEBEG"); }
		/// <summary>
		/// Reads "DATEEND" in the same way; keep it in line with DateEndField.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b48ed280d5714673a5a2285833469aac.DateValue DateEnd() { return (b48ed280d5714673a5a2285833469aac.DateValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "DATEEND"); }
		/// <summary>
		/// A null session leads to Runtime2.EntityFactory with the data name and fetch; any other
		/// session leads to Runtime2.EntityLoader. The result is cast to VneshtEntity.
		/// </summary>
		public static VneshtEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (VneshtEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.R013_VNESHT", fetch); return (VneshtEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.R013_VNESHT", fetch); }
		/// <summary>
		/// Finds one record by key, through Runtime2.EntityCreator.osz without a session or
		/// Runtime2.EntityFinder with one. The key is an object, so whether it should be an
		/// identifier or a code is not enforced here.
		/// </summary>
		public static VneshtEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (VneshtEntity)Runtime2.EntityCreator.osz("IES.R013_VNESHT", key); return (VneshtEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.R013_VNESHT", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName RecordIdField = new FieldNames.FieldName("R013VneshtID");
		///<summary>Kod</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("Kod");
		///<summary>Опис</summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Opis");
		/// <summary>
		/// Holds "DATEBEG", the column DateBegin reads.
		/// </summary>
		public static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DATEBEG");
		/// <summary>
		/// Holds "DATEEND", the column DateEnd reads.
		/// </summary>
		public static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DATEEND");
	}

}
