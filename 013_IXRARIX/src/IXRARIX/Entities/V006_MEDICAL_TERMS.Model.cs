/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of conditions under
 * which medical care is given. It holds an int code, a name, two dates, an int OtherCode and a
 * string RegionalCode. Properties read typed holders from the inherited Fields collection by the
 * key constants, and V009_RESULT refers to objects of this type through its DL_USLOV property.
 * Static GetInstance overloads supply new or keyed objects, through the inherited static lookup or
 * a given Apartment.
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
	public class V006_MEDICAL_TERMS:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDUMP = "IDUMP";
		public const string aUMPNAME = "UMPNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aOtherCode = "OtherCode";
		public const string aRegionalCode = "RegionalCode";
		public const string ObjectDescription = "Классификатор условий оказания медицинской помощи";
		/// <summary>
		/// Entity name given to the base by the public constructor and used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V006_MEDICAL_TERMS";
		#endregion
 

		#region Constructors 
		public V006_MEDICAL_TERMS( ):
			base(_Entity) {
		}

		protected V006_MEDICAL_TERMS( string DataName ):
			base( DataName ) {
		}

		protected V006_MEDICAL_TERMS( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		/// <summary>
		/// Deserialization constructor; the stored state goes straight to the base.
		/// </summary>
		protected V006_MEDICAL_TERMS( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V006_MEDICAL_TERMS( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V006_MEDICAL_TERMS( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDUMP { get { return (IntField)Fields[aIDUMP]; } }

		public StringField UMPNAME { get { return (StringField)Fields[aUMPNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

		/// <summary>
		/// OtherCode is an IntField while RegionalCode below is a StringField, so each cast must
		/// match its own field type.
		/// </summary>
		public IntField OtherCode { get { return (IntField)Fields[aOtherCode]; } }

		public StringField RegionalCode { get { return (StringField)Fields[aRegionalCode]; } }


		#endregion Public fields

		#region Get instance static
		public static V006_MEDICAL_TERMS GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V006_MEDICAL_TERMS ) GetInstance( _Entity, isNew );
			}
			else {
				return (V006_MEDICAL_TERMS ) apartment.GetInstance( _Entity, isNew );
			}
		}

		/// <summary>
		/// An int key such as 3 binds here, since it converts to object but not to bool; a null
		/// apartment uses the inherited static lookup.
		/// </summary>
		public static V006_MEDICAL_TERMS GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V006_MEDICAL_TERMS ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V006_MEDICAL_TERMS ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		public static readonly StepString siaIDUMP = new StepString("IDUMP");

		public static readonly StepString siaUMPNAME = new StepString("UMPNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		/// <summary>
		/// Repeats the literal of aOtherCode rather than referencing it, so a rename changes both.
		/// </summary>
		public static readonly StepString siaOtherCode = new StepString("OtherCode");

		public static readonly StepString siaRegionalCode = new StepString("RegionalCode");


		#endregion Steps

	}
}
