/*
 * Maps the IES.SLH_ERROR entity. It links an ExpertiseError to a SchetLoadHistory and carries an
 * identifier and a Count. The identifier and Count are read-only value objects taken from the
 * instance metadata through FieldAccessor. The two references are read through
 * ValueConverter.SafeGetValue and written through ValueWriter. Get and GetByKey create or load
 * instances, using the session-aware loader only when a Session is passed, and CreateFromRecord
 * and CreateEmpty let the framework build SlhError instances.
 */
using System;
using Common.Data;
using Data2;
using Domain;
using EntityModels;
using Expertise2;
using FieldNames;
using NumberTypes;
using Runtime2;
using SchetLoading;
using Types;



namespace SlhErrorModels
{
    
    
	[System.Serializable()]
	public partial class SlhError : PersistentObjectBase
    {
		
		public  SlhError() : 
                base("IES.SLH_ERROR")
        {
        }

		protected  SlhError(string DataName) : 
                base(DataName)
        {
        }

		protected SlhError(ObjectDefinition od, Session apartment, object pkValue) : 
			base(od, apartment, pkValue)
        {
 		}
		
		protected SlhError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
			base(info, context)
        { }

        protected override EntityInstance CreateFromRecord(ObjectDefinition f, Session s, object ap)
        {
            return new SlhError(f, s, ap);
        }

        protected override EntityInstance CreateEmpty()
        {
            return new SlhError(EntityHelper.GetRootDataName(this));
        }
		
		public IdValue SlhErrorId
		{
			get { return (IdValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SlhErrorID"); } 
		}

		public CodeValue Count
		{
			// Count is exposed as a CodeValue rather than a numeric type, so callers work with it
			// through CodeValue's own members.
			get { return (CodeValue)FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "Count"); } 
		}

		public ExpertiseError ExpertiseError
		{
			// SafeGetValue unwraps the linked ExpertiseError before the cast; assigning passes the
			// entity to ValueWriter on the same field.
			get { return (ExpertiseError)ValueConverter.SafeGetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "ExpertiseError")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "ExpertiseError"), value); }
		}

		public SchetLoadHistory SchetLoadHistory
		{
			// Same pattern as ExpertiseError, but keyed by the metadata field "SchetLoadHistory".
			get { return (SchetLoadHistory)ValueConverter.SafeGetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SchetLoadHistory")); } 
			set { ValueWriter.SetValue(FieldAccessor.GetProperty(EntityAccess.GetMetaData(this), "SchetLoadHistory"), value); }
		}
		
		public static SlhError Get(bool f = true, Session s = null)
		{
			if (s == null)
			{
                return (SlhError)EntityFactory.CreateEntity("IES.SLH_ERROR", f);
            }
			else
			{
                return (SlhError)EntityLoader.CreateEntity(s, "IES.SLH_ERROR", f);
            }
        }
		
		/// <summary>
		/// f is the key value; EntityCreator loads it when s is null and EntityFinder loads it
		/// within s otherwise.
		/// </summary>
		public static SlhError GetByKey(object f, Session s = null)
		{
			if (s == null)
			{
                return (SlhError)EntityCreator.LoadEntity("IES.SLH_ERROR", f);
            }
			else
			{
                return (SlhError)EntityFinder.LoadEntity(s, "IES.SLH_ERROR", f);
            }
        }

		/// <summary>
		/// Registers FieldName objects for the four properties using the strings their getters pass
		/// to FieldAccessor.
		/// </summary>
		static SlhError()
		{
			SlhErrorIdField = new FieldName("SlhErrorID");
			CountField = new FieldName("Count");
			ExpertiseErrorField = new FieldName("ExpertiseError");
			SchetLoadHistoryField = new FieldName("SchetLoadHistory");
		}
    }
    

}
