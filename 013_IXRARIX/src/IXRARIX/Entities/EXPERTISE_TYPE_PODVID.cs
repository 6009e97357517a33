/*
 * Maps the entity "IES.EXPERTISE_TYPE_PODVID" onto an IESDataObject with a GUID key and two string
 * fields, Code and Name. Callers get typed instances through the static GetInstance pair, which
 * sends the request either to the base class or to a given Apartment. The framework uses the
 * KernelGetObject overrides to build further objects of this concrete type.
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
	public class EXPERTISE_TYPE_PODVID : IESDataObject
	{ 
		/// <summary>
		/// The Fields indexer looks fields up by these strings, so each must match the entity
		/// description exactly or the typed getters below will fail.
		/// </summary>
		public const string aExpertiseTypePodvidID = "ExpertiseTypePodvidID";
		public const string aCode = "Code";
		public const string aName = "Name";
	
		public const string ObjectDescription = "Подвид экспертизы";
		public const string _Entity = "IES.EXPERTISE_TYPE_PODVID";
	
		/// <summary>
		/// StepString forms of the same names, for code that addresses attributes by StepString
		/// rather than by plain string.
		/// </summary>
		public static readonly StepString siaExpertiseTypePodvidID = new StepString( aExpertiseTypePodvidID );
		public static readonly StepString siaCode = new StepString( aCode );
		public static readonly StepString siaName = new StepString( aName );

		/// <summary>
		/// Binds a new object to the _Entity description; the protected constructors serve the
		/// factory overrides and deserialization.
		/// </summary>
		public EXPERTISE_TYPE_PODVID() : base( _Entity )
		{
		}
		
		protected EXPERTISE_TYPE_PODVID( string DataName ) : base( DataName ){}
		protected EXPERTISE_TYPE_PODVID( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue ){}
		protected EXPERTISE_TYPE_PODVID( SerializationInfo info, StreamingContext context ) : base( info, context ){}
	
		/// <summary>
		/// The base class calls these to create objects of the concrete type: one for a given
		/// description, apartment and key, the other bound to the same DataName as this object.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new EXPERTISE_TYPE_PODVID( od, apartment, pkValue );
		}
		protected override BaseObject KernelGetObject()
		{
			return new EXPERTISE_TYPE_PODVID( this.DataName );
		}

		// Fields
		public GuidField ExpertiseTypePodvidID { get { return ( GEst.Common.Fields.GuidField )Fields[aExpertiseTypePodvidID]; } }
		public StringField Code { get { return ( GEst.Common.Fields.StringField )Fields[aCode]; } }
		public StringField Name { get { return ( GEst.Common.Fields.StringField )Fields[aName]; } }

		/// <summary>
		/// Hides the base GetInstance so callers get a typed result; a null apartment goes to the
		/// base lookup by entity name, any other goes to that apartment.
		/// </summary>
		public static new EXPERTISE_TYPE_PODVID GetInstance( bool isNew = true, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERTISE_TYPE_PODVID )GetInstance( _Entity, isNew );
			else
				return ( EXPERTISE_TYPE_PODVID )apartment.GetInstance( _Entity, isNew );
		}	
		/// <summary>
		/// Routes the same way, but loads the object identified by primaryKey.
		/// </summary>
		public static new EXPERTISE_TYPE_PODVID GetInstance( object primaryKey, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERTISE_TYPE_PODVID )GetInstance( _Entity, primaryKey );
			else
				return ( EXPERTISE_TYPE_PODVID )apartment.GetInstance( _Entity, primaryKey );
		}
	}
}
