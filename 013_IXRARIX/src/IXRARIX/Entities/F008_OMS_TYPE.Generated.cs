/*
 * Exposes a dictionary of document types for OMS insurance proof as typed fields read from the
 * inherited Fields collection by name constant: an integer id, a name, a DATEBEG/DATEEND pair and
 * a string RegionalCode. Instances come from the static GetInstance methods, through BaseObject or
 * a given Apartment, and the base creates concrete objects through the KernelGetObject overrides.
 */
using System;
using System.Data.Common;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class F008_OMS_TYPE: IESDataObject, IFederalDictionary
	{
		#region Constants
		
		/// <summary>
		/// Keys for the Fields indexer; the typed property and StepString with the matching name
		/// both use each constant.
		/// </summary>
		public const string aIDDOC = "IDDOC";
		public const string aDOCNAME = "DOCNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aRegionalCode = "RegionalCode";
		
		public const string ObjectDescription = "Классификатор типов документов, подтверждающих факт страхования по ОМС";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.F008_OMS_TYPE";
		
		
		#endregion
		
		#region Constructors	

		public F008_OMS_TYPE() : base("IES.F008_OMS_TYPE")
		{
		}

		protected F008_OMS_TYPE( string DataName ) : base( DataName )
		{
		}
		
		protected F008_OMS_TYPE( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue )
		{
		}

		protected F008_OMS_TYPE(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{	
		}

		/// <summary>
		/// Lets the base create F008_OMS_TYPE objects instead of bare base objects.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new F008_OMS_TYPE( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject()
		{
			return new F008_OMS_TYPE( DataName );
		}

		#endregion
		#region Public properties
		
		/// <summary>
		/// The cast throws InvalidCastException if the description maps this name to a different
		/// field type.
		/// </summary>
		public IntField IDDOC
		{
			get{ return (IntField) Fields[aIDDOC]; }
		}
		
		public StringField DOCNAME
		{
			get{ return (StringField) Fields[aDOCNAME]; }
		}
		
		public DateTimeField DATEBEG
		{
			get{ return (DateTimeField) Fields[aDATEBEG]; }
		}
		
		public DateTimeField DATEEND
		{
			get{ return (DateTimeField) Fields[aDATEEND]; }
		}
		
		/// <summary>
		/// Held as a string field, unlike the integer IDDOC.
		/// </summary>
		public StringField RegionalCode
		{
			get{ return (StringField) Fields[aRegionalCode]; }
		}


		#endregion
		#region Public Static Properties

		/// <summary>
		/// A null apartment selects BaseObject.GetInstance; otherwise the apartment supplies the
		/// instance.
		/// </summary>
		public static F008_OMS_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F008_OMS_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			return (F008_OMS_TYPE)apartment.GetInstance(_Entity, isNew);		
		}

		/// <summary>
		/// Looks up by primary key; a key whose compile-time type is bool resolves to the overload
		/// above.
		/// </summary>
		public static F008_OMS_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F008_OMS_TYPE)GetInstance(_Entity, primaryKey);
			}			
			return (F008_OMS_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}
		

		#endregion

		#region Step-objects


		/// <summary>
		/// Step wrappers over the same name constants, created once per type.
		/// </summary>
		public static readonly StepString siaIDDOC = new StepString(aIDDOC);
		public static readonly StepString siaDOCNAME = new StepString(aDOCNAME);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);
		public static readonly StepString siaRegionalCode = new StepString(aRegionalCode);


		#endregion
	}
}
