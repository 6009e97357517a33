/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of results of
 * seeking medical care. It holds an int code, a name, two dates, OtherCode, RegionalCode and
 * RegionalName. Besides its own typed holders read from the inherited Fields collection, DL_USLOV
 * links each record to a V006_MEDICAL_TERMS object. Static GetInstance overloads return new or
 * keyed objects, through the inherited static lookup or a given Apartment.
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
	public class V009_RESULT:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDRMP = "IDRMP";
		public const string aRMPNAME = "RMPNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aOtherCode = "OtherCode";
		public const string aRegionalCode = "RegionalCode";
		public const string aRegionalName = "RegionalName";
		/// <summary>
		/// Key of the field whose Value holds a V006_MEDICAL_TERMS object rather than a plain
		/// value.
		/// </summary>
		public const string pDL_USLOV = "DL_USLOV";
		public const string ObjectDescription = "Классификатор результатов обращения за медицинской помощью";
		public const string _Entity = "IXRARIX.V009_RESULT";
		#endregion
 

		#region Constructors 
		public V009_RESULT( ):
			base(_Entity) {
		}

		/// <summary>
		/// Keeps a given data name instead of _Entity; KernelGetObject() uses it to copy this
		/// instance's DataName.
		/// </summary>
		protected V009_RESULT( string DataName ):
			base( DataName ) {
		}

		protected V009_RESULT( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		protected V009_RESULT( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V009_RESULT( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V009_RESULT( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDRMP { get { return (IntField)Fields[aIDRMP]; } }

		public StringField RMPNAME { get { return (StringField)Fields[aRMPNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

		/// <summary>
		/// OtherCode is an IntField, while RegionalCode and RegionalName are StringFields.
		/// </summary>
		public IntField OtherCode { get { return (IntField)Fields[aOtherCode]; } }

		public StringField RegionalCode { get { return (StringField)Fields[aRegionalCode]; } }

		public StringField RegionalName { get { return (StringField)Fields[aRegionalName]; } }

		public V006_MEDICAL_TERMS DL_USLOV { 
			// Casts the field's Value to V006_MEDICAL_TERMS; a null Value yields null and any
			// other type makes the cast throw.
			get { return (V006_MEDICAL_TERMS ) Fields[ pDL_USLOV ].Value; }
			// Stores the object itself in Value; the typed setter lets only V006_MEDICAL_TERMS in
			// through this property.
			set { Fields[ pDL_USLOV ].Value = value; }
		}


		#endregion Public fields

		#region Get instance static
		public static V009_RESULT GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V009_RESULT ) GetInstance( _Entity, isNew );
			}
			else {
				return (V009_RESULT ) apartment.GetInstance( _Entity, isNew );
			}
		}

		/// <summary>
		/// An int key such as 7 binds here, since it converts to object but not to bool.
		/// </summary>
		public static V009_RESULT GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V009_RESULT ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V009_RESULT ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		public static readonly StepString siaIDRMP = new StepString("IDRMP");

		public static readonly StepString siaRMPNAME = new StepString("RMPNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString siaOtherCode = new StepString("OtherCode");

		public static readonly StepString siaRegionalCode = new StepString("RegionalCode");

		public static readonly StepString siaRegionalName = new StepString("RegionalName");

		/// <summary>
		/// Repeats the literal of pDL_USLOV instead of referencing it, so a rename changes both.
		/// </summary>
		public static readonly StepString sipDL_USLOV = new StepString( "DL_USLOV");

		#endregion Steps

	}
}
