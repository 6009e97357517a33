/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of types of medical
 * care, with an int code, a name, two dates and a string RegionalCode. Properties read typed
 * holders from the inherited Fields collection by the key constants. Static GetInstance overloads
 * return new or keyed objects, through the inherited static lookup or a given Apartment, and the
 * KernelGetObject overrides keep base-made copies of this type.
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
	public class V008_MEDICAL_TYPE:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDVMP = "IDVMP";
		public const string aVMPNAME = "VMPNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aRegionalCode = "RegionalCode";
		public const string ObjectDescription = "Классификатор видов медицинской помощи";
		/// <summary>
		/// Entity name given to the base by the public constructor and used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V008_MEDICAL_TYPE";
		#endregion
 

		#region Constructors 
		public V008_MEDICAL_TYPE( ):
			base(_Entity) {
		}

		protected V008_MEDICAL_TYPE( string DataName ):
			base( DataName ) {
		}

		protected V008_MEDICAL_TYPE( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		/// <summary>
		/// Deserialization constructor; the stored state goes straight to the base.
		/// </summary>
		protected V008_MEDICAL_TYPE( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V008_MEDICAL_TYPE( od, apartment, pkValue );
		}

		/// <summary>
		/// Builds the copy with this instance's DataName through the protected string constructor.
		/// </summary>
		protected override BaseObject KernelGetObject( ) {
			return new V008_MEDICAL_TYPE( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDVMP { get { return (IntField)Fields[aIDVMP]; } }

		public StringField VMPNAME { get { return (StringField)Fields[aVMPNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

		/// <summary>
		/// Unlike the int code IDVMP, RegionalCode is held as a StringField.
		/// </summary>
		public StringField RegionalCode { get { return (StringField)Fields[aRegionalCode]; } }


		#endregion Public fields

		#region Get instance static
		public static V008_MEDICAL_TYPE GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V008_MEDICAL_TYPE ) GetInstance( _Entity, isNew );
			}
			else {
				return (V008_MEDICAL_TYPE ) apartment.GetInstance( _Entity, isNew );
			}
		}

		/// <summary>
		/// A null apartment falls back to the inherited static lookup; otherwise the given
		/// Apartment resolves the key.
		/// </summary>
		public static V008_MEDICAL_TYPE GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V008_MEDICAL_TYPE ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V008_MEDICAL_TYPE ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		public static readonly StepString siaIDVMP = new StepString("IDVMP");

		public static readonly StepString siaVMPNAME = new StepString("VMPNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		/// <summary>
		/// Repeats the literal of aRegionalCode rather than referencing it.
		/// </summary>
		public static readonly StepString siaRegionalCode = new StepString("RegionalCode");


		#endregion Steps

	}
}
