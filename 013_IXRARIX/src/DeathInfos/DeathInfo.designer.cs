namespace DeathInfos { 
	[System.Serializable]
	public partial class DeathInfo: Common.Data.PersistentObjectBase {
		
		public DeathInfo() : 
				base("IXRARIX.DEATH_INFO") {
		}
		
		protected DeathInfo(string DataName) : 
				base(DataName) {
		}
		
		protected DeathInfo(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue) {
		}
		
		protected DeathInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context) {
		}
		
		protected override EntityModels.EntityInstance CreateFromRecord(Data2.ObjectDefinition definition, Domain.Session session, object primaryKey) {
			return new DeathInfo(definition, session, primaryKey);
		}
		
		protected override EntityModels.EntityInstance CreateFromSelf() {
			return new DeathInfo(Runtime2.EntityHelper.GetDataName(this));
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Types.IdValue DeathInfoId() {
			return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DeathInfoID");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.TextValue Enp() {
			return (Values.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ENP");
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.DateValue DeathDate() {
			return (Values.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DeathDate");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Values.CodeValue InfoType() {
			return (Values.CodeValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InfoType");
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public Insured.InsuredPerson Insured() {
			return (Insured.InsuredPerson)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Insured"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void SetInsured(Insured.InsuredPerson value) {
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Insured"), value);
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public FomsMessageTypesZp.FomsMessageZp FomsMessageType() {
			return (FomsMessageTypesZp.FomsMessageZp)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsMessageTypeZp"));
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		public void SetFomsMessageType(FomsMessageTypesZp.FomsMessageZp value) {
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FomsMessageTypeZp"), value);
		}

		public static DeathInfo Create(bool initialize = true, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (DeathInfo)(object)Runtime2.EntityFactory.Create("IXRARIX.DEATH_INFO", initialize);
			}
			else {
				return (DeathInfo)(object)Runtime2.EntityLoader.Create(session, "IXRARIX.DEATH_INFO", initialize);
			}
		}
		
		public static DeathInfo FindByKey(object key, Domain.Session session = null) {
			if (((object)(session)) == null) {
				return (DeathInfo)(object)Runtime2.EntityCreator.Load("IXRARIX.DEATH_INFO", key);
			}
			else {
				return (DeathInfo)(object)Runtime2.EntityFinder.Find(session, "IXRARIX.DEATH_INFO", key);
			}
		}
		
		static DeathInfo() {
			DeathInfoIdField = new FieldNames.FieldName("DeathInfoID");
			EnpField = new FieldNames.FieldName("ENP");
			DeathDateField = new FieldNames.FieldName("DeathDate");
			InfoTypeField = new FieldNames.FieldName("InfoType");
			InsuredField = new FieldNames.FieldName("Insured");
			FomsMessageTypeField = new FieldNames.FieldName("FomsMessageTypeZp");
		}
	}
}
