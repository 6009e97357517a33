/*
 * Links an EXPERT_SPECIALITY to an R010_ISKEX reference entry, recording a reason for excluding an
 * expert from the register. It has only a GUID key and these two links, with no validation or
 * calculated attributes. Instances come from the typed GetInstance pair or from the
 * KernelGetObject factory overrides used by the framework.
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
	public class EXPERT_EXCLUDE : IESDataObject
	{ 
		public const string aExpertExcludeID = "ExpertExcludeID";
		public const string pExpertSpeciality = "ExpertSpeciality";
		/// <summary>
		/// The "p" names back the two entity-valued properties below; there are no plain "a" fields
		/// besides the key.
		/// </summary>
		public const string pR010Iskex = "R010Iskex";
	
		public const string ObjectDescription = "Причины исключения эксперта из реестра ОМС";
		public const string _Entity = "IES.EXPERT_EXCLUDE";
	
		public static readonly StepString siaExpertExcludeID = new StepString( aExpertExcludeID );
		public static readonly StepString sipExpertSpeciality = new StepString( pExpertSpeciality );
		public static readonly StepString sipR010Iskex = new StepString( pR010Iskex );

		public EXPERT_EXCLUDE() : base( _Entity )
		{
		}
		
		protected EXPERT_EXCLUDE( string DataName ) : base( DataName ){}
		protected EXPERT_EXCLUDE( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue ){}
		protected EXPERT_EXCLUDE( SerializationInfo info, StreamingContext context ) : base( info, context ){}
	
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new EXPERT_EXCLUDE( od, apartment, pkValue );
		}
		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_EXCLUDE( this.DataName );
		}

		// Fields
		public GuidField ExpertExcludeID { get { return ( GEst.Common.Fields.GuidField )Fields[aExpertExcludeID]; } }
		/// <summary>
		/// Getters cast the stored field value to the linked entity type, and setters store the
		/// entity as the field value; the code does not check that the two links are consistent.
		/// </summary>
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return ( EXPERT_SPECIALITY )Fields[pExpertSpeciality].Value; }
			set { 	Fields[pExpertSpeciality].Value = value; }
		}
		public R010_ISKEX R010Iskex
		{
			get { return ( R010_ISKEX )Fields[pR010Iskex].Value; }
			set { 	Fields[pR010Iskex].Value = value; }
		}

		/// <summary>
		/// A null apartment uses the base lookup by _Entity, and any other uses that apartment; the
		/// primaryKey overload below loads an existing record instead of creating one.
		/// </summary>
		public static new EXPERT_EXCLUDE GetInstance( bool isNew = true, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_EXCLUDE )GetInstance( _Entity, isNew );
			else
				return ( EXPERT_EXCLUDE )apartment.GetInstance( _Entity, isNew );
		}	
		public static new EXPERT_EXCLUDE GetInstance( object primaryKey, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_EXCLUDE )GetInstance( _Entity, primaryKey );
			else
				return ( EXPERT_EXCLUDE )apartment.GetInstance( _Entity, primaryKey );
		}
	}
}
