/*
 * Holds one certificate record for an expert, with series, number, issue text and begin, end and
 * prolongation dates. The record links to a specialty through one of three reference entities:
 * V004_SPECIALITY, V015_MEDSPEC or V021_MED_SPEC. It also links to an owning EXPERT_SPECIALITY.
 * InternalValidate adds errors to all three specialty links when none of them is set and when all
 * of them are set. CalculateAttribute builds the computed "asString" text from these fields,
 * taking the specialty from whichever link it finds first.
 */
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using GEst.Common.Fields;

namespace IXRARIX.Entities
{
	[System.SerializableAttribute()]
	public class EXPERT_CERTIFICATE : IESDataObject
	{ 
		/// <summary>
		/// Names with prefix "a" back the typed field getters, and those with "p" back the
		/// entity-valued properties; "asString" is computed in CalculateAttribute rather than
		/// stored.
		/// </summary>
		public const string aExpertCertificateID = "ExpertCertificateID";
		public const string aDateEnd = "DateEnd";
		public const string aCertificate = "Certificate";
		public const string aSeria = "Seria";
		public const string aNumber = "Number";
		public const string aDateBegin = "DateBegin";
		public const string aDateProlongation = "DateProlongation";
		public const string aIssued = "Issued";
		public const string pV004Speciality = "V004Speciality";
		public const string pV015Medspec = "V015Medspec";
		public const string pExpertSpeciality = "ExpertSpeciality";
		public const string pV021MedSpec = "V021MedSpec";
		public const string aasString = "asString";
	
		public const string ObjectDescription = "Сертификат эксперта ЭКМП";
		public const string _Entity = "IES.EXPERT_CERTIFICATE";
	
		public static readonly StepString siaExpertCertificateID = new StepString( aExpertCertificateID );
		public static readonly StepString siaDateEnd = new StepString( aDateEnd );
		public static readonly StepString siaCertificate = new StepString( aCertificate );
		public static readonly StepString siaSeria = new StepString( aSeria );
		public static readonly StepString siaNumber = new StepString( aNumber );
		public static readonly StepString siaDateBegin = new StepString( aDateBegin );
		public static readonly StepString siaDateProlongation = new StepString( aDateProlongation );
		public static readonly StepString siaIssued = new StepString( aIssued );
		public static readonly StepString sipV004Speciality = new StepString( pV004Speciality );
		public static readonly StepString sipV015Medspec = new StepString( pV015Medspec );
		public static readonly StepString sipExpertSpeciality = new StepString( pExpertSpeciality );
		public static readonly StepString sipV021MedSpec = new StepString( pV021MedSpec );
		public static readonly StepString siaasString = new StepString( aasString );

		public EXPERT_CERTIFICATE() : base( _Entity )
		{
		}
		
		protected EXPERT_CERTIFICATE( string DataName ) : base( DataName ){}
		protected EXPERT_CERTIFICATE( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue ){}
		protected EXPERT_CERTIFICATE( SerializationInfo info, StreamingContext context ) : base( info, context ){}
	
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new EXPERT_CERTIFICATE( od, apartment, pkValue );
		}
		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_CERTIFICATE( this.DataName );
		}

		// Fields
		public GuidField ExpertCertificateID { get { return ( GEst.Common.Fields.GuidField )Fields[aExpertCertificateID]; } }
		public DateTimeField DateEnd { get { return ( GEst.Common.Fields.DateTimeField )Fields[aDateEnd]; } }
		public StringField Certificate { get { return ( GEst.Common.Fields.StringField )Fields[aCertificate]; } }
		public StringField Seria { get { return ( GEst.Common.Fields.StringField )Fields[aSeria]; } }
		public StringField Number { get { return ( GEst.Common.Fields.StringField )Fields[aNumber]; } }
		public DateTimeField DateBegin { get { return ( GEst.Common.Fields.DateTimeField )Fields[aDateBegin]; } }
		public DateTimeField DateProlongation { get { return ( GEst.Common.Fields.DateTimeField )Fields[aDateProlongation]; } }
		public StringField Issued { get { return ( GEst.Common.Fields.StringField )Fields[aIssued]; } }
		/// <summary>
		/// Each reference property casts the field's Value to the linked entity and stores an
		/// entity on set. InternalValidate treats a null result as "not set".
		/// </summary>
		public V004_SPECIALITY V004Speciality
		{
			get { return ( V004_SPECIALITY )Fields[pV004Speciality].Value; }
			set { 	Fields[pV004Speciality].Value = value; }
		}
		public V015_MEDSPEC V015Medspec
		{
			get { return ( V015_MEDSPEC )Fields[pV015Medspec].Value; }
			set { 	Fields[pV015Medspec].Value = value; }
		}
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return ( EXPERT_SPECIALITY )Fields[pExpertSpeciality].Value; }
			set { 	Fields[pExpertSpeciality].Value = value; }
		}
		public V021_MED_SPEC V021MedSpec
		{
			get { return ( V021_MED_SPEC )Fields[pV021MedSpec].Value; }
			set { 	Fields[pV021MedSpec].Value = value; }
		}

		/// <summary>
		/// Starts from the base class errors and adds specialty errors on top, keyed by the sip
		/// StepStrings so that each message attaches to its own reference field.
		/// </summary>
		protected override GEst.Common.ValidateErrorsCollection InternalValidate( GEst.ValidationContext context )
		{
GEst.Common.ValidateErrorsCollection validateErrors = base.InternalValidate( context );
// Case with none of the three links set: each link gets the message that a specialty must be given
// in one of the reference books. With only V015Medspec set, for example, neither this block nor
// the next one runs.
if( V015Medspec == null && V004Speciality == null && V021MedSpec == null )
{


	validateErrors[this, sipV004Speciality ] = "Должна быть указана специальность по одному из справочников";

	validateErrors[this, sipV015Medspec ] = "Должна быть указана специальность по одному из справочников";

	validateErrors[this, sipV021MedSpec ] = "Должна быть указана специальность по одному из справочников";
}
// Case with all three links set: each link gets the message that a specialty must be given in only
// one of the reference books.
if( V015Medspec != null && V004Speciality != null && V021MedSpec!=null )
{
	
	
	validateErrors[this, sipV004Speciality ] = "Должна быть указана специальность только по одному из справочников";
	
	validateErrors[this, sipV015Medspec ] = "Должна быть указана специальность только по одному из справочников";
	
	validateErrors[this, sipV021MedSpec ] = "Должна быть указана специальность только по одному из справочников";
}
return validateErrors;

		}

		/// <summary>
		/// Fills calculated attributes when the framework asks for them; any name other than
		/// asString falls through to the base implementation.
		/// </summary>
		protected override void CalculateAttribute( IObjectField of, StepString step )
		{
			switch( of.Description.Name )
			{
				case aasString:
					// Null dates become empty strings, so the placeholder stays blank; 5 March
					// 2020 renders as "05.03.2020".
					string d = DateBegin.IsNull ? string.Empty : DateBegin.Value.ToString( "dd.MM.yyyy" );
					string de = DateEnd.IsNull ? string.Empty : DateEnd.Value.ToString( "dd.MM.yyyy" );
					string dep = DateProlongation.IsNull ? string.Empty : DateProlongation.Value.ToString( "dd.MM.yyyy" );
					// Priority is V021MedSpec, then V015Medspec, then V004Speciality, each using
					// its own name field; with none set the specialty is empty.
					string speciality =V021MedSpec != null ? V021MedSpec.SPECNAME.Value : V015Medspec != null ? V015Medspec.NAME.Value : V004Speciality != null ? V004Speciality.MSPNAME.Value : string.Empty;
					// Placeholder order is series, number, begin date, specialty, Issued,
					// prolongation date, end date, so the end date comes last even though it is
					// declared first.
					string result=string.Format( "Сертификат {0} {1} {2} присвоена специальность {3} {4} продлен {5}, действителен до {6}"
						, Seria.Value, Number.Value, d, speciality, Issued.Value, dep , de );
					of.Value = result;
					break;
				default: base.CalculateAttribute( of, step ); break;
			}
		}

		/// <summary>
		/// Typed GetInstance pair; a null apartment uses the base lookup, any other uses that
		/// apartment.
		/// </summary>
		public static new EXPERT_CERTIFICATE GetInstance( bool isNew = true, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_CERTIFICATE )GetInstance( _Entity, isNew );
			else
				return ( EXPERT_CERTIFICATE )apartment.GetInstance( _Entity, isNew );
		}	
		public static new EXPERT_CERTIFICATE GetInstance( object primaryKey, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_CERTIFICATE )GetInstance( _Entity, primaryKey );
			else
				return ( EXPERT_CERTIFICATE )apartment.GetInstance( _Entity, primaryKey );
		}
	}
}
