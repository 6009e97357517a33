/*
 * Maps an "IES.EXPERTISE_COMPLAINT_DECLARANT" record to two read-only properties, ID and Name,
 * each fetched by field name through FieldAccessor. Create and FindByKey choose between a
 * session-less helper and a session-bound one.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using TextValues;
using CodeValues;

namespace Expertise.Declarants
{
    [System.Serializable]
	public class ExpertiseComplaintDeclarant : PersistentObjectBase
	{
#region consts
		public static readonly FieldName IDField = new FieldName("ID");
		public static readonly FieldName NameField = new FieldName("Name");
#endregion
#region .ctor
		public ExpertiseComplaintDeclarant(): base("IES.EXPERTISE_COMPLAINT_DECLARANT") {}
		protected ExpertiseComplaintDeclarant(string DataName): base(DataName){}
		protected ExpertiseComplaintDeclarant(ObjectDefinition od, Session apartment, System.Object pkValue): base(od, apartment, pkValue) {}
		protected ExpertiseComplaintDeclarant(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context){}
		  
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, System.Object ap){
			return new ExpertiseComplaintDeclarant(f, s, ap);
		}
		protected override EntityInstance CopyEntity(){ 
			// The copy keeps this instance's data name from EntityHelper.GetDataName rather than
			// the fixed string.
			return new ExpertiseComplaintDeclarant(EntityHelper.GetDataName(this)); }

#endregion
#region props
		/// <summary>
		/// Unlike the keys of the other entities shown, this ID is read as a CodeValue rather than
		/// an IdValue.
		/// </summary>
		public CodeValue ID{ get { return (CodeValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ID"); }}
		public TextValue Name{ get { return (TextValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "Name"); }}

		public static ExpertiseComplaintDeclarant Create(bool f = true, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaintDeclarant)EntityFactory.Create("IES.EXPERTISE_COMPLAINT_DECLARANT", f); }
			return (ExpertiseComplaintDeclarant)EntityLoader.Create(s, "IES.EXPERTISE_COMPLAINT_DECLARANT", f); }

		/// <summary>
		/// With s null, the lookup goes through EntityCreator.FindByKey; otherwise
		/// EntityFinder.FindByKey runs scoped to s.
		/// </summary>
		public static ExpertiseComplaintDeclarant FindByKey(System.Object f, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaintDeclarant)EntityCreator.FindByKey("IES.EXPERTISE_COMPLAINT_DECLARANT", f); }
			return (ExpertiseComplaintDeclarant)EntityFinder.FindByKey(s, "IES.EXPERTISE_COMPLAINT_DECLARANT", f);}
#endregion
	}
}
