/*
 * Wraps a persistent entity stored under the data name IES.PROCESS_OBJECT_SCHET and exposes its
 * named fields as typed properties, each casting the entry it reads from Fields by the same string
 * key. Open4 creates a new instance and Wrap2 reads an existing one; each goes through the given
 * Session when one is passed and through Entity otherwise. CreateMetadata registers field roles,
 * adding the account fields only for a FullMetadata context. GetDisplayText shows the account
 * number when it has text.
 */
using System;
using System.Runtime.Serialization;
using RaldaVia.Entities;
using RaldaVia.Utils;
using Data2;
using DateFields;
using Domain;
using EntityModels;
using FieldNames;
using MedicalBilling;
using Metadata;
using ProcessImports;
using TextFields;
using Validation;
using ValidationResults;

namespace Accounts2
{
	[Serializable]
	public class AccountProcessObject : ProcessImportObject
	{
		/// <summary>
		/// Has no members, so ProcessObject.SetUnloadParameters serializes an instance of it to an
		/// empty JSON object.
		/// </summary>
		public class UnloadParameters
		{
		}
		/// <summary>
		/// Each FieldName here carries the same string key that the matching property below uses to
		/// index Fields, so a rename has to change both, or CreateMetadata would register roles for
		/// a field the properties no longer read.
		/// </summary>
		public static readonly FieldName NSCHETField = new FieldName( "NSCHET" );
		public static readonly FieldName CODEField = new FieldName( "CODE" );
		public static readonly FieldName YEARField = new FieldName( "YEAR" );
		public static readonly FieldName CODE_MOField = new FieldName( "CODE_MO" );
		public static readonly FieldName PLATField = new FieldName( "PLAT" );
		public static readonly FieldName MONTHField = new FieldName( "MONTH" );
		public static readonly FieldName DSCHETField = new FieldName( "DSCHET" );
		public static readonly FieldName GoToField = new FieldName( "GoTo" );
		public static readonly FieldName SchetField = new FieldName( "Schet" );
		public static readonly FieldName FomsMessagePackField = new FieldName( "FomsMessagePack" );

		public AccountProcessObject() : base( "IES.PROCESS_OBJECT_SCHET" ){ }
		protected AccountProcessObject( string DataName ) : base( DataName ){ }
		protected AccountProcessObject( ObjectDefinition od, Session apartment, object pkValue ) : base( od, apartment, pkValue ){ }
		protected AccountProcessObject( SerializationInfo info, StreamingContext context ) : base( info, context ){ }

		/// <summary>
		/// Both hooks return this subclass rather than the base type, so instances built or copied
		/// through them keep the typed account properties.
		/// </summary>
		protected override EntityInstance CreateInstance( ObjectDefinition f, Session s, object ap ){ return new AccountProcessObject( f, s, ap ); }
		protected override EntityInstance CreateCopy(){ return new AccountProcessObject( DataName ); }
		
		
		public TextValue NSCHET { get { return (TextValue)Fields[ "NSCHET" ]; } }
		public TextValue CODE { get { return (TextValue)Fields[ "CODE" ]; } }
		public NumericCodes.CodeValue YEAR { get { return (NumericCodes.CodeValue)Fields[ "YEAR" ]; } }
		public TextValue CODE_MO { get { return (TextValue)Fields[ "CODE_MO" ]; } }
		public TextValue PLAT { get { return (TextValue)Fields[ "PLAT" ]; } }
		public NumericCodes.CodeValue MONTH { get { return (NumericCodes.CodeValue)Fields[ "MONTH" ]; } }
		
		
		public DateValue DSCHET { get { return (DateValue)Fields[ "DSCHET" ]; } }
		
		public TextCodes.CodeValue GoTo { get { return (TextCodes.CodeValue)Fields[ "GoTo" ]; } }
		
		/// <summary>
		/// Unlike the text and code properties, this returns the field's stored Val cast to the
		/// object type; SetSchet writes the same Val.
		/// </summary>
		public BillingStatement Schet { get { return (BillingStatement)Fields[ "Schet" ].Val; } }
		public void SetSchet( BillingStatement value ) { Fields[ "Schet" ].Val = value; }
		
		public FomsPacks.FomsMessagePack FomsMessagePack { get { return (FomsPacks.FomsMessagePack)Fields[ "FomsMessagePack" ].Val; } }
		public void SetFomsMessagePack( FomsPacks.FomsMessagePack value ) { Fields[ "FomsMessagePack" ].Val = value; }


		/// <summary>
		/// The flag f is passed unchanged to whichever creator is used, and the result cast throws
		/// if the created entity is not an AccountProcessObject.
		/// </summary>
		public static AccountProcessObject Open4( bool f = true, Session s = null ) { if( s == null ) return(AccountProcessObject) Entity.Create( "IES.PROCESS_OBJECT_SCHET", f ); return (AccountProcessObject)s.AddNewPersistent( "IES.PROCESS_OBJECT_SCHET", f ); }
		public static AccountProcessObject Wrap2( object f, Session s = null ) { if( s == null ) return (AccountProcessObject) Entity.Read( "IES.PROCESS_OBJECT_SCHET", f ); return (AccountProcessObject) s.ReadPersistent( "IES.PROCESS_OBJECT_SCHET", f ); }
		
		public override ValidationResult CreateMetadata( ValidationContext bs )
		{
			ValidationResult levelWithFieldRoles = base.CreateMetadata( bs );
			levelWithFieldRoles.AddFieldRole( ProcessImportObject.PrimaryKey );
			// PrimaryKey is registered for every context, but the remaining account fields are
			// registered only when the context is a FullMetadata.
			if( bs is FullMetadata )
			{
				levelWithFieldRoles.AddFieldRole( NSCHETField );
				levelWithFieldRoles.AddFieldRole( CODEField );
				levelWithFieldRoles.AddFieldRole( YEARField );
				levelWithFieldRoles.AddFieldRole( CODE_MOField );
				levelWithFieldRoles.AddFieldRole( PLATField );
				levelWithFieldRoles.AddFieldRole( SchetField );
				levelWithFieldRoles.AddFieldRole( FomsMessagePackField );
				levelWithFieldRoles.AddFieldRole( GoToField );
				levelWithFieldRoles.AddFieldRole( MONTHField );
				levelWithFieldRoles.AddFieldRole( DSCHETField );
			}
			return levelWithFieldRoles;
		}
		
		public override string GetDisplayText()
		{
			var str = NSCHET.NVL();
			if ( StringUtils.IsStringEmpty(str) )
			{
				return base.GetDisplayText();
			}
			return str;
		}
	}
}
