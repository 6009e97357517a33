/*
 * Typed access to records of data kind "IES.SMO_EXPERTISE_ACT". Scalar fields (id, version, dates,
 * year, month, source flag, file name) are read-only casts of named fields. The references to the
 * invoice, insurer record, worker and act file can also be set, and two child collections are
 * returned as stored. The static FieldName keys repeat the getter names. GetPermissions builds its
 * column set from this class's file-link key and SmoExpertiseActFile.StatusKey, and Find and
 * FindByKey choose a lookup path by whether a Session is passed.
 */
using System;
using System.Runtime.Serialization;

using Columns;
using Common.Data;
using Data2;
using Domain;
using EntityCollections;
using EntityModels;
using FieldNames;
using HealthInsurer.Registry;
using OmsInvoices;
using Parameters;
using Runtime2;
using SmoExpertiseActFiles;
using Staff;
using Types;
using Validation;
using Validation.Contexts;
using Values.Dates;
using Values.Flags;
using Values.Text;

namespace SmoExpertiseActs
{
    [Serializable]
    public class SmoExpertiseAct : PersistentObjectBase
    {
        /// <summary>
        /// Each key string must match its getter's literal character for character, including case
        /// as in "SmoexpertiseactID". Keys and getters are separate literals, so changing only one
        /// of them makes them refer to different fields.
        /// </summary>
        public static readonly FieldName SmoExpertiseActIdKey;
        public static readonly FieldName VersionKey;
        public static readonly FieldName DataKey;
        public static readonly FieldName YearKey;
        public static readonly FieldName FileNameKey;
        public static readonly FieldName ReceivedDateKey;
        public static readonly FieldName ReceivedTimeKey;
        public static readonly FieldName IsFromTfomsKey;
        public static readonly FieldName MonthKey;
        public static readonly FieldName OmsSchetKey;
        public static readonly FieldName F002SmoKey;
        public static readonly FieldName WorkerKey;
        public static readonly FieldName SmoExpertiseActFileKey;
        public static readonly FieldName SmoActsKey;
        public static readonly FieldName MainSmoActsKey;

        public SmoExpertiseAct() : base("IES.SMO_EXPERTISE_ACT")
        {}
        
        protected SmoExpertiseAct(string DataName) : base(DataName)
        {}
        
        /// <summary>
        /// Used by CreateNew; the definition, session and key value go to the base unchanged.
        /// </summary>
        protected SmoExpertiseAct(ObjectDefinition od, Session apartment, object pkValue) : base(od, apartment, pkValue)
        {}
        
        /// <summary>
        /// Deserialization constructor: it hands the stored data to the base so that a deserialized
        /// object is again a SmoExpertiseAct.
        /// </summary>
        protected SmoExpertiseAct(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

		protected override EntityInstance CreateNew( ObjectDefinition f, Session s, object ap )
		{
			return new SmoExpertiseAct(f, s, ap);
		}

		protected override EntityInstance CreateClone()
		{
			// Only the data name of this instance is passed to the new object; this line copies no
			// field values itself.
			return new SmoExpertiseAct(EntityHelper.GetDataName(this));
		}

		public IdValue SmoExpertiseActId
        {
             get { return (IdValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoexpertiseactID"); }
        }

		public TextValue Version
        {
             get { return (TextValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "VESRION"); }
        }

		public DateValue Data
        {
             get { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "DATA"); }
        }

		/// <summary>
		/// Fully qualified because two distinct CodeValue types are in use here: Year is
		/// Values.Codes.CodeValue and Month is Values.Enums.CodeValue.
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

		public DateValue ReceivedTime
        {
             get { return (DateValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "ReceivedTime"); }
        }

		public FlagValue IsFromTfoms
        {
             get { return (FlagValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "IsFromTFOMS"); }
        }

		public Values.Enums.CodeValue Month
        {
             get { return (Values.Enums.CodeValue)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MONTH"); }
        }

		/// <summary>
		/// On read, the field value is turned into an entity by ValueConverter and then cast. On
		/// write, the entity goes to ValueWriter together with the field object fetched from the
		/// field set, so the setter writes through that field object.
		/// </summary>
		public OmsSchet OmsSchet
        {
             get { return (OmsSchet)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "OmsSchet")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "OmsSchet"), value); }
        }

		public SmoRecord F002Smo
        {
             get { return (SmoRecord)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F002Smo")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "F002Smo"), value); }
        }

		public Worker Worker
        {
             get { return (Worker)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Worker")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "Worker"), value); }
        }

		public SmoExpertiseActFile SmoExpertiseActFile
        {
             get { return (SmoExpertiseActFile)ValueConverter.ToEntity(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseActFile")); }
            set { ValueWriter.SetValue(FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoExpertiseActFile"), value); }
        }

		/// <summary>
		/// There is no setter, because the collection object is itself the field value; any change
		/// goes through the returned collection.
		/// </summary>
		public EntityCollection SmoActs
        {
             get { return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "SmoActs"); }
        }

		public EntityCollection MainSmoActs
        {
             get { return (EntityCollection)FieldAccessor.GetValue(EntityAccess.GetFields(this), "MainSmoActs"); }
        }
        
        /// <summary>
        /// Without a Session the instance comes from EntityFactory, otherwise from EntityLoader
        /// within that session; forModification is forwarded either way.
        /// </summary>
        public static SmoExpertiseAct Find( bool forModification = true, Session s = null )
        {
            if( s == null )
				return (SmoExpertiseAct)EntityFactory.GetInstance( "IES.SMO_EXPERTISE_ACT", forModification );

			return (SmoExpertiseAct)EntityLoader.GetInstance( s, "IES.SMO_EXPERTISE_ACT", forModification );
		}
		
		/// <summary>
		/// Without a Session the key lookup goes through EntityCreator, otherwise through
		/// EntityFinder in that session; the key is passed on as given.
		/// </summary>
		public static SmoExpertiseAct FindByKey( object primaryKeyValue, Session s = null )
		{
            if( s == null )
                return (SmoExpertiseAct)EntityCreator.GetByKey( "IES.SMO_EXPERTISE_ACT", primaryKeyValue );

			return (SmoExpertiseAct)EntityFinder.GetByKey( s, "IES.SMO_EXPERTISE_ACT", primaryKeyValue );
        }
  
        public override ValidationResult GetPermissions( ValidationContext context )
        {
			// Starts from a new result and, for every context, adds the same two columns: the link
			// to the act file and that file's Status field.
			ValidationResult result = new ValidationResult();
			// Reading SmoExpertiseActFile.StatusKey runs that class's static constructor first, so
			// the key is set by the time this array is built.
			PropertyAdder.AddColumns( result, new ColumnSet( new ParameterValue[] { SmoExpertiseActFileKey, SmoExpertiseActFiles.SmoExpertiseActFile.StatusKey } ) );
			return result;
        }

        /// <summary>
        /// Runs once, before the type is first used. Every key is assigned here, so any code
        /// reading the keys through the type sees them set.
        /// </summary>
        static SmoExpertiseAct()
        {
            SmoExpertiseActIdKey = new FieldName("SmoexpertiseactID");
            VersionKey = new FieldName("VESRION");
            DataKey = new FieldName("DATA");
            YearKey = new FieldName("YEAR");
            FileNameKey = new FieldName("FILENAME");
            ReceivedDateKey = new FieldName("ReceivedDate");
            ReceivedTimeKey = new FieldName("ReceivedTime");
            IsFromTfomsKey = new FieldName("IsFromTFOMS");
            MonthKey = new FieldName("MONTH");
            OmsSchetKey = new FieldName("OmsSchet");
            F002SmoKey = new FieldName("F002Smo");
            WorkerKey = new FieldName("Worker");
            SmoExpertiseActFileKey = new FieldName("SmoExpertiseActFile");
            SmoActsKey = new FieldName("SmoActs");
            MainSmoActsKey = new FieldName("MainSmoActs");
        }
	}
}
