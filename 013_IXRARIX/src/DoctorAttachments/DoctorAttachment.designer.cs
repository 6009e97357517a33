namespace DoctorAttachments { 
	[System.Serializable]
	public partial class DoctorAttachment: Common.Data.PersistentObjectBase {
		
		public DoctorAttachment() : 
				base("IXRARIX.DOCTOR_ATTACHMENT") {
		}
		
		protected DoctorAttachment(string DataName) : 
				base(DataName) {
		}
		
		protected DoctorAttachment(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		protected DoctorAttachment(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
		
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
			return new DoctorAttachment(definition, session, primaryKey);
		}
		
		protected override EntityModels.EntityInstance CreateFromSelf() {
			return new DoctorAttachment(Runtime2.EntityHelper.GetDataName(this));
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Types.IdValue DoctorAttachmentId() {
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DoctorAttachmentID");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue Enp() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ENP");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue Snils() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SNILS");
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.DateValue AttachmentDate() {
			return (Values.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "AttachmentDate");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Medical.OrgRegistry.MedicalOrgForm Mo() {
			return (Medical.OrgRegistry.MedicalOrgForm)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MO"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void SetMo(Medical.OrgRegistry.MedicalOrgForm value) {
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MO"), value);
		}

		public static DoctorAttachment Create(bool initialize = true, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (DoctorAttachment)(object)Runtime2.EntityFactory.Create("IXRARIX.DOCTOR_ATTACHMENT", initialize);
			}
			else {
				return (DoctorAttachment)(object)Runtime2.EntityLoader.Create(session, "IXRARIX.DOCTOR_ATTACHMENT", initialize);
			}
		}
		
		public static DoctorAttachment FindByKey(object key, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (DoctorAttachment)(object)Runtime2.EntityCreator.Load("IXRARIX.DOCTOR_ATTACHMENT", key);
			}
			else {
				return (DoctorAttachment)(object)Runtime2.EntityFinder.Find(session, "IXRARIX.DOCTOR_ATTACHMENT", key);
			}
		}
		
		static DoctorAttachment() {
			DoctorAttachmentIdField = new FieldNames.FieldName("DoctorAttachmentID");
			EnpField = new FieldNames.FieldName("ENP");
			SnilsField = new FieldNames.FieldName("SNILS");
			AttachmentDateField = new FieldNames.FieldName("AttachmentDate");
			MoField = new FieldNames.FieldName("MO");
		}
	}
}
