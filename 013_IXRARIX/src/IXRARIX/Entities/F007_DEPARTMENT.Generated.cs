/*
 * Exposes a department-affiliation dictionary record as typed fields, with an integer id, a name,
 * a DATEBEG/DATEEND pair and a Guid id, read from the inherited Fields collection by name
 * constant. Instances come from the static GetInstance methods, either through BaseObject or a
 * given Apartment, and the base creates concrete objects through the KernelGetObject overrides.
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
	public class F007_DEPARTMENT: IESDataObject, IFederalDictionary
	{
		#region Constants
		
		/// <summary>
		/// Keys for the Fields indexer; each typed property and StepString uses the constant with
		/// the matching name.
		/// </summary>
		public const string aIDVED = "IDVED";
		public const string aVEDNAME = "VEDNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aF007DepartmentID = "F007DepartmentID";
		
		public const string ObjectDescription = "Классификатор ведомственной принадлежности медицинской организации";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.F007_DEPARTMENT";
		
		
		#endregion
		
		#region Constructors	

		public F007_DEPARTMENT() : base("IES.F007_DEPARTMENT")
		{
		}

		protected F007_DEPARTMENT( string DataName ) : base( DataName )
		{
		}
		
		protected F007_DEPARTMENT( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue )
		{
		}

		protected F007_DEPARTMENT(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{	
		}

		/// <summary>
		/// Lets the base create F007_DEPARTMENT objects instead of bare base objects.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new F007_DEPARTMENT( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject()
		{
			return new F007_DEPARTMENT( DataName );
		}

		#endregion
		#region Public properties
		
		/// <summary>
		/// The cast throws InvalidCastException if the description stores this name as another
		/// field type.
		/// </summary>
		public IntField IDVED
		{
			get{ return (IntField) Fields[aIDVED]; }
		}
		
		public StringField VEDNAME
		{
			get{ return (StringField) Fields[aVEDNAME]; }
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
		/// Guid identifier kept alongside the integer IDVED.
		/// </summary>
		public GuidField F007DepartmentID
		{
			get{ return (GuidField) Fields[aF007DepartmentID]; }
		}


		#endregion
		#region Public Static Properties

		/// <summary>
		/// A null apartment selects BaseObject.GetInstance; otherwise the apartment provides the
		/// instance.
		/// </summary>
		public static F007_DEPARTMENT GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F007_DEPARTMENT)BaseObject.GetInstance(_Entity, isNew);
			}
			return (F007_DEPARTMENT)apartment.GetInstance(_Entity, isNew);		
		}

		/// <summary>
		/// Looks up by primary key; a key typed as bool at compile time resolves to the overload
		/// above.
		/// </summary>
		public static F007_DEPARTMENT GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F007_DEPARTMENT)GetInstance(_Entity, primaryKey);
			}			
			return (F007_DEPARTMENT)apartment.GetInstance(_Entity, primaryKey);
		}
		

		#endregion

		#region Step-objects


		/// <summary>
		/// Step wrappers over the same name constants, created once per type.
		/// </summary>
		public static readonly StepString siaIDVED = new StepString(aIDVED);
		public static readonly StepString siaVEDNAME = new StepString(aVEDNAME);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);
		public static readonly StepString siaF007DepartmentID = new StepString(aF007DepartmentID);


		#endregion
	}
}
