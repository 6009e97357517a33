/*
 * Wraps the "IES.INSURED_RIGTH_PROTECT_FILE" data object as a typed entity. Constructors and the
 * two overrides let the entity runtime build and copy instances, and accessors read and write
 * named fields of this instance's field set. The static Create and CreateFromKey methods get
 * instances either globally or through a given session. Every accessor looks its field up by a
 * string name on each call, and the static constructor builds FieldName objects from the same nine
 * strings, so a renamed field must change in both places.
 */
using System;
using System.Runtime.Serialization;

namespace InsuredRightProtection
{
    [Serializable()]
	public partial class InsuredRightProtectFile : EntityBases.EntityBase
	{
		/// <summary>
		/// The public constructor always binds to the fixed data name that Create and CreateFromKey
		/// also use.
		/// </summary>
		public InsuredRightProtectFile(): base("IES.INSURED_RIGTH_PROTECT_FILE")
		{
		}
		
		protected InsuredRightProtectFile(string DataName): base(DataName)
		{
		}
		
		protected InsuredRightProtectFile(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		
		
		/// <summary>
		/// Serialization uses this constructor to rebuild an instance, handing the stored info and
		/// context to the base type.
		/// </summary>
		protected InsuredRightProtectFile(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override EntityModels.EntityInstance CreateWith(Data2.ObjectDefinition f, Domain.Session s, object ap)
		{
			return new InsuredRightProtectFile(f, s, ap);
		}

		protected override EntityModels.EntityInstance CreateClone()
		{
			// The clone reuses this instance's data name rather than the fixed default, so it
			// keeps whatever name this instance was built with.
			return new InsuredRightProtectFile(Runtime2.EntityHelper.GetDataName(this));
		}
    
		public CodeValues.CodeValue Year()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "YEAR");
		}
		public DateValues.DateValue Data()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DATA");
		}
		public CodeValues.CodeValue Day()
		{
			return (CodeValues.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DAY");
		}
		public DateValues.DateValue ReceivedDate()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReceivedDate");
		}
		public DateValues.DateValue ReceivedTime()
		{
			return (DateValues.DateValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ReceivedTime");
		}
		/// <summary>
		/// Month is typed from CodeValues2, not CodeValues like Year and Day, so callers must
		/// expect that other type.
		/// </summary>
		public CodeValues2.CodeValue Month()
		{
			return (CodeValues2.CodeValue)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "MONTH");
		}
		public HealthInsurer.Registry.SmoRecord GetSmoReference()
		{
			// Reference fields pass through ValueConverter.ToObject before the cast, unlike the
			// value fields above, which are cast directly.
			return (HealthInsurer.Registry.SmoRecord)Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"));
		}
		public void SetSmoReference(HealthInsurer.Registry.SmoRecord value)
		{
			// The value is written through ValueWriter into the same "F002Smo" field that
			// GetSmoReference reads.
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "F002Smo"), value);
		}
		public InsuranceRecords.InsuredRightProtect GetInsuredRightProtect()
		{
			return (InsuranceRecords.InsuredRightProtect)Runtime2.ValueConverter.ToObject(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"));
		}
		public void SetInsuredRightProtect(InsuranceRecords.InsuredRightProtect value)
		{
			Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtect"), value);
		}
		public Collections2.EntityCollection InsuredRightProtects()
		{
			// The collection field is returned as it is, cast without the ValueConverter step used
			// for single references.
			return (Collections2.EntityCollection)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "InsuredRigthProtects");
		}
		
		#region DataHandling
		
		public static InsuredRightProtectFile Create(bool findInDB = true, Domain.Session s = null)
		{
			// With no session the entity comes from EntityFactory, and with one it comes from
			// EntityLoader inside that session. findInDB is passed through unchanged in both
			// cases. A result of another type makes the cast throw InvalidCastException.
			return s == null ? (InsuredRightProtectFile)Runtime2.EntityFactory.GetEntity("IES.INSURED_RIGTH_PROTECT_FILE", findInDB)  : (InsuredRightProtectFile)Runtime2.EntityLoader.GetEntity(s, "IES.INSURED_RIGTH_PROTECT_FILE", findInDB);
		}


        public static InsuredRightProtectFile CreateFromKey(object pkKey, Domain.Session s = null)
		{
			// This uses the same session split as Create: EntityCreator without a session and
			// EntityFinder with one, both keyed by pkKey.
			return s == null ? (InsuredRightProtectFile)Runtime2.EntityCreator.GetEntityByKey("IES.INSURED_RIGTH_PROTECT_FILE", pkKey)  : (InsuredRightProtectFile)Runtime2.EntityFinder.GetEntityByKey(s, "IES.INSURED_RIGTH_PROTECT_FILE", pkKey);
		}

		#endregion

		static InsuredRightProtectFile()
		{
			// This runs once before the type is first used. Each string must match the accessor
			// strings above exactly, spelling and case included.
			YearField = new FieldNames.FieldName("YEAR");
			DataField = new FieldNames.FieldName("DATA");
			DayField = new FieldNames.FieldName("DAY");
			ReceivedDateField = new FieldNames.FieldName("ReceivedDate");
			ReceivedTimeField = new FieldNames.FieldName("ReceivedTime");
			MonthField = new FieldNames.FieldName("MONTH");
			SmoField = new FieldNames.FieldName("F002Smo");
			InsuredRightProtectField = new FieldNames.FieldName("InsuredRigthProtect");
			InsuredRightProtectsField = new FieldNames.FieldName("InsuredRigthProtects");
		}
	}
}
