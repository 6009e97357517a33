/*
 * Wraps one stored expert-request record as a typed entity bound to the data name
 * "IES.EXPERT_REQUEST". Each getter fetches the record's field list through
 * EntityAccess.GetFields(this), picks one field by its string name with FieldAccessor.GetField,
 * and casts it to an id, a date, a linked entity or a collection. The two setters write linked
 * entities back through ValueWriter.SetValue. FetchDefault and FetchByKey find instances under the
 * same data name. They use a session-bound loader or finder when a Session is passed and a
 * sessionless factory or lookup when it is null. CreateInstance and CreateCopy are overridden
 * factory hooks that return new ExpertRequest objects.
 */
using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityModels;
using FieldNames;
using Runtime2;
using Types;
using MedicalRequests;
using Accounts;

namespace ExpertRequestModels
{
	[Serializable]
	public partial class ExpertRequest: PersistentObjectBase
	{
		public ExpertRequest():
			base("IES.EXPERT_REQUEST")
		{
		}
		protected ExpertRequest(string DataName):
			base(DataName)
		{
		}
		protected ExpertRequest(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		protected ExpertRequest(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new ExpertRequest(f, s, ap);
		}
		/// <summary>
		/// A copy takes this instance's data name from EntityHelper.GetDataName rather than the
		/// default literal. An object built through the data-name constructor is therefore copied
		/// under that same name.
		/// </summary>
		protected override EntityInstance CreateCopy()
		{
			return new ExpertRequest(EntityHelper.GetDataName(this));
		}
		static ExpertRequest()
		{
			cExpertRequestID = new FieldName("ExpertRequestID");
			cLoadDate = new FieldName("LoadDate");
			cLoadTime = new FieldName("LoadTime");
			cMedicalRequest = new FieldName("MedicalRequest");
			cUsers = new FieldName("Users");
			cExpertRequestFiles = new FieldName("ExpertRequestFiles");
		}
		public IdValue GetExpertRequestId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertRequestID");
		}
		public DateValue GetLoadDate()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadDate");
		}
		public DateValue GetLoadTime()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "LoadTime");
		}
		public MedicalRequest GetMedicalRequest()
		{
			// The raw field value is turned into an entity by ValueConverter.ToEntity before the
			// cast. A linked object of another entity type makes the cast throw
			// InvalidCastException, while a null result casts to null.
			return (MedicalRequest)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"));
		}
		public void SetMedicalRequest(MedicalRequest value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "MedicalRequest"), value);
		}
		public User GetUsers()
		{
			return (User)ValueConverter.ToEntity(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"));
		}
		public void SetUsers(User value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Users"), value);
		}
		public EntityCollection GetExpertRequestFiles()
		{
			return (EntityCollection)FieldAccessor.GetField(EntityAccess.GetFields(this), "ExpertRequestFiles");
		}
		public static ExpertRequest FetchDefault(bool create = true, Session s = null)
		{
			if(s == null)
				return (ExpertRequest)EntityFactory.GetDataObject("IES.EXPERT_REQUEST", create);
			return (ExpertRequest)EntityLoader.GetDataObject(s, "IES.EXPERT_REQUEST", create);
		}
		public static ExpertRequest FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (ExpertRequest)EntityCreator.LookupObject("IES.EXPERT_REQUEST", f);
			return (ExpertRequest)EntityFinder.LookupObject(s, "IES.EXPERT_REQUEST", f);
		}
	}
}
