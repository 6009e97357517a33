/*
 * Maps one persisted record stored under the data name "IXRARIX.DISP_DIRECT_DN_FACT" onto typed
 * properties. Each property gets this instance's field set from EntityAccess.GetFields, picks one
 * field by its string name and casts it to the expected value type. The two reference properties,
 * DsDisp and DispDirect, also pass the field through ValueConverter.ToEntity when read and write
 * back through ValueWriter.SetValue. The static factories use a session-bound path only when a
 * session is passed, and the static FieldName keys repeat the field strings for callers that
 * address fields by name.
 */
using system = System;

namespace DispDirectDnFacts
{
	/// <summary>
	/// Persisted under the data name "IXRARIX.DISP_DIRECT_DN_FACT"; the same string appears in the
	/// constructor and both static lookups, so a rename must change all three.
	/// </summary>
	[system.Serializable()]
	public class DispDirectDnFact : Common.Data.PersistentObjectBase
	{
		public DispDirectDnFact() : base("IXRARIX.DISP_DIRECT_DN_FACT")
		{
		}
		/// <summary>
		/// Lets a derived type reuse this mapping under its own data name; CreateCopy also goes
		/// through it.
		/// </summary>
		protected DispDirectDnFact(string DataName) : base(DataName)
		{
		}
		protected DispDirectDnFact(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od , apartment, pkValue)
		{
		}
		protected DispDirectDnFact(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Builds an instance bound to the given definition, session and key value, passing all
		/// three through unchanged.
		/// </summary>
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new DispDirectDnFact(f , s , ap );
		}
		/// <summary>
		/// The copy takes the data name read from this instance, not the fixed name used by the
		/// public constructor.
		/// </summary>
		protected override EntityModels.EntityInstance CreateCopy()
		{
			return new DispDirectDnFact(Runtime2.EntityHelper.GetDataName(this));
		}

		public Types.IdValue DispDirectDnFactId
		{
			get
			{
				// The field string is "DispDirectDnFactID" with a capital ID, and
				// DispDirectDnFactIdKey must use exactly the same spelling.
				return (Types.IdValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DispDirectDnFactID");
			}
		}
		public DateTypes.DateValue DateIn
		{
			get
			{
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DATE_IN");
			}
		}
		public TextTypes.TextValue SnilsVr
		{
			get
			{
				return (TextTypes.TextValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "SNILS_VR");
			}
		}
		public DateTypes.DateValue DatePoc
		{
			get
			{
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DATE_POC");
			}
		}
		public DateTypes.DateValue DateOut
		{
			get
			{
				return (DateTypes.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DATE_OUT");
			}
		}
		public CodeTypes2.CodeValue ResultOut
		{
			get
			{
				// ResultOut is cast to CodeTypes2.CodeValue, a different type from the
				// CodeTypes.CodeValue used by the other entities in this project.
				return (CodeTypes2.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "RESULT_OUT");
			}
		}
		public MedicalCodes2.Mkb DsDisp
		{
			get
			{
				// The raw field is turned into an entity before the cast, so a result of any other
				// type throws InvalidCastException, while a null result stays null.
				return (MedicalCodes2.Mkb)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DS_DISP"));
			}
			set
			{
				// The setter writes the value into the existing field object rather than replacing
				// the field in the set.
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DS_DISP") , value);
			}
		}
		public Dispensary.DispDirect DispDirect
		{
			get
			{
				return (Dispensary.DispDirect)Runtime2.ValueConverter.ToEntity(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DispDirect"));
			}
			set
			{
				Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this) , "DispDirect") , value);
			}
		}
		/// <summary>
		/// With no session the record comes from EntityFactory, otherwise from EntityLoader bound
		/// to s; in both cases f is passed through unchanged.
		/// </summary>
		public static DispDirectDnFact FetchOrCreate(bool f = true , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispDirectDnFact)Runtime2.EntityFactory.Create("IXRARIX.DISP_DIRECT_DN_FACT" , f);
			}
			else
			{
				return (DispDirectDnFact)Runtime2.EntityLoader.Create(s , "IXRARIX.DISP_DIRECT_DN_FACT" , f);
			}
		}
		/// <summary>
		/// f is the key value; lookup goes through EntityCreator.Find when there is no session and
		/// EntityFinder.Find when there is one.
		/// </summary>
		public static DispDirectDnFact FetchByKey(object f , Domain.Session s = null)
		{
			if (s == null)
			{
				return (DispDirectDnFact)Runtime2.EntityCreator.Find("IXRARIX.DISP_DIRECT_DN_FACT" , f);
			}
			else
			{
				return (DispDirectDnFact)Runtime2.EntityFinder.Find(s , "IXRARIX.DISP_DIRECT_DN_FACT" , f);
			}
		}
		/// <summary>
		/// Each key repeats the string its property reads, so renaming a field means changing both
		/// places.
		/// </summary>
		public static readonly FieldNames.FieldName DispDirectDnFactIdKey = new FieldNames.FieldName("DispDirectDnFactID");
		public static readonly FieldNames.FieldName DateInKey = new FieldNames.FieldName("DATE_IN");
		public static readonly FieldNames.FieldName SnilsVrKey = new FieldNames.FieldName("SNILS_VR");
		public static readonly FieldNames.FieldName DatePocKey = new FieldNames.FieldName("DATE_POC");
		public static readonly FieldNames.FieldName DateOutKey = new FieldNames.FieldName("DATE_OUT");
		public static readonly FieldNames.FieldName ResultOutKey = new FieldNames.FieldName("RESULT_OUT");
		public static readonly FieldNames.FieldName DsDispKey = new FieldNames.FieldName("DS_DISP");
		public static readonly FieldNames.FieldName DispDirectKey = new FieldNames.FieldName("DispDirect");
    }
}
