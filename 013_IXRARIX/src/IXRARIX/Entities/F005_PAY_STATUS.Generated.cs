/*
 * Exposes a payment-status dictionary record as typed fields, with an integer id, a name and a
 * DATEBEG/DATEEND pair, read from the inherited Fields collection by name constant. Instances come
 * from the static GetInstance methods, either through BaseObject or a given Apartment, and the
 * base builds concrete objects through the KernelGetObject overrides.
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
	public class F005_PAY_STATUS: IESDataObject, IFederalDictionary
	{
		#region Constants
		
		/// <summary>
		/// Keys for the Fields indexer; each typed property and StepString below uses the constant
		/// with the matching name.
		/// </summary>
		public const string aIDIDST = "IDIDST";
		public const string aSTNAME = "STNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		
		public const string ObjectDescription = "Классификатор статусов оплаты медицинской помощи";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.F005_PAY_STATUS";
		
		
		#endregion
		
		#region Constructors	

		public F005_PAY_STATUS() : base("IES.F005_PAY_STATUS")
		{
		}

		protected F005_PAY_STATUS( string DataName ) : base( DataName )
		{
		}
		
		protected F005_PAY_STATUS( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue )
		{
		}

		protected F005_PAY_STATUS(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{	
		}

		/// <summary>
		/// Lets the base create F005_PAY_STATUS objects rather than bare base objects.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new F005_PAY_STATUS( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject()
		{
			return new F005_PAY_STATUS( DataName );
		}

		#endregion
		#region Public properties
		
		/// <summary>
		/// A cast fails with InvalidCastException if the description stores this name as a
		/// different field type.
		/// </summary>
		public IntField IDIDST
		{
			get{ return (IntField) Fields[aIDIDST]; }
		}
		
		public StringField STNAME
		{
			get{ return (StringField) Fields[aSTNAME]; }
		}
		
		public DateTimeField DATEBEG
		{
			get{ return (DateTimeField) Fields[aDATEBEG]; }
		}
		
		public DateTimeField DATEEND
		{
			get{ return (DateTimeField) Fields[aDATEEND]; }
		}


		#endregion
		#region Public Static Properties

		/// <summary>
		/// A null apartment selects BaseObject.GetInstance; otherwise the apartment provides the
		/// instance.
		/// </summary>
		public static F005_PAY_STATUS GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F005_PAY_STATUS)BaseObject.GetInstance(_Entity, isNew);
			}
			return (F005_PAY_STATUS)apartment.GetInstance(_Entity, isNew);		
		}

		/// <summary>
		/// Looks up by primary key; a key typed as bool at compile time resolves to the overload
		/// above.
		/// </summary>
		public static F005_PAY_STATUS GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F005_PAY_STATUS)GetInstance(_Entity, primaryKey);
			}			
			return (F005_PAY_STATUS)apartment.GetInstance(_Entity, primaryKey);
		}
		

		#endregion

		#region Step-objects


		/// <summary>
		/// Step wrappers over the same name constants, created once per type.
		/// </summary>
		public static readonly StepString siaIDIDST = new StepString(aIDIDST);
		public static readonly StepString siaSTNAME = new StepString(aSTNAME);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);


		#endregion
	}
}
