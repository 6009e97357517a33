/*
 * Holds one higher-education diploma record for an expert: series, number, university, specialty,
 * study period and a three-way diploma type in a ChoiceField. The record links to an owning
 * EXPERT_SPECIALITY. Initialize presets the specialty text and sets the type to 0.
 * CalculateAttribute builds the "asString" summary from the stored fields. The study years in that
 * summary are taken from the full dates when they exist and from the separate year fields
 * otherwise.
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
	public class EXPERT_DIPLOM : IESDataObject
	{ 
		public const string aExpertDiplomID = "ExpertDiplomID";
		public const string aDiplom = "Diplom";
		public const string aSeria = "Seria";
		public const string aNumber = "Number";
		public const string aUniver = "Univer";
		public const string aSpeciality = "Speciality";
		public const string aDateBegin = "DateBegin";
		public const string aDateEnd = "DateEnd";
		public const string aYearBegin = "YearBegin";
		public const string aYearEnd = "YearEnd";
		/// <summary>
		/// The "ch" name backs the ChoiceField DiplomType; its allowed values are the _DiplomType
		/// constants.
		/// </summary>
		public const string chDiplomType = "DiplomType";
		public const string pExpertSpeciality = "ExpertSpeciality";
		public const string aasString = "asString";
	
		public const string ObjectDescription = "Диплом о высшем образовании эксперта ЭКМП";
		public const string _Entity = "IES.EXPERT_DIPLOM";
	
		public static readonly StepString siaExpertDiplomID = new StepString( aExpertDiplomID );
		public static readonly StepString siaDiplom = new StepString( aDiplom );
		public static readonly StepString siaSeria = new StepString( aSeria );
		public static readonly StepString siaNumber = new StepString( aNumber );
		public static readonly StepString siaUniver = new StepString( aUniver );
		public static readonly StepString siaSpeciality = new StepString( aSpeciality );
		public static readonly StepString siaDateBegin = new StepString( aDateBegin );
		public static readonly StepString siaDateEnd = new StepString( aDateEnd );
		public static readonly StepString siaYearBegin = new StepString( aYearBegin );
		public static readonly StepString siaYearEnd = new StepString( aYearEnd );
		public static readonly StepString sichDiplomType = new StepString( chDiplomType );
		public static readonly StepString sipExpertSpeciality = new StepString( pExpertSpeciality );
		public static readonly StepString siaasString = new StepString( aasString );
		 
	/// <summary>
	/// Values stored in DiplomType; CalculateAttribute maps 0 to a plain diploma and 1 to a diploma
	/// with honours. Every other value, 2 included, maps to honours with a gold medal.
	/// </summary>
	public static class _DiplomType
	{
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}

		public EXPERT_DIPLOM() : base( _Entity )
		{
		}
		
		protected EXPERT_DIPLOM( string DataName ) : base( DataName ){}
		protected EXPERT_DIPLOM( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue ){}
		protected EXPERT_DIPLOM( SerializationInfo info, StreamingContext context ) : base( info, context ){}
	
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new EXPERT_DIPLOM( od, apartment, pkValue );
		}
		protected override BaseObject KernelGetObject()
		{
			return new EXPERT_DIPLOM( this.DataName );
		}

		// Fields
		public GuidField ExpertDiplomID { get { return ( GEst.Common.Fields.GuidField )Fields[aExpertDiplomID]; } }
		public StringField Diplom { get { return ( GEst.Common.Fields.StringField )Fields[aDiplom]; } }
		public StringField Seria { get { return ( GEst.Common.Fields.StringField )Fields[aSeria]; } }
		public StringField Number { get { return ( GEst.Common.Fields.StringField )Fields[aNumber]; } }
		public StringField Univer { get { return ( GEst.Common.Fields.StringField )Fields[aUniver]; } }
		public StringField Speciality { get { return ( GEst.Common.Fields.StringField )Fields[aSpeciality]; } }
		public DateTimeField DateBegin { get { return ( GEst.Common.Fields.DateTimeField )Fields[aDateBegin]; } }
		public DateTimeField DateEnd { get { return ( GEst.Common.Fields.DateTimeField )Fields[aDateEnd]; } }
		public IntField YearBegin { get { return ( GEst.Common.Fields.IntField )Fields[aYearBegin]; } }
		public IntField YearEnd { get { return ( GEst.Common.Fields.IntField )Fields[aYearEnd]; } }
		public ChoiceField DiplomType { get { return ( GEst.Common.Fields.ChoiceField )Fields[chDiplomType]; } }
		public EXPERT_SPECIALITY ExpertSpeciality
		{
			get { return ( EXPERT_SPECIALITY )Fields[pExpertSpeciality].Value; }
			set { 	Fields[pExpertSpeciality].Value = value; }
		}

		/// <summary>
		/// Runs after base initialization so these defaults are not overwritten: the specialty text
		/// preset is the string shown, and the diploma type is 0, a plain diploma.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			Speciality.Value = "Лечебное дело";
			DiplomType.Value=0;
		}


		protected override void CalculateAttribute( IObjectField of, StepString step )

		{
			switch( of.Description.Name )
			{
				case aasString:
					// The date wins over the year field. For example, DateBegin null with
					// YearBegin 2001, and DateEnd 30.06.2007, give db "2001" and de "2007". With
					// both sources null the result is empty.
					string db = DateBegin.IsNull ? ( YearBegin.IsNull ? string.Empty : YearBegin.Value.ToString() ) : DateBegin.Value.Year.ToString() ;
					string de = DateEnd.IsNull ? ( YearEnd.IsNull ? string.Empty : YearEnd.Value.ToString() ) : DateEnd.Value.Year.ToString() ;
					// Only 0 and 1 are tested explicitly, so any other stored value falls into the
					// last text.
					string dt = DiplomType.Value == _DiplomType._0 ? "Диплом" : DiplomType.Value == _DiplomType._1 ? "Диплом с отличием" : "Диплом с отличием и золотой медалью";
					// {6}, the type text, is placed first. A typical result is the type text, then
					// series, number, "2001-2007", university, then the specialty sentence.
					string result=string.Format( "{6} {0} {1} {2}-{3} {4}. Специальность {5}", Seria.Value, Number.Value, db, de, Univer.Value, Speciality.Value, dt );
					of.Value = result;
					break;
				// Names other than asString are left to the base class.
				default: base.CalculateAttribute( of, step ); break;
			}
		}
		/// <summary>
		/// Typed GetInstance pair; a null apartment goes to the base lookup by _Entity, any other
		/// goes to that apartment.
		/// </summary>
		public static new EXPERT_DIPLOM GetInstance( bool isNew = true, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_DIPLOM )GetInstance( _Entity, isNew );
			else
				return ( EXPERT_DIPLOM )apartment.GetInstance( _Entity, isNew );
		}	
		public static new EXPERT_DIPLOM GetInstance( object primaryKey, Apartment apartment = null )
		{
			if( apartment == null )
				return ( EXPERT_DIPLOM )GetInstance( _Entity, primaryKey );
			else
				return ( EXPERT_DIPLOM )apartment.GetInstance( _Entity, primaryKey );
		}
	}
}
