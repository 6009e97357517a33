/*
 * Models an expert's certificate as a persistent entity stored under the data name
 * IES.EXPERT_CERTIFICATE. Each accessor finds its value by storage name in the entity's field set.
 * Text and date fields are read-only here. The four references, three specialty lookups and the
 * expert's specialty, have getters and setters that go through the value converter and writer.
 * Validation requires exactly one of the three specialty lookups to be set, and formatting builds
 * a one-line summary for the computed asString field. Static Get and GetByKey create or find
 * instances, with or without a session.
 */
using System;
using Registry.Experts;
namespace Registry.Certificates {
    /// <summary>
    /// Document entity
    /// </summary>
	[Serializable()]
	public class ExpertCertificate : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// The public constructor binds to IES.EXPERT_CERTIFICATE, the same data name that Get and
		/// GetByKey pass to the runtime.
		/// </summary>
		public ExpertCertificate() : base("IES.EXPERT_CERTIFICATE")
		{
		}
		protected ExpertCertificate(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Builds an instance tied to a definition, session and primary key; CreateNew routes
		/// through it so the base class can produce instances of this concrete type.
		/// </summary>
		protected ExpertCertificate(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Needed because the class is marked Serializable and the base class restores its state
		/// from the serialization info.
		/// </summary>
		protected ExpertCertificate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		protected override EntityModels.EntityInstance CreateNew(Data2.ObjectDefinition definition, Domain.Session session, object key)
		{
			return new ExpertCertificate(definition, session, key);
		}
		protected override EntityModels.EntityInstance CreateCopy()
		{
			// The copy gets the data name of the current instance rather than the fixed
			// IES.EXPERT_CERTIFICATE, so a copy of an instance bound to another data name keeps
			// that name.
			return new ExpertCertificate(Runtime2.EntityHelper.GetDataName(this));
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public DateValues.DateValue DateEnd()
		{
return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateEnd");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public TextValues.TextValue Certificate()
		{
return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Certificate");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public TextValues.TextValue Series()
		{
// The storage name is "Seria", not "Series"; SeriesField below holds the same string.
return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Seria");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public TextValues.TextValue Number()
		{
return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Number");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public DateValues.DateValue DateBegin()
		{
return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateBegin");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public DateValues.DateValue DateProlongation()
		{
return (DateValues.DateValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "DateProlongation");
		}
		/// <summary>
		/// Attribute 'positionCertificat'
		/// </summary>
		public TextValues.TextValue Issued()
		{
return (TextValues.TextValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "Issued");
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "Speciality"
		/// </summary>
		public Specialities.Speciality Speciality()
		{
// Reference getters convert the raw field through ValueConverter, while the plain text and date
// getters only cast the field object itself.
return (Specialities.Speciality)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V004Speciality"));
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "Speciality"
		/// </summary>
		public void Speciality(Specialities.Speciality value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V004Speciality"), value);
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "MedicalNorm"
		/// </summary>
		public App.Specialties.MedicalSpecialty MedSpec()
		{
return (App.Specialties.MedicalSpecialty)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V015Medspec"));
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "MedicalNorm"
		/// </summary>
		public void MedSpec(App.Specialties.MedicalSpecialty value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V015Medspec"), value);
		}
		/// <summary>
		/// Accociation 'expertSpeciality' with class "SpecialityExpert"
		/// </summary>
		public SpecialityExperts.ExpertSpeciality ExpertSpeciality()
		{
return (SpecialityExperts.ExpertSpeciality)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"));
		}
		/// <summary>
		/// Accociation 'expertSpeciality' with class "SpecialityExpert"
		/// </summary>
		public void ExpertSpeciality(SpecialityExperts.ExpertSpeciality value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertSpeciality"), value);
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "MedSpec"
		/// </summary>
		public Ies.MedSpecs.MedSpec MedSpecDirectory()
		{
return (Ies.MedSpecs.MedSpec)Runtime2.ValueConverter.GetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"));
		}
		/// <summary>
		/// Accociation 'Cetrificatspeciality' with class "MedSpec"
		/// </summary>
		public void MedSpecDirectory(Ies.MedSpecs.MedSpec value)
		{
Runtime2.ValueWriter.SetValue(Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "V021MedSpec"), value);
		}
		/// <summary>
		/// Property 'ExpertCertificateID'
		/// </summary>
		public Types.IdValue ExpertCertificateId()
		{
return (Types.IdValue)(object)Runtime2.FieldAccessor.GetField(Runtime2.EntityAccess.GetFields(this), "ExpertCertificateID");
		}
				#region From Document file
		/// <summary>
		/// These field-name constants repeat the literal names used in the accessors above;
		/// renaming a storage field means changing both places.
		/// </summary>
		protected static readonly FieldNames.FieldName ExpertCertificateIdField = new FieldNames.FieldName("ExpertCertificateID");
				#endregion

				#region From DocumentCertificateExpert file
		protected static readonly FieldNames.FieldName DateEndField = new FieldNames.FieldName("DateEnd");
		protected static readonly FieldNames.FieldName CertificateField = new FieldNames.FieldName("Certificate");
		protected static readonly FieldNames.FieldName SeriesField = new FieldNames.FieldName("Seria");
		protected static readonly FieldNames.FieldName NumberField = new FieldNames.FieldName("Number");
		protected static readonly FieldNames.FieldName DateBeginField = new FieldNames.FieldName("DateBegin");
		protected static readonly FieldNames.FieldName DateProlongationField = new FieldNames.FieldName("DateProlongation");
		protected static readonly FieldNames.FieldName IssuedField = new FieldNames.FieldName("Issued");
		protected static readonly FieldNames.FieldName SpecialityField = new FieldNames.FieldName("V004Speciality");
		protected static readonly FieldNames.FieldName MedSpecField = new FieldNames.FieldName("V015Medspec");
		protected static readonly FieldNames.FieldName ExpertSpecialityField = new FieldNames.FieldName("ExpertSpeciality");
		protected static readonly FieldNames.FieldName MedSpecDirectoryField = new FieldNames.FieldName("V021MedSpec");
		/// <summary>
		/// Require constraint for 'CetrificatPositin' Document
		/// </summary>
		protected override Validation.ValidationResult ValidateSpeciality(ValidationSupport.ValidationContext context)
		{
// Starts from the base validation result, so the specialty errors below are added to whatever the
// base validator already reported.
var result = Runtime2.BaseValidator.Validate(this, context);
			// None of the three specialty lookups is set: the same "a specialty must be given from
			// one of the directories" error is attached to each of the three fields so every one
			// of them is flagged.
			if ((object)Runtime2.CertificateSpecialityReader.GetSpeciality(this) == null && (object)Runtime2.CertificateMedSpecReader.GetMedSpec(this) == null && (object)Runtime2.CertificateMedSpecDirectoryReader.GetMedSpecDirectory(this) == null)
			{
Runtime2.ValidationErrors.AddError(result, this, SpecialityField, "Должна быть указана специальность по одному из справочников");
Runtime2.ValidationErrors.AddError(result, this, MedSpecField, "Должна быть указана специальность по одному из справочников");
Runtime2.ValidationErrors.AddError(result, this, MedSpecDirectoryField, "Должна быть указана специальность по одному из справочников");
			}
			// Counts how many lookups are filled; this case and the empty one above can never both
			// fire, so at most one set of three errors is added.
			int specialityCount = 0;
			if ((object)Runtime2.CertificateSpecialityReader.GetSpeciality(this) != null) specialityCount++;
			if ((object)Runtime2.CertificateMedSpecReader.GetMedSpec(this) != null) specialityCount++;
			if ((object)Runtime2.CertificateMedSpecDirectoryReader.GetMedSpecDirectory(this) != null) specialityCount++;
			// Example: Speciality and MedSpec set, MedSpecDirectory empty gives specialityCount 2,
			// so each of the three fields gets the "only one directory" error.
			if (specialityCount > 1)
			{
Runtime2.ValidationErrors.AddError(result, this, SpecialityField, "Должна быть указана специальность только по одному из справочников");
Runtime2.ValidationErrors.AddError(result, this, MedSpecField, "Должна быть указана специальность только по одному из справочников");
Runtime2.ValidationErrors.AddError(result, this, MedSpecDirectoryField, "Должна быть указана специальность только по одному из справочников");
			}
			return result;
		}
				#endregion

				#region From DocumentCreator file
		protected static readonly FieldNames.FieldName AsStringField = new FieldNames.FieldName("asString");
				#endregion

		protected override void FormatValue(FieldContexts.FieldContext context, FieldNames.FieldName fieldName)
		{
			// Only the computed asString field is built here, matched by the name of the field
			// held in the context rather than by the fieldName argument.
			if (Runtime2.TextComparer.AreEqual(Runtime2.FieldNameReader.GetName(Runtime2.FieldContextReader.GetField(context)), "asString"))
			{
				// Each date becomes dd.MM.yyyy text, or an empty string when the value is empty,
				// so missing dates leave blank slots instead of failing.
				var dateBegin = !Runtime2.ValueChecker.IsEmpty(Runtime2.CertificateDateReader.GetDateBegin(this)) ? Runtime2.DateReader.ToDateTime(Runtime2.CertificateDateReader.GetDateBegin(this)).ToString("dd.MM.yyyy") : string.Empty;
				var dateEnd = !Runtime2.ValueChecker.IsEmpty(Runtime2.CertificateDateReader.GetDateEnd(this)) ? Runtime2.DateReader.ToDateTime(Runtime2.CertificateDateReader.GetDateEnd(this)).ToString("dd.MM.yyyy") : string.Empty;
				var dateProlongation = !Runtime2.ValueChecker.IsEmpty(Runtime2.CertificateDateReader.GetDateProlongation(this)) ? Runtime2.DateReader.ToDateTime(Runtime2.CertificateDateReader.GetDateProlongation(this)).ToString("dd.MM.yyyy") : string.Empty;
				// Picks one specialty name in fixed priority: MedSpecDirectory first, then
				// Speciality, then MedSpec; if none is set the slot is empty.
				var speciality = (object)Runtime2.CertificateMedSpecDirectoryReader.GetMedSpecDirectory(this) != null ? Runtime2.StringFormatter.ToText(Runtime2.MedSpecNameReader.GetName(Runtime2.CertificateMedSpecDirectoryReader.GetMedSpecDirectory(this))) : (object)Runtime2.CertificateSpecialityReader.GetSpeciality(this) != null ? Runtime2.StringFormatter.ToText(Runtime2.SpecialityNameReader.GetName(Runtime2.CertificateSpecialityReader.GetSpeciality(this))) : (object)Runtime2.CertificateMedSpecReader.GetMedSpec(this) != null ? Runtime2.StringFormatter.ToText(Runtime2.MedicalSpecialtyNameReader.GetName(Runtime2.CertificateMedSpecReader.GetMedSpec(this))) : string.Empty;
				// Slots in order: series, number, begin date, specialty, issuer, prolongation
				// date, end date. A certificate with only series and number set yields text whose
				// date, specialty and issuer slots are blank.
				var text = Runtime2.TextFormatter.Format("Сертификат {0} {1} {2} присвоена специальность {3} {4} продлен {5}, действителен до {6}", new object[] { Runtime2.StringFormatter.ToText(Runtime2.CertificateTextReader.GetSeries(this)), Runtime2.StringFormatter.ToText(Runtime2.CertificateTextReader.GetNumber(this)), dateBegin, speciality, Runtime2.StringFormatter.ToText(Runtime2.CertificateTextReader.GetIssued(this)), dateProlongation, dateEnd });
Runtime2.ValueWriter.SetValue(context, text);
				return;
			}
			// Every other field falls back to the base formatter.
			Runtime2.BaseFormatter.FormatValue(this, context, fieldName);
		}

		public static ExpertCertificate Get(bool init = true, Domain.Session session = null)
		{
			// With no session the entity comes from EntityFactory; with one it is created through
			// EntityLoader within that session, with init passed on in both cases.
			if ((object)session == null)
			{
				return (ExpertCertificate)(object)Runtime2.EntityFactory.Create("IES.EXPERT_CERTIFICATE", init);
			}
			return (ExpertCertificate)(object)Runtime2.EntityLoader.Create(session, "IES.EXPERT_CERTIFICATE", init);
		}
		public static ExpertCertificate GetByKey(object key, Domain.Session session = null)
		{
			if ((object)session == null)
			{
				// Key lookup likewise uses EntityCreator without a session and EntityFinder within
				// a given session.
				return (ExpertCertificate)(object)Runtime2.EntityCreator.FindByKey("IES.EXPERT_CERTIFICATE", key);
			}
			return (ExpertCertificate)(object)Runtime2.EntityFinder.FindByKey(session, "IES.EXPERT_CERTIFICATE", key);
		}
	}
}
