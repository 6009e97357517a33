/*
 * Wraps records under the data name "IES.REP_LIST_ERROR" as a typed entity with just two columns:
 * a code read from "OSHIB" and a description read from "Description". Both getters pull the value
 * by name through Runtime2.FieldAccessor and cast it. Load and LoadByKey follow the same
 * session-or-not split as the other dictionary entities here. Unlike those classes, this one has
 * no date columns.
 */
namespace Dictionaries.ListErrors {
    	
	/// <summary>
	/// The serialization attribute relies on the protected SerializationInfo constructor further
	/// down.
	/// </summary>
	[System.Serializable]
	public class ListErrorEntity : Common.Data.PersistentObjectBase { 

		/// <summary>
		/// This data name is also written out in Load and LoadByKey; all three must change
		/// together.
		/// </summary>
		public ListErrorEntity() : base("IES.REP_LIST_ERROR"){}  
		protected ListErrorEntity(string DataName) : base(DataName) { }
		/// <summary>
		/// Used by the factory override to bind a new instance to a definition, a session and a key
		/// value.
		/// </summary>
		protected ListErrorEntity(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected ListErrorEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		/// <summary>
		/// Makes the base class produce ListErrorEntity objects, which the casts in Load and
		/// LoadByKey depend on.
		/// </summary>
		protected override EntityModels.EntityInstance __n257fd5094591df49c3e88436(Data2.ObjectDefinition definition, Domain.Session session, object pkValue) { return new ListErrorEntity(definition, session, pkValue); }
		/// <summary>
		/// Since the one-argument constructor takes a string, the result of
		/// Runtime2.EntityHelper.osj(this) is used as the new instance's data name.
		/// </summary>
		protected override EntityModels.EntityInstance __nfb0a6755f8c573fc3697dc92() { return new ListErrorEntity(Runtime2.EntityHelper.osj(this)); }

		/// <summary>
		/// The code here comes from the column "OSHIB", not "Kod" as in the sibling entities, and
		/// it must match CodeField. The cast throws InvalidCastException on a different value type.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public b1c603af8c644ee58514013cfeecb0ef.CodeValue Code() { return (b1c603af8c644ee58514013cfeecb0ef.CodeValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "OSHIB"); }
		///<summary>Description</summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public __ne48c0643124cfecc19c98cff.TextValue Description() { return (__ne48c0643124cfecc19c98cff.TextValue)Runtime2.FieldAccessor.bd0393e6f5f54ee5a416ee04441f4752(Runtime2.EntityAccess.phc(this), "Description"); }
		/// <summary>
		/// Without a session, Runtime2.EntityFactory is called with the data name and fetch. With a
		/// session, Runtime2.EntityLoader is called, and the result is cast to ListErrorEntity.
		/// </summary>
		public static ListErrorEntity Load(bool fetch = true, Domain.Session session = null) { if (session == null) return (ListErrorEntity)Runtime2.EntityFactory.dffdc7d6626e4b2ab1668cda32eb71d1("IES.REP_LIST_ERROR", fetch); return (ListErrorEntity)Runtime2.EntityLoader.a3d150697eda48e7a22563eaa05ab009(session, "IES.REP_LIST_ERROR", fetch); }
		/// <summary>
		/// Key lookup: Runtime2.EntityCreator.osz without a session, Runtime2.EntityFinder with
		/// one. The key is passed on as an untyped object.
		/// </summary>
		public static ListErrorEntity LoadByKey(object key, Domain.Session session = null) { if (session == null) return (ListErrorEntity)Runtime2.EntityCreator.osz("IES.REP_LIST_ERROR", key); return (ListErrorEntity)Runtime2.EntityFinder.ffbfc478bcc8460195cfd426f769bd60(session, "IES.REP_LIST_ERROR", key); } 		
		///<summary>Primarni kljuc</summary>
		public static readonly FieldNames.FieldName CodeField = new FieldNames.FieldName("OSHIB");
		/// <summary>
		/// Uses the same literal, "Description", that the Description getter reads.
		/// </summary>
		public static readonly FieldNames.FieldName DescriptionField = new FieldNames.FieldName("Description");
	}
	
}
