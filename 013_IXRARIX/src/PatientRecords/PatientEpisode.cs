/*
 * Wraps one "IXRARIX.PATIENT_SLUCH" record as a typed entity. Each accessor fetches the record's
 * fields, picks one by its string name, and either returns that field object or converts its
 * value. Instances come from Create or OpenByKey. The framework then calls CreateInstance and
 * CloneEntity back to build further instances of this class.
 */
using System;
using Runtime2;

namespace PatientRecords
{
	[Serializable]
	public partial class PatientEpisode : Common.Data.PersistentObjectBase
	{
		/// <summary>
		/// The public constructor binds the entity to the "IXRARIX.PATIENT_SLUCH" definition;
		/// Create and OpenByKey below use the same name, so all three must change together.
		/// </summary>
		public PatientEpisode() : 
				base("IXRARIX.PATIENT_SLUCH")
		{
		}
		
		protected PatientEpisode(string DataName) : 
				base(DataName)
		{
		}
		
		protected PatientEpisode(Data2.ObjectDefinition od, Domain.Session apartment, object pkValue) : 
				base(od, apartment, pkValue)
		{
		}
		
		protected PatientEpisode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : 
				base(info, context)
		{
		}
		
		protected override EntityModels.EntityInstance CreateInstance(Data2.ObjectDefinition definition, Domain.Session session, object pkValue)
		{
			// The framework calls this back with a definition, session and key. Building the
			// object here keeps every instance it makes typed as PatientEpisode.
			return new PatientEpisode(definition, session, pkValue);
		}
		
		protected override EntityModels.EntityInstance CloneEntity()
		{
			// Only the data name read from this instance is passed on, and the copy is built
			// through the protected string constructor.
			return new PatientEpisode(EntityHelper.GetDataName(this));
		}

		public Types.IdValue GetPatientSluchId()
		{
			// The id field object is cast and returned directly, with no setter in this class.
			// Patient and SchetSluch below instead unwrap their values through ValueConverter and
			// write through ValueWriter.
			return (Types.IdValue)(object)(FieldAccessor.GetField(EntityAccess.GetFields(this), "PatientSluchID"));
		}
		
		public PatientData.Patient GetPatient()
		{
			return (PatientData.Patient)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Patient")));
		}
		
		public void SetPatient(PatientData.Patient value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "Patient"), value);
		}
		
		public Insurance.Claims.AccountCase GetSchetSluch()
		{
			return (Insurance.Claims.AccountCase)(ValueConverter.GetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch")));
		}
		
		public void SetSchetSluch(Insurance.Claims.AccountCase value)
		{
			ValueWriter.SetValue(FieldAccessor.GetField(EntityAccess.GetFields(this), "SchetSluch"), value);
		}

		public static PatientEpisode Create(bool initialize = true, Domain.Session session = null)
		{
			// With no session the entity comes from EntityFactory. With one, EntityLoader receives
			// it. The initialize flag passes through unchanged on both paths.
			if (session == null)
			{
				return (PatientEpisode)(object)(EntityFactory.Create("IXRARIX.PATIENT_SLUCH", initialize));
			}
			
			return (PatientEpisode)(object)(EntityLoader.Create(session, "IXRARIX.PATIENT_SLUCH", initialize));
		}
		
		public static PatientEpisode OpenByKey(object key, Domain.Session session = null)
		{
			// Same split as Create: EntityCreator is used without a session and EntityFinder with
			// one, both for the same definition name.
			if (session == null)
			{
				return (PatientEpisode)(object)(EntityCreator.OpenByKey("IXRARIX.PATIENT_SLUCH", key));
			}
			
			return (PatientEpisode)(object)(EntityFinder.OpenByKey(session, "IXRARIX.PATIENT_SLUCH", key));
		}
		
		static PatientEpisode()
		{
			// Each string here equals a name the accessors pass to FieldAccessor.GetField, so
			// renaming a field means changing both places.
			PatientSluchIdField = new FieldNames.FieldName("PatientSluchID");
			PatientField = new FieldNames.FieldName("Patient");
			SchetSluchField = new FieldNames.FieldName("SchetSluch");
		}
	}
}
