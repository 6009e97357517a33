/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of methods of
 * paying for medical care. It holds an int code, a name, two dates, an int OtherCode and a Guid
 * V010PayID. Properties read typed holders from the inherited Fields collection by the key
 * constants. Static GetInstance overloads return new or keyed objects, through the inherited
 * static lookup or a given Apartment.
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
	public class V010_PAY:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDSP = "IDSP";
		public const string aSPNAME = "SPNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aOtherCode = "OtherCode";
		public const string aV010PayID = "V010PayID";
		public const string ObjectDescription = "Классификатор способов оплаты медицинской помощи";
		/// <summary>
		/// Entity name given to the base by the public constructor and used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V010_PAY";
		#endregion
 

		#region Constructors 
		public V010_PAY( ):
			base(_Entity) {
		}

		protected V010_PAY( string DataName ):
			base( DataName ) {
		}

		protected V010_PAY( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		/// <summary>
		/// Deserialization constructor; the stored state goes straight to the base.
		/// </summary>
		protected V010_PAY( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		/// <summary>
		/// Override so that base code building an object from a description, apartment and key
		/// receives this concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V010_PAY( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V010_PAY( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDSP { get { return (IntField)Fields[aIDSP]; } }

		public StringField SPNAME { get { return (StringField)Fields[aSPNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

		public IntField OtherCode { get { return (IntField)Fields[aOtherCode]; } }

		/// <summary>
		/// V010PayID is the only GuidField here; the cast throws if the holder under its key is of
		/// another type.
		/// </summary>
		public GuidField V010PayID { get { return (GuidField)Fields[aV010PayID]; } }


		#endregion Public fields

		#region Get instance static
		/// <summary>
		/// GetInstance() or GetInstance(true) binds here because bool is an exact match; a null
		/// apartment uses the inherited static lookup.
		/// </summary>
		public static V010_PAY GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V010_PAY ) GetInstance( _Entity, isNew );
			}
			else {
				return (V010_PAY ) apartment.GetInstance( _Entity, isNew );
			}
		}

		public static V010_PAY GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V010_PAY ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V010_PAY ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		public static readonly StepString siaIDSP = new StepString("IDSP");

		public static readonly StepString siaSPNAME = new StepString("SPNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString siaOtherCode = new StepString("OtherCode");

		/// <summary>
		/// Repeats the literal of aV010PayID rather than referencing it.
		/// </summary>
		public static readonly StepString siaV010PayID = new StepString("V010PayID");


		#endregion Steps

	}
}
