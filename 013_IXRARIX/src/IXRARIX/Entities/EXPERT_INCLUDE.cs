/*
 * Records a proposal to include an expert in the register. It links an EXPERT_SPECIALITY to an
 * R009_ORPREX reference entry and to an insurer (F002_SMO) or a medical organisation (F003_MO). It
 * keeps a free-text OrgName beside these links. The object only stores these values and adds no
 * validation or calculated attributes, so nothing here requires either organisation link to be
 * set. Access goes through the typed GetInstance pair and the framework's KernelGetObject
 * factories.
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
	public class EXPERT_INCLUDE : IESDataObject
	{ 
		public const string aExpertIncludeID = "ExpertIncludeID";
		/// <summary>
		/// OrgName is the only plain string field; everything else besides the key is an entity
		/// link.
		/// </summary>
		public const string aOrgName = "OrgName";
		public const string pExpertSpeciality = "ExpertSpeciality";
		public const string pR009Orprex = "R009Orprex";
		public const string pF002Smo = "F002Smo";
		public const string pF003Mo = "F003Mo";
	
		public const string ObjectDescription = "Предложения по включению Эксперта в реестр ОМС";
		public const string _Entity = "IES.EXPERT_INCLUDE";
	
		public static readonly StepString siaExpertIncludeID = new StepString( aExpertIncludeID );
		public static readonly StepString siaOrgName = new StepString( aOrgName );
		public static readonly StepString sipExpertSpeciality = new StepString( pExpertSpeciality );
		public static readonly StepString sipR009Orprex = new StepString( pR009Orprex );
		public static readonly StepString sipF002Smo = new StepString( pF002Smo );
		public static readonly StepString sipF003Mo = new StepString( pF003Mo );

		public EXPERT_INCLUDE() : base( _Entity )
		{
		}
		
		protected EXPERT_INCLUDE( string DataName ) : base( DataName ){}
		protected EXPERT_INCLUDE( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue ){}
		protected EXPERT_INCLUDE( SerializationInfo info, StreamingContext context ) : base( info, context ){}
	
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new EXPERT_INCLUDE( od, apartment, pkValue );
		}
		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_INCLUDE( this.DataName );
		}

		// Fields
		public GuidField ExpertIncludeID { get { return ( GEst.Common.Fields.GuidField )Fields[aExpertIncludeID]; } }
		public StringField OrgName { get { return ( GEst.Common.Fields.StringField )Fields[aOrgName]; } }
		/// <summary>
		/// Each link property reads the field's Value cast to the linked type and writes the entity
		/// straight back to that field.
		/// </summary>
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return ( EXPERT_SPECIALITY )Fields[pExpertSpeciality].Value; }
			set { 	Fields[pExpertSpeciality].Value = value; }
		}
		public R009_ORPREX R009Orprex
		{
			get { return ( R009_ORPREX )Fields[pR009Orprex].Value; }
			set { 	Fields[pR009Orprex].Value = value; }
		}
		/// <summary>
		/// F002Smo and F003Mo are independent fields, so the code lets both, one or neither be set.
		/// </summary>
		public F002_SMO F002Smo
		{
			get { return ( F002_SMO )Fields[pF002Smo].Value; }
			set { 	Fields[pF002Smo].Value = value; }
		}
		public F003_MO F003Mo
		{
			get { return ( F003_MO )Fields[pF003Mo].Value; }
			set { 	Fields[pF003Mo].Value = value; }
		}

		/// <summary>
		/// A null apartment goes to the base lookup by _Entity, and any other apartment serves the
		/// request itself; isNew passes through unchanged.
		/// </summary>
		public static new EXPERT_INCLUDE GetInstance( bool isNew = true, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_INCLUDE )GetInstance( _Entity, isNew );
			else
				return ( EXPERT_INCLUDE )apartment.GetInstance( _Entity, isNew );
		}	
		/// <summary>
		/// Same routing, but loads the record identified by primaryKey.
		/// </summary>
		public static new EXPERT_INCLUDE GetInstance( object primaryKey, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_INCLUDE )GetInstance( _Entity, primaryKey );
			else
				return ( EXPERT_INCLUDE )apartment.GetInstance( _Entity, primaryKey );
		}
	}
}
