/*
 * Maps an "IES.EXPERTISE_COMPLAINT_SLUCH" record that links one ExpertiseComplaint to one
 * AccomplishedCaseInvoice through two settable reference properties, plus a read-only IdValue key.
 * Both references read through ValueConverter and write through ValueWriter, on the field looked
 * up by name on each call. Create and FindByKey pick their helper by whether a session is passed.
 */
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using Expertise.Complaints;
using Medical.Billing;

namespace Expertise.Sluchs
{
    [System.Serializable]
	public class ExpertiseComplaintSluch : PersistentObjectBase
	{
#region consts
		public static readonly FieldName ExpertiseComplaintSluchIDField = new FieldName("ExpertiseComplaintSluchID");
		public static readonly FieldName ExpertiseComplaintField = new FieldName("ExpertiseComplaint");
		/// <summary>
		/// The field name SchetSluchAccomplished differs from the property's type name
		/// AccomplishedCaseInvoice. It is the string literal, not the type, that must match the
		/// stored field.
		/// </summary>
		public static readonly FieldName SchetSluchAccomplishedField = new FieldName("SchetSluchAccomplished");
#endregion
#region .ctor
		public ExpertiseComplaintSluch(): base("IES.EXPERTISE_COMPLAINT_SLUCH") {}
		protected ExpertiseComplaintSluch(string DataName): base(DataName){}
		protected ExpertiseComplaintSluch(ObjectDefinition od, Session apartment, System.Object pkValue): base(od, apartment, pkValue) {}
		protected ExpertiseComplaintSluch(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context){}
		  
		protected override EntityInstance CreateEntity(ObjectDefinition f, Session s, System.Object ap){
			return new ExpertiseComplaintSluch(f, s, ap);
		}
		protected override EntityInstance CopyEntity(){ 
			return new ExpertiseComplaintSluch(EntityHelper.GetDataName(this)); }

#endregion
#region props
		public IdValue ExpertiseComplaintSluchID{ get { return (IdValue)FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaintSluchID"); }}
		public ExpertiseComplaint ExpertiseComplaint{ get { return (ExpertiseComplaint)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaint"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "ExpertiseComplaint"), value); }}
		/// <summary>
		/// The setter passes value straight to ValueWriter, with no type or null check in this
		/// class.
		/// </summary>
		public AccomplishedCaseInvoice SchetSluchAccomplished{ get { return (AccomplishedCaseInvoice)ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "SchetSluchAccomplished"));}
			set { ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetInstance(this), "SchetSluchAccomplished"), value); }}

		/// <summary>
		/// The flag f is forwarded unchanged. A null s takes the EntityFactory path, and any other
		/// session takes EntityLoader.
		/// </summary>
		public static ExpertiseComplaintSluch Create(bool f = true, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaintSluch)EntityFactory.Create("IES.EXPERTISE_COMPLAINT_SLUCH", f); }
			return (ExpertiseComplaintSluch)EntityLoader.Create(s, "IES.EXPERTISE_COMPLAINT_SLUCH", f); }

		public static ExpertiseComplaintSluch FindByKey(System.Object f, Session s = null){
			if(s==null)
			{ return (ExpertiseComplaintSluch)EntityCreator.FindByKey("IES.EXPERTISE_COMPLAINT_SLUCH", f); }
			return (ExpertiseComplaintSluch)EntityFinder.FindByKey(s, "IES.EXPERTISE_COMPLAINT_SLUCH", f);}
#endregion
	}
}
