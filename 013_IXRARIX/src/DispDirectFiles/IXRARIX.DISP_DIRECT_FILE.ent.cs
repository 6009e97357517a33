/*
 * Maps a persisted record stored under "IXRARIX.DISP_DIRECT_FILE" onto FileEntityBase. It adds
 * typed read-only fields, one writable Worker reference and a DispDirects collection. Every
 * accessor gets this instance's field set, selects one field by its string name and casts it.
 * Worker also converts the field through ValueConverter.ToEntity when read and writes through
 * ValueWriter.SetValue when assigned. FetchOrCreate and FetchByKey use the session-bound runtime
 * calls only when a session is supplied, and the static FieldName keys duplicate the accessor
 * strings for name-based access.
 */
using system = System;

namespace DispDirectFiles
{
	/// <summary>
	/// Persisted under "IXRARIX.DISP_DIRECT_FILE"; constructor, FetchOrCreate and FetchByKey must
	/// all use the same name.
	/// </summary>
	[system.Serializable()]
	public class DispDirectFile : FileEntities.FileEntityBase
	{
		public DispDirectFile() : base("IXRARIX.DISP_DIRECT_FILE")
		{
		}
		/// <summary>
		/// Used by derived types to reuse this mapping under their own data name, and by
		/// CreateCopy.
		/// </summary>
		protected DispDirectFile(string DataName) : base(DataName)
		{
		}
		protected DispDirectFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od , apartment, pkValue)
		{
		}
		protected DispDirectFile(system.Runtime.Serialization.SerializationInfo info, system.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Builds an instance bound to the given definition, session and key value, with all three
		/// passed through unchanged.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new DispDirectFile(f , s , ap );
		}
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy takes the data name from this instance rather than the fixed name in the
			// public constructor.
			return new DispDirectFile(Runtime2.EntityHelper.GetDataName(this));
		}

		public TextTypes.TextValue Version
		{
			get
			{
				return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "VERSION");
			}
		}
		public DateTypes.DateValue Data
		{
			get
			{
				// The field "DATA" is cast to DateValue, so callers get a date value here.
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DATA");
			}
		}
		public TextTypes.TextValue FileName
		{
			get
			{
				return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "FILENAME");
			}
		}
		public TextTypes.TextValue FileName1
		{
			get
			{
				// FILENAME1 is a separate field from FILENAME, and each has its own key below.
				return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "FILENAME1");
			}
		}
		public DateTypes.DateValue ReceivedDate
		{
			get
			{
				// ReceivedDate and ReceivedTime are stored as separate fields, and both are cast
				// to DateValue.
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "ReceivedDate");
			}
		}
		public DateTypes.DateValue ReceivedTime
		{
			get
			{
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "ReceivedTime");
			}
		}
		public CodeTypes.CodeValue Year
		{
			get
			{
				// YEAR and MONTH are read as CodeValue rather than as numeric types.
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "YEAR");
			}
		}
		public CodeTypes.CodeValue Month
		{
			get
			{
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "MONTH");
			}
		}
		public CodeTypes.CodeValue CodeMo
		{
			get
			{
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "CODE_MO");
			}
		}
		public CodeTypes.CodeValue Smo
		{
			get
			{
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "SMO");
			}
		}
		public CodeTypes.CodeValue QZap
		{
			get
			{
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "Q_ZAP");
			}
		}
		public CodeTypes.CodeValue Emp
		{
			get
			{
				return (CodeTypes.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "EMP");
			}
		}
		public Staff.Worker Worker
		{
			get
			{
				// The stored field is converted to an entity before the cast, so a null result
				// stays null and a result of any other type throws InvalidCastException.
				return (Staff.Worker)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "Worker"));
			}
			set
			{
				// Assigning writes into the existing Worker field object instead of replacing the
				// field.
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "Worker") , value);
			}
		}
		public EntityCollections.EntityCollection DispDirects
		{
			get
			{
				// The collection is returned straight from the field set with no conversion and
				// has no setter, so callers always receive the collection object held by this
				// instance.
				return (EntityCollections.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DispDirects");
			}
		}
		/// <summary>
		/// With no session, EntityFactory creates the record; with a session, EntityLoader does,
		/// and f passes through unchanged either way.
		/// </summary>
		public static DispDirectFile FetchOrCreate(bool f = true , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispDirectFile)Runtime2.EntityFactory.Create("IXRARIX.DISP_DIRECT_FILE" , f);
			}
			else
			{
				return (DispDirectFile)Runtime2.EntityLoader.Create(s , "IXRARIX.DISP_DIRECT_FILE" , f);
			}
		}
		/// <summary>
		/// f is the key; lookup uses EntityCreator.Find without a session and EntityFinder.Find
		/// with one.
		/// </summary>
		public static DispDirectFile FetchByKey(object f , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispDirectFile)Runtime2.EntityCreator.Find("IXRARIX.DISP_DIRECT_FILE" , f);
			}
			else
			{
				return (DispDirectFile)Runtime2.EntityFinder.Find(s , "IXRARIX.DISP_DIRECT_FILE" , f);
			}
		}
		public static readonly FieldNames.FieldName VersionKey = new FieldNames.FieldName("VERSION");
		public static readonly FieldNames.FieldName DataKey = new FieldNames.FieldName("DATA");
		public static readonly FieldNames.FieldName FileNameKey = new FieldNames.FieldName("FILENAME");
		public static readonly FieldNames.FieldName FileName1Key = new FieldNames.FieldName("FILENAME1");
		public static readonly FieldNames.FieldName ReceivedDateKey = new FieldNames.FieldName("ReceivedDate");
		public static readonly FieldNames.FieldName ReceivedTimeKey = new FieldNames.FieldName("ReceivedTime");
		public static readonly FieldNames.FieldName YearKey = new FieldNames.FieldName("YEAR");
		public static readonly FieldNames.FieldName MonthKey = new FieldNames.FieldName("MONTH");
		public static readonly FieldNames.FieldName CodeMoKey = new FieldNames.FieldName("CODE_MO");
		public static readonly FieldNames.FieldName SmoKey = new FieldNames.FieldName("SMO");
		public static readonly FieldNames.FieldName QZapKey = new FieldNames.FieldName("Q_ZAP");
		public static readonly FieldNames.FieldName EmpKey = new FieldNames.FieldName("EMP");
		public static readonly FieldNames.FieldName WorkerKey = new FieldNames.FieldName("Worker");
		/// <summary>
		/// Every key string must match its accessor's string exactly, including case, as with
		/// "ReceivedDate" and "Q_ZAP".
		/// </summary>
		public static readonly FieldNames.FieldName DispDirectsKey = new FieldNames.FieldName("DispDirects");
    }
}
