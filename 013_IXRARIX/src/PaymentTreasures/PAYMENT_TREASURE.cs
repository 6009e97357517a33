/*
 * Defines three persistent types that share one pattern: PaymentTreasure, a record of payment and
 * treasury numbers and dates with a link to a stored file, and two file types built on
 * StoredFileBase. In every type, properties read fields by string name from the instance's field
 * collection, and static FieldName members hold the same strings for code that needs the names.
 * CreateNew and GetByKey choose session-bound helpers when a session is supplied and session-free
 * ones when it is null, then cast the result to the concrete type. PaymentTreasure also overrides
 * field setup so that its instances are flagged as editable and deletable.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace PaymentTreasures
{
    [Serializable]
    public 
    class PaymentTreasure : Common.Data.PersistentObjectBase
    {
    	
        /// <summary>
        /// The data name given here reappears in CreateNew and GetByKey; all of them must match for
        /// lookups and creation to reach the same record type.
        /// </summary>
        public PaymentTreasure () : base("IES.PAYMENT_TREASURE")
        {
        }
        protected PaymentTreasure (string DataName) : base(DataName)
        {
        }
        protected PaymentTreasure (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        protected PaymentTreasure (SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
 
        /// <summary>
        /// Called with a definition, a session and a key value, it returns an instance that always
        /// has runtime type PaymentTreasure.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentTreasure (f, s, ap);
        }

        /// <summary>
        /// Only the data name is carried over into the new object; no field values are copied in
        /// this method.
        /// </summary>
        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new PaymentTreasure (Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The id, numbers and dates are exposed read-only as field objects; writing them goes
        /// through the returned field, not through a setter here.
        /// </summary>
        public Types.IdValue PaymentTreasureId
		{
			get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentTreasureID"); }
		}

        public TextFields.TextValue NumberPayment
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NumberPayment"); }
		}

        public DateFields.DateValue DatePayment
		{
			get { return (DateFields.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DatePayment"); }
		}

        public TextFields.TextValue NumberTreasure
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "NumberTreasure"); }
		}

        public DateFields.DateValue DateTreasure
		{
			get { return (DateFields.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateTreasure"); }
		}

        /// <summary>
        /// The property is named TreasureFile but reads the field "PaymentTreasureFile", and its
        /// static name member is TreasureFileName; any rename must keep all three aligned.
        /// </summary>
        public PaymentFiles.PaymentTreasureFile TreasureFile
		{
			// The field is unwrapped by ValueConverter.GetValue into a PaymentTreasureFile, and
			// the cast fails if the stored value is some other entity type.
			get { return (PaymentFiles.PaymentTreasureFile)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentTreasureFile")); }
			set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "PaymentTreasureFile"), value); }
		}
/// <summary>
/// When s is null, EntityFactory creates the record; otherwise EntityLoader creates it within s. f
/// is forwarded unchanged either way.
/// </summary>
public static PaymentTreasure CreateNew(bool f = true, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentTreasure)Runtime2.EntityFactory.Create("IES.PAYMENT_TREASURE", f);
        	return (PaymentTreasure)Runtime2.EntityLoader.Create(s,"IES.PAYMENT_TREASURE", f);
        }

/// <summary>
/// Without a session the key goes to EntityCreator.Find, with one to EntityFinder.Find together
/// with s; a null result casts to null.
/// </summary>
public static PaymentTreasure GetByKey(object f, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentTreasure)Runtime2.EntityCreator.Find("IES.PAYMENT_TREASURE", f);
        	return (PaymentTreasure)Runtime2.EntityFinder.Find(s,"IES.PAYMENT_TREASURE",f);
        }
public override void InitializeFields(Changes.ChangeContext f, EntityModels.EntityInstance s, string ap, ChangeTracking.ChangeInfo @as)
{
	Runtime2.EntityInitializer.InitializeFields(this, f, s, ap, @as);
	Runtime2.FieldRegistry.SetFlag(f, EntityModels.EntityInstance.Editable);
	Runtime2.FieldRegistry.SetFlag(f, EntityModels.EntityInstance.Deletable);
}

 
        public static readonly FieldNames.FieldName PaymentTreasureIdName;
 
        public static readonly FieldNames.FieldName NumberPaymentName;
 
        public static readonly FieldNames.FieldName DatePaymentName;
 
        public static readonly FieldNames.FieldName NumberTreasureName;
 
        public static readonly FieldNames.FieldName DateTreasureName;
 
        public static readonly FieldNames.FieldName TreasureFileName;
        
/// <summary>
/// Fills the readonly field names once per type load; TreasureFileName wraps "PaymentTreasureFile",
/// matching the TreasureFile property rather than its own name.
/// </summary>
static PaymentTreasure ()
        {
        	PaymentTreasureIdName = new FieldNames.FieldName("PaymentTreasureID");
        	NumberPaymentName = new FieldNames.FieldName("NumberPayment");
        	DatePaymentName = new FieldNames.FieldName("DatePayment");
        	NumberTreasureName = new FieldNames.FieldName("NumberTreasure");
        	DateTreasureName = new FieldNames.FieldName("DateTreasure");
        	TreasureFileName = new FieldNames.FieldName("PaymentTreasureFile");
}
}
}
namespace PaymentFiles
{
    [Serializable]
    public 
    class PaymentTreasureFile : StoredFiles.StoredFileBase
    {
    	
        /// <summary>
        /// This file type has no fields or name members of its own beyond what StoredFileBase
        /// provides; only the data name differs from the other file type below.
        /// </summary>
        public PaymentTreasureFile () : base("IES.PAYMENT_TREASURE_FILE")
        {
        }
        protected PaymentTreasureFile (string DataName) : base(DataName)
        {
        }
        protected PaymentTreasureFile (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        protected PaymentTreasureFile (SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
 
        /// <summary>
        /// The instance is always created as PaymentTreasureFile, bound to the supplied definition,
        /// session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new PaymentTreasureFile (f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new PaymentTreasureFile (Runtime2.EntityHelper.GetDataName(this));
        }
/// <summary>
/// The data name literal used here must match the constructor's; otherwise CreateNew would build a
/// record of another kind and the cast would fail.
/// </summary>
public static PaymentTreasureFile CreateNew(bool f = true, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentTreasureFile)Runtime2.EntityFactory.Create("IES.PAYMENT_TREASURE_FILE", f);
        	return (PaymentTreasureFile)Runtime2.EntityLoader.Create(s,"IES.PAYMENT_TREASURE_FILE", f);
        }

/// <summary>
/// The lookup follows the same split as the other types: a session-free finder when s is null,
/// EntityFinder.Find with s otherwise.
/// </summary>
public static PaymentTreasureFile GetByKey(object f, Domain.Session s = null)
        {
        	if (s == null)
        	return (PaymentTreasureFile)Runtime2.EntityCreator.Find("IES.PAYMENT_TREASURE_FILE", f);
        	return (PaymentTreasureFile)Runtime2.EntityFinder.Find(s,"IES.PAYMENT_TREASURE_FILE",f);
        }
}
}
namespace ReportFiles
{
    [Serializable]
    public 
    class ReportSavedFile : StoredFiles.StoredFileBase
    {
    	
        /// <summary>
        /// This second stored-file type adds a report file name and a link to a Staff.Worker on top
        /// of StoredFileBase.
        /// </summary>
        public ReportSavedFile () : base("IES.REPORT_SAVED_FILE")
        {
        }
        protected ReportSavedFile (string DataName) : base(DataName)
        {
        }
        protected ReportSavedFile (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        protected ReportSavedFile (SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
 
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ReportSavedFile (f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new ReportSavedFile (Runtime2.EntityHelper.GetDataName(this));
        }

        /// <summary>
        /// The text field is returned as its field object and cannot be replaced through this
        /// property.
        /// </summary>
        public TextFields.TextValue ReportFileName
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReportFileName"); }
		}

        public Staff.Worker Worker
		{
			// The worker link is unwrapped on read and written through ValueWriter.SetValue, the
			// same way as the other entity references in this file.
			get { return (Staff.Worker)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker")); }
			set { Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Worker"), value); }
		}
/// <summary>
/// With s null EntityFactory creates the record, else EntityLoader does it inside s, and f goes
/// through as given.
/// </summary>
public static ReportSavedFile CreateNew(bool f = true, Domain.Session s = null)
        {
        	if (s == null)
        	return (ReportSavedFile)Runtime2.EntityFactory.Create("IES.REPORT_SAVED_FILE", f);
        	return (ReportSavedFile)Runtime2.EntityLoader.Create(s,"IES.REPORT_SAVED_FILE", f);
        }

public static ReportSavedFile GetByKey(object f, Domain.Session s = null)
        {
        	if (s == null)
        	return (ReportSavedFile)Runtime2.EntityCreator.Find("IES.REPORT_SAVED_FILE", f);
        	return (ReportSavedFile)Runtime2.EntityFinder.Find(s,"IES.REPORT_SAVED_FILE",f);
        }

 
        public static readonly FieldNames.FieldName ReportFileNameName;
 
        public static readonly FieldNames.FieldName WorkerName;
        
/// <summary>
/// ReportFileNameName wraps "ReportFileName"; the doubled suffix comes from adding Name to the
/// property name, the same rule as WorkerName.
/// </summary>
static ReportSavedFile ()
        {
        	ReportFileNameName = new FieldNames.FieldName("ReportFileName");
        	WorkerName = new FieldNames.FieldName("Worker");
}
}
}
