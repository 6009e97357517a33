/*
 * Typed entity over a record stored under "IES.OPERATION", exposing only an id and a date. Both
 * getters fetch the field list with EntityAccess.GetFields(this), select a field by its string
 * name and cast it. FetchDefault and FetchByKey find instances under the same data name, through a
 * session-bound loader or finder when a Session is given and a sessionless factory or lookup
 * otherwise.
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

namespace OperationModels
{
	[Serializable]
	public partial class Operation: PersistentObjectBase
	{
		public Operation():
			base("IES.OPERATION")
		{
		}
		protected Operation(string DataName):
			base(DataName)
		{
		}
		protected Operation(ObjectDefinition od, Session apartment, object pkValue):
			base(od, apartment, pkValue)
		{
		}
		protected Operation(SerializationInfo info, StreamingContext context):
			base(info, context)
		{
		}
		protected override EntityInstance CreateInstance(ObjectDefinition f, Session s, object ap)
		{
			return new Operation(f, s, ap);
		}
		protected override EntityInstance CreateCopy()
		{
			return new Operation(EntityHelper.GetDataName(this));
		}
		static Operation()
		{
			cOperationID = new FieldName("OperationID");
			cDate = new FieldName("Date");
		}
		public IdValue GetOperationId()
		{
			return (IdValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "OperationID");
		}
		/// <summary>
		/// The stored field is cast to DateValue. A field holding another value type makes the cast
		/// throw InvalidCastException.
		/// </summary>
		public DateValue GetDate()
		{
			return (DateValue)FieldAccessor.GetField(EntityAccess.GetFields(this), "Date");
		}
		public static Operation FetchDefault(bool create = true, Session s = null)
		{
			if(s == null)
				return (Operation)EntityFactory.GetDataObject("IES.OPERATION", create);
			return (Operation)EntityLoader.GetDataObject(s, "IES.OPERATION", create);
		}
		public static Operation FetchByKey(object f, Session s = null)
		{
			if(s == null)
				return (Operation)EntityCreator.LookupObject("IES.OPERATION", f);
			return (Operation)EntityFinder.LookupObject(s, "IES.OPERATION", f);
		}
	}
}
