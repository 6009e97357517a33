/*
 * Describes a GEst data object whose ObjectDescription names it the classifier of the insured
 * person's sex, with an int code and a name. Properties read typed holders from the inherited
 * Fields collection by the key constants, and static GetInstance overloads supply new or keyed
 * objects.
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
	public class V005_SEX:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDPOL = "IDPOL";
		public const string aPOLNAME = "POLNAME";
		public const string ObjectDescription = "Классификатор пола застрахованного";
		/// <summary>
		/// Entity name passed to the base and used by both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V005_SEX";
		#endregion
 

		#region Constructors 
		public V005_SEX( ):
			base(_Entity) {
		}

		protected V005_SEX( string DataName ):
			base( DataName ) {
		}

		protected V005_SEX( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		protected V005_SEX( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		/// <summary>
		/// Override so that base code building an object from a description, apartment and key
		/// receives this concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V005_SEX( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V005_SEX( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDPOL { get { return (IntField)Fields[aIDPOL]; } }

		public StringField POLNAME { get { return (StringField)Fields[aPOLNAME]; } }


		#endregion Public fields

		#region Get instance static
		/// <summary>
		/// With no arguments this overload runs with isNew true; GetInstance(true) also lands here
		/// rather than treating true as a key.
		/// </summary>
		public static V005_SEX GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V005_SEX ) GetInstance( _Entity, isNew );
			}
			else {
				return (V005_SEX ) apartment.GetInstance( _Entity, isNew );
			}
		}

		public static V005_SEX GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V005_SEX ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V005_SEX ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		/// <summary>
		/// Repeats the literal of aIDPOL instead of referencing it.
		/// </summary>
		public static readonly StepString siaIDPOL = new StepString("IDPOL");

		public static readonly StepString siaPOLNAME = new StepString("POLNAME");


		#endregion Steps

	}
}
