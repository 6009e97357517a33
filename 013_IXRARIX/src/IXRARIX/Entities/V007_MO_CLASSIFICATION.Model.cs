/*
 * Describes a GEst data object whose ObjectDescription names it a nomenclature list, with an int
 * code, a name and two dates. Properties read typed holders from the inherited Fields collection
 * by the key constants. Static GetInstance overloads return new or keyed objects, through the
 * inherited static lookup when no Apartment is given.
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
	public class V007_MO_CLASSIFICATION:IESDataObject,IFederalDictionary {
		#region Local constants
		public const string aIDNMO = "IDNMO";
		public const string aNMONAME = "NMONAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string ObjectDescription = "Номенклатура МО";
		/// <summary>
		/// Entity name passed to the base by the public constructor and used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "IXRARIX.V007_MO_CLASSIFICATION";
		#endregion
 

		#region Constructors 
		public V007_MO_CLASSIFICATION( ):
			base(_Entity) {
		}

		/// <summary>
		/// Keeps a given data name instead of _Entity; KernelGetObject() uses it to copy this
		/// instance's DataName.
		/// </summary>
		protected V007_MO_CLASSIFICATION( string DataName ):
			base( DataName ) {
		}

		protected V007_MO_CLASSIFICATION( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		protected V007_MO_CLASSIFICATION( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V007_MO_CLASSIFICATION( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V007_MO_CLASSIFICATION( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField IDNMO { get { return (IntField)Fields[aIDNMO]; } }

		public StringField NMONAME { get { return (StringField)Fields[aNMONAME]; } }

		/// <summary>
		/// DATEBEG and DATEEND are DateTimeField holders; the cast throws if the field stored under
		/// the key has another type.
		/// </summary>
		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }


		#endregion Public fields

		#region Get instance static
		/// <summary>
		/// GetInstance() binds here with isNew true, as does GetInstance(false) with isNew false,
		/// since bool is an exact match.
		/// </summary>
		public static V007_MO_CLASSIFICATION GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V007_MO_CLASSIFICATION ) GetInstance( _Entity, isNew );
			}
			else {
				return (V007_MO_CLASSIFICATION ) apartment.GetInstance( _Entity, isNew );
			}
		}

		public static V007_MO_CLASSIFICATION GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V007_MO_CLASSIFICATION ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V007_MO_CLASSIFICATION ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		/// <summary>
		/// Same literal as aIDNMO, repeated rather than referenced.
		/// </summary>
		public static readonly StepString siaIDNMO = new StepString("IDNMO");

		public static readonly StepString siaNMONAME = new StepString("NMONAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");


		#endregion Steps

	}
}
