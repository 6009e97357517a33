namespace Documents2 { 
	[System.Serializable]
	public partial class Document: Common.Data.PersistentObjectBase {
		
		public Document() : 
				base("IXRARIX.DOCUMENT") {
		}
		
		protected Document(string DataName) : 
				base(DataName) {
		}
		
		protected Document(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		protected Document(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
		
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
			return new Document(definition, session, primaryKey);
		}
		
		protected override EntityModels.EntityInstance CreateFromSelf() {
			return new Document(Runtime2.EntityHelper.GetDataName(this));
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Types.IdValue DocumentId() {
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocumentID");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue DocSeries() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocSeries");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue DocNumber() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocNumber");
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.DateValue DocDate() {
			return (Values.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocDate");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue NameVp() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NameVP");
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.DateValue DocEndDate() {
			return (Values.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocEndDate");
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.DateValue EditDate() {
			return (Values.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "EditDate");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public DocumentTypes.DocumentType DocumentType() {
			return (DocumentTypes.DocumentType)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocumentType"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void SetDocumentType(DocumentTypes.DocumentType value) {
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DocumentType"), value);
		}

		public static Document Create(bool initialize = true, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (Document)(object)Runtime2.EntityFactory.Create("IXRARIX.DOCUMENT", initialize);
			}
			else {
				return (Document)(object)Runtime2.EntityLoader.Create(session, "IXRARIX.DOCUMENT", initialize);
			}
		}
		
		public static Document FindByKey(object key, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (Document)(object)Runtime2.EntityCreator.Load("IXRARIX.DOCUMENT", key);
			}
			else {
				return (Document)(object)Runtime2.EntityFinder.Find(session, "IXRARIX.DOCUMENT", key);
			}
		}
		
		public override Validation.ValidationResult BuildQuery(Validation.ValidationContext context) {
			Validation.ValidationResult result = Runtime2.QueryBuilder.Validate(this, context);
			if (((object)(context)) is Validation.Strict.ValidationContext) {
				Runtime2.MemberAppender.Append(result, DocNumberField);
				Runtime2.MemberAppender.Append(result, DocSeriesField);
			}
			return result;
		}
		
		public Document Duplicate() {
			if (!Runtime2.EntityState.IsNew(this)) {
				Runtime2.EntityValidator.Apply(this, new Validation.ValidationResult(Metadata.KeyAttributeInfo.Default));
				Runtime2.EntityCommitter.Commit(this, false);
				Document copy = ((Document)(object)Runtime2.EntityFactory.Create("IXRARIX.DOCUMENT", true));
				Runtime2.FieldSetter.SetValue(copy, DocDateField, Runtime2.FieldGetter.GetValue(this, DocDateField));
				Runtime2.FieldSetter.SetValue(copy, DocEndDateField, Runtime2.FieldGetter.GetValue(this, DocEndDateField));
				Runtime2.FieldSetter.SetValue(copy, DocNumberField, Runtime2.FieldGetter.GetValue(this, DocNumberField));
				Runtime2.FieldSetter.SetValue(copy, DocSeriesField, Runtime2.FieldGetter.GetValue(this, DocSeriesField));
				Runtime2.FieldSetter.SetValue(copy, NameVpField, Runtime2.FieldGetter.GetValue(this, NameVpField));
				Runtime2.FieldSetter.SetValue(copy, DocumentTypeField, Runtime2.FieldGetter.GetValue(this, DocumentTypeField));
				return copy;
			}
			throw new global::System.ArgumentException("Для нового объекта копию сделать нельзя!");
		}
		
		static Document() {
			DocumentIdField = new FieldNames.FieldName("DocumentID");
			DocSeriesField = new FieldNames.FieldName("DocSeries");
			DocNumberField = new FieldNames.FieldName("DocNumber");
			DocDateField = new FieldNames.FieldName("DocDate");
			NameVpField = new FieldNames.FieldName("NameVP");
			DocEndDateField = new FieldNames.FieldName("DocEndDate");
			EditDateField = new FieldNames.FieldName("EditDate");
			DocumentTypeField = new FieldNames.FieldName("DocumentType");
		}
	}
}
