/*
 * Describes a data object on the GEst layer whose ObjectDescription names it the classifier of
 * works (services) for licensing medical care. Typed properties fetch their holders from the
 * inherited Fields collection by the key constants, and ParentID with Children link records of
 * this same type to each other. Static GetInstance overloads return new or keyed objects, through
 * the inherited static lookup or a given Apartment. The KernelGetObject overrides make base-made
 * copies come out as this type.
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
	public class V003_LICENSING_WORKS:IESDataObject,IFederalDictionary {
		#region Local constants
		/// <summary>
		/// Keys into Fields; each property casts what it finds under its key, so a field of another
		/// type there makes the cast throw.
		/// </summary>
		public const string aLeftIndex = "LeftIndex";
		public const string aRightIndex = "RightIndex";
		public const string aTreeLevel = "TreeLevel";
		public const string aIDLIC = "IDLIC";
		public const string aLICNAME = "LICNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aPRIM = "PRIM";
		public const string pParentID = "ParentID";
		public const string cChildren = "Children";
		public const string ObjectDescription = "Классификатор работ (услуг) при лицензировании медицинской помощи";
		public const string _Entity = "IXRARIX.V003_LICENSING_WORKS";
		#endregion
 

		#region Constructors 
		public V003_LICENSING_WORKS( ):
			base(_Entity) {
		}

		/// <summary>
		/// Keeps the given data name rather than _Entity, which lets KernelGetObject() copy this
		/// instance's DataName.
		/// </summary>
		protected V003_LICENSING_WORKS( string DataName ):
			base( DataName ) {
		}

		protected V003_LICENSING_WORKS( IObjectDescription od, Apartment apartment, object pkValue ):
			base( od, apartment, pkValue ) {
		}

 
		/// <summary>
		/// Deserialization constructor; the stored state goes straight to the base.
		/// </summary>
		protected V003_LICENSING_WORKS( SerializationInfo info, StreamingContext context ) :
			base(info, context) {
		}

		#endregion 

		#region KernelGetObject methods 

		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue ) {
			return new V003_LICENSING_WORKS( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject( ) {
			return new V003_LICENSING_WORKS( DataName );
		}


		#endregion KernelGetObject methods 

		#region Public fields

		public IntField LeftIndex { get { return (IntField)Fields[aLeftIndex]; } }

		public IntField RightIndex { get { return (IntField)Fields[aRightIndex]; } }

		public IntField TreeLevel { get { return (IntField)Fields[aTreeLevel]; } }

		public IntField IDLIC { get { return (IntField)Fields[aIDLIC]; } }

		public StringField LICNAME { get { return (StringField)Fields[aLICNAME]; } }

		public DateTimeField DATEBEG { get { return (DateTimeField)Fields[aDATEBEG]; } }

		public DateTimeField DATEEND { get { return (DateTimeField)Fields[aDATEEND]; } }

		public IntField PRIM { get { return (IntField)Fields[aPRIM]; } }

		public V003_LICENSING_WORKS ParentID { 
			// Value holds the parent object itself, not a key; a null Value yields null here.
			get { return (V003_LICENSING_WORKS ) Fields[ pParentID ].Value; }
			set { Fields[ pParentID ].Value = value; }
		}

 		public ChildList Children { get { return (ChildList )Fields[cChildren]; } }

		#endregion Public fields

		#region Get instance static
		/// <summary>
		/// GetInstance() or GetInstance(true) binds here, as bool is an exact match; a null
		/// apartment falls back to the inherited static lookup.
		/// </summary>
		public static V003_LICENSING_WORKS GetInstance( bool isNew=true , Apartment apartment=null )			{
			if( apartment == null ) {
				return (V003_LICENSING_WORKS ) GetInstance( _Entity, isNew );
			}
			else {
				return (V003_LICENSING_WORKS ) apartment.GetInstance( _Entity, isNew );
			}
		}

		/// <summary>
		/// An int key such as 5 binds here because it converts to object but not to bool.
		/// </summary>
		public static V003_LICENSING_WORKS GetInstance( object primaryKey, Apartment apartment=null ) {
			if( apartment == null ) {
				return (V003_LICENSING_WORKS ) GetInstance( _Entity , primaryKey );
			}
			else {
				return (V003_LICENSING_WORKS ) apartment.GetInstance( _Entity , primaryKey );
			}
		}
		#endregion 

		#region Steps

		/// <summary>
		/// Each StepString repeats its constant's literal rather than referencing it, so a rename
		/// must change both.
		/// </summary>
		public static readonly StepString siaLeftIndex = new StepString("LeftIndex");

		public static readonly StepString siaRightIndex = new StepString("RightIndex");

		public static readonly StepString siaTreeLevel = new StepString("TreeLevel");

		public static readonly StepString siaIDLIC = new StepString("IDLIC");

		public static readonly StepString siaLICNAME = new StepString("LICNAME");

		public static readonly StepString siaDATEBEG = new StepString("DATEBEG");

		public static readonly StepString siaDATEEND = new StepString("DATEEND");

		public static readonly StepString siaPRIM = new StepString("PRIM");

		public static readonly StepString sipParentID = new StepString( "ParentID");

		public static readonly StepString sicChildren = new StepString("Children" );

		#endregion Steps

	}
}
