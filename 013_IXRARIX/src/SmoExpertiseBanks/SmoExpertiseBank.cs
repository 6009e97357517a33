/*
 * Typed access to records of data kind "IES.SMO_EXPERTISE_BANK": each property fetches a named
 * field from the instance's field set and casts it. The scalars (id, version, date, year, file
 * name, received date and time, month) are read-only. The links to a worker, an insurer record and
 * a bank file can also be set, and the bank items come back as a collection. The static FieldName
 * keys repeat the getter names, and Find and FindByKey choose a lookup path by whether a Session
 * is passed.
 */
using System;
using System.Runtime.Serialization;

using Common.Data;
using Data2;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using HealthInsurer.Registry;
using Runtime2;
using SmoExpertise;
using Staff;
using Types;
using Values.Dates;
using Values.Text;

namespace SmoExpertiseBanks
{
    [Serializable]
    public class SmoExpertiseBank : PersistentObjectBase
    {
        /// <summary>
        /// Each key string must equal the literal in the matching getter, such as
        /// "SmoExpertiseBankID". Both are written separately, so a change to one must be mirrored
        /// in the other.
        /// </summary>
        public static readonly FieldName SmoExpertiseBankIdKey;
        public static readonly FieldName VersionKey;
        public static readonly FieldName DateKey;
        public static readonly FieldName YearKey;
        public static readonly FieldName FileNameKey;
        public static readonly FieldName ReceivedDateKey;
        public static readonly FieldName ReceivedTimeKey;
        public static readonly FieldName MonthKey;
        public static readonly FieldName WorkerKey;
        public static readonly FieldName F002SmoKey;
        public static readonly FieldName SmoExpertiseBankFileKey;
        public static readonly FieldName SmoBankItemsKey;

        /// <summary>
        /// Binds a new instance to the data kind name. The same literal appears in Find and
        /// FindByKey, so all three must change together.
        /// </summary>
        public SmoExpertiseBank() : base("IES.SMO_EXPERTISE_BANK")
        {}
        
        protected SmoExpertiseBank(string DataName) : base(DataName)
        {}
        
        protected SmoExpertiseBank(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {}
        
        protected SmoExpertiseBank(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

		/// <summary>
		/// Returns the concrete subclass, so objects created through this hook can be cast to
		/// SmoExpertiseBank.
		/// </summary>
		protected override EntityInstance CreateNew( ObjectDefinition f, Session s, object ap )
		{
			return new SmoExpertiseBank(f, s, ap);
		}

		protected override EntityInstance CreateClone()
		{
			// Passes only this instance's data name to the new object; no field values are copied
			// on this line.
			return new SmoExpertiseBank(EntityHelper.GetDataName(this));
		}

		/// <summary>
		/// There is no setter; the id is only read from the "SmoExpertiseBankID" field.
		/// </summary>
		public IdValue SmoExpertiseBankId
        {
             get { return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseBankID"); }
        }

		public TextValue Version
        {
             get { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "VERSION"); }
        }

		public DateValue Date
        {
             get { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DATE"); }
        }

		/// <summary>
		/// Fully qualified because Year uses Values.Codes.CodeValue while Month uses the different
		/// Values.Enums.CodeValue.
		/// </summary>
		public Values.Codes.CodeValue Year
        {
             get { return (Values.Codes.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "YEAR"); }
        }

		public TextValue FileName
        {
             get { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "FILENAME"); }
        }

		public DateValue ReceivedDate
        {
             get { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "ReceivedDate"); }
        }

		/// <summary>
		/// Typed as DateValue like ReceivedDate, but read from its own "ReceivedTime" field.
		/// </summary>
		public DateValue ReceivedTime
        {
             get { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "ReceivedTime"); }
        }

		public Values.Enums.CodeValue Month
        {
             get { return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MONTH"); }
        }

		public Worker Worker
        {
             // The getter converts the stored value to an entity and casts it; a value of another
             // entity type throws InvalidCastException. The setter writes through the field object
             // taken from the field set.
             get { return (Worker)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Worker")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Worker"), value); }
        }

		public SmoRecord F002Smo
        {
             get { return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F002Smo")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F002Smo"), value); }
        }

		public SmoExpertiseBankFile SmoExpertiseBankFile
        {
             get { return (SmoExpertiseBankFile)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseBankFile")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseBankFile"), value); }
        }

		public EntityCollection SmoBankItems
        {
             // Read-only because the collection object is the field value itself; changes go
             // through the returned collection.
             get { return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoBankItems"); }
        }
        
        /// <summary>
        /// With no Session the instance comes from EntityFactory, otherwise from EntityLoader in
        /// that session; forModification is forwarded in both cases.
        /// </summary>
        public static SmoExpertiseBank Find( bool forModification = true, Session s = null )
        {
            if( s == null )
				return (SmoExpertiseBank)EntityFactory.GetInstance( "IES.SMO_EXPERTISE_BANK", forModification );

			return (SmoExpertiseBank)EntityLoader.GetInstance( s, "IES.SMO_EXPERTISE_BANK", forModification );
		}
		
		/// <summary>
		/// With no Session the key is resolved by EntityCreator, otherwise by EntityFinder within
		/// the given session.
		/// </summary>
		public static SmoExpertiseBank FindByKey( object primaryKeyValue, Session s = null )
		{
            if( s == null )
                return (SmoExpertiseBank)EntityCreator.GetByKey( "IES.SMO_EXPERTISE_BANK", primaryKeyValue );

			return (SmoExpertiseBank)EntityFinder.GetByKey( s, "IES.SMO_EXPERTISE_BANK", primaryKeyValue );
        }

        /// <summary>
        /// Runs once before the type is first used, so every key is assigned before any code can
        /// read it through the type.
        /// </summary>
        static SmoExpertiseBank()
        {
            SmoExpertiseBankIdKey = new FieldName("SmoExpertiseBankID");
            VersionKey = new FieldName("VERSION");
            DateKey = new FieldName("DATE");
            YearKey = new FieldName("YEAR");
            FileNameKey = new FieldName("FILENAME");
            ReceivedDateKey = new FieldName("ReceivedDate");
            ReceivedTimeKey = new FieldName("ReceivedTime");
            MonthKey = new FieldName("MONTH");
            WorkerKey = new FieldName("Worker");
            F002SmoKey = new FieldName("F002Smo");
            SmoExpertiseBankFileKey = new FieldName("SmoExpertiseBankFile");
            SmoBankItemsKey = new FieldName("SmoBankItems");
        }
  	}
}
