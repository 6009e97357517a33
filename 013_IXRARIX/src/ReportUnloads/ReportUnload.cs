/*
 * Describes a report unload setting with a name, a file name, a server-save flag and a save path,
 * stored under "IES.REPORT_UNLOAD". New instances start with SaveOnServer set to false, and
 * validation then requires a save path only while that flag is on. Field names live both as string
 * literals in the properties and as static FieldName members, and the validator uses SavePathName
 * to tie its error to the path field.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
namespace ReportUnloads
{
    [Serializable]
    public 
    class ReportUnload : Common.Data.PersistentObjectBase
    {
    	
        /// <summary>
        /// The data name is repeated in CreateNew and GetByKey and must match there.
        /// </summary>
        public ReportUnload () : base("IES.REPORT_UNLOAD")
        {
        }
        protected ReportUnload (string DataName) : base(DataName)
        {
        }
        protected ReportUnload (Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }
        protected ReportUnload (SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
 
        /// <summary>
        /// The created instance is always of runtime type ReportUnload and is bound to the given
        /// definition, session and key.
        /// </summary>
        protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
        {
            return new ReportUnload (f, s, ap);
        }

        protected override EntityModels.EntityInstance CreateCopy()
        {
            return new ReportUnload (Runtime2.EntityHelper.GetDataName(this));
        }

        public Types.IdValue ReportUnloadId
		{
			get { return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReportUnloadID"); }
		}

        public TextFields.TextValue Name
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Name"); }
		}

        /// <summary>
        /// The flag and text fields are read-only field objects; InitializeDefaults and Validate
        /// reach the flag and path through separate Runtime2 accessors rather than through these
        /// properties.
        /// </summary>
        public FlagFields.FlagValue SaveOnServer
		{
			get { return (FlagFields.FlagValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SaveOnServer"); }
		}

        public TextFields.TextValue SavePath
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "SavePath"); }
		}

        public TextFields.TextValue FileName
		{
			get { return (TextFields.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "FileName"); }
		}
/// <summary>
/// A null s selects EntityFactory, and any other session selects EntityLoader with s; f is
/// forwarded in both cases.
/// </summary>
public static ReportUnload CreateNew(bool f = true, Domain.Session s = null)
        {
        	if (s == null)
        	return (ReportUnload)Runtime2.EntityFactory.Create("IES.REPORT_UNLOAD", f);
        	return (ReportUnload)Runtime2.EntityLoader.Create(s,"IES.REPORT_UNLOAD", f);
        }

public static ReportUnload GetByKey(object f, Domain.Session s = null)
        {
        	if (s == null)
        	return (ReportUnload)Runtime2.EntityCreator.Find("IES.REPORT_UNLOAD", f);
        	return (ReportUnload)Runtime2.EntityFinder.Find(s,"IES.REPORT_UNLOAD",f);
        }
/// <summary>
/// Shared defaults are applied first and SaveOnServer is forced to false after them, so a new
/// record never starts out requiring a save path.
/// </summary>
protected override void InitializeDefaults()
{
	Runtime2.EntityDefaults.InitializeDefaults(this);
	Runtime2.FlagWriter.SetValue(Runtime2.ReportUnloadFields.GetSaveOnServer(this), false);
}
/// <summary>
/// The body is empty and the shared initializer is not called, so field setup adds nothing for this
/// type, unlike PaymentTreasure.
/// </summary>
public override void InitializeFields(Changes.ChangeContext f, EntityModels.EntityInstance s, string ap, ChangeTracking.ChangeInfo @as)
{
}
/// <summary>
/// Starts from the shared validation result and adds at most one error. With SaveOnServer true and
/// an empty path, an error is attached to SavePathName. With the flag false the path is not read at
/// all because &amp;&amp; short-circuits, and an empty path passes.
/// </summary>
protected override ValidationResults.ValidationResult Validate(ValidationContexts.ValidationContext f)
		{
			ValidationResults.ValidationResult s = Runtime2.EntityValidator.Validate(this, f);
			if (Runtime2.FlagReader.GetValue(Runtime2.ReportUnloadFields.GetSaveOnServer(this)) && Runtime2.TextChecker.IsEmpty(Runtime2.SavePathAccessor.GetSavePath(this)))
			{
				Runtime2.ValidationErrors.Add(s, this, SavePathName, "Обязательное поле");
			}
			return s;
		}

 
        public static readonly FieldNames.FieldName ReportUnloadIdName;
 
        public static readonly FieldNames.FieldName NameName;
 
        public static readonly FieldNames.FieldName SaveOnServerName;
 
        public static readonly FieldNames.FieldName SavePathName;
 
        public static readonly FieldNames.FieldName FileNameName;
        
/// <summary>
/// Runs once before first use; SavePathName must wrap "SavePath" for the validation error to point
/// at the right field.
/// </summary>
static ReportUnload ()
        {
        	ReportUnloadIdName = new FieldNames.FieldName("ReportUnloadID");
        	NameName = new FieldNames.FieldName("Name");
        	SaveOnServerName = new FieldNames.FieldName("SaveOnServer");
        	SavePathName = new FieldNames.FieldName("SavePath");
        	FileNameName = new FieldNames.FieldName("FileName");
}
}
}
