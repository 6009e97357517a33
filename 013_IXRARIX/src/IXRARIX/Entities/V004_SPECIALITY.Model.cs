/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of medical
 * specialities, holding an int code, a name and two date fields. Properties fetch typed holders
 * from the inherited Fields collection by the key constants. The static GetInstance overloads
 * return new or keyed objects, through the inherited static lookup or a given Apartment.
 */
using System;

using System.Runtime.Serialization;

using GEst;
using GEst.Expression;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
//====== !!! PLACE NO USING AT THIS LINE !!! =================
namespace IXRARIX.Entities
{
	[Serializable]
	public class V004_SPECIALITY:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDMSP = "IDMSP";
		public const string aMSPNAME = "MSPNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Классификатор медицинских специальностей";
		/// <summary>
		/// Entity name given to the base by the public constructor and used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V004_SPECIALITY";
		#endregion
 

		#region Constructors 
		public V004_SPECIALITY( ):
			base(_Entity) {
		}

		protected V004_SPECIALITY( string DataName ):
			base( DataName ) {
		}

		protected V004_SPECIALITY( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		protected V004_SPECIALITY( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V004_SPECIALITY( od, apartment, pkValue );
		}

		/// <summary>
		/// Builds the copy with this instance's DataName, not _Entity, through the protected string
		/// constructor.
		/// </summary>
		protected override BaseObject KernelGetObject( ) {
			return new V004_SPECIALITY( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		/// <summary>
		/// The cast throws if the holder under aIDMSP is not an IntField.
		/// </summary>
		public IntField IDMSP { get { return (IntField)Fields[aIDMSP]; } }

		public StringField MSPNAME { get { return (StringField)Fields[aMSPNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }


		#endregion Public fields

		#region Get instance static
		public static V004_SPECIALITY GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V004_SPECIALITY ) GetInstance( _Entity, isNew );
			}
			else {
				return (V004_SPECIALITY ) apartment.GetInstance( _Entity, isNew );
			}
		}

		/// <summary>
		/// A null apartment falls back to the inherited static lookup; the result is cast to this
		/// type.
		/// </summary>
		public static V004_SPECIALITY GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V004_SPECIALITY ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V004_SPECIALITY ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		/// <summary>
		/// Holds the same literal as aIDMSP without referencing it, so both must change together.
		/// </summary>
		public static readonly StepString siaIDMSP = new StepString("IDMSP");

		public static readonly StepString siaMSPNAME = new StepString("MSPNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");


		#endregion Steps

	}
}
