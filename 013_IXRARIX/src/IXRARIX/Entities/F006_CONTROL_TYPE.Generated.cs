/*
 * Exposes a control-type dictionary record as typed fields read from the inherited Fields
 * collection by name constant: an integer id, a name, a validity date pair, a Guid id, a decimal
 * WorkCoef, an IsMDE flag and a ControlType choice. Instances come from the static GetInstance
 * methods through BaseObject or a given Apartment, and the base creates concrete objects through
 * the KernelGetObject overrides. GetRequiredAttributes adds ControlType to whatever paths the base
 * already requires, building the path from the StepString declared at the end of the class.
 */
using System;
using System.Data.Common;
using GEst;
using GEst.Common;
using GEst.Description;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace IXRARIX.Entities
{
	[Serializable()]
	public class F006_CONTROL_TYPE: IESDataObject, IFederalDictionary
	{
		#region Nested Structs
			
			/// <summary>
			/// Integer constants 0, 1 and 2 grouped under a name matching the ControlType choice
			/// field.
			/// </summary>
			public static class _ControlType
			{
				public const int _0=0;
				public const int _1=1;
				public const int _2=2;
			}

		#endregion
		
		#region Constants
		
		/// <summary>
		/// Keys for the Fields indexer; the typed properties and the StepStrings below each use the
		/// constant with the matching name.
		/// </summary>
		public const string aIDVID = "IDVID";
		public const string aVIDNAME = "VIDNAME";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
		public const string aF006ControlTypeID = "F006ControlTypeID";
		public const string aMigratedEntityName = "MigratedEntityName";
		public const string aWorkCoef = "WorkCoef";
		public const string aIsMDE = "IsMDE";
		
		/// <summary>
		/// ControlType is exposed as a ChoiceField, and GetRequiredAttributes marks it required
		/// through its StepString.
		/// </summary>
		public const string chControlType = "ControlType";
		
		
		public const string ObjectDescription = "Классификатор видов контроля";
		/// <summary>
		/// Entity name shared by the public constructor and both GetInstance overloads.
		/// </summary>
		public const string _Entity = "IES.F006_CONTROL_TYPE";
		
		
		#endregion
		
		#region Constructors	

		public F006_CONTROL_TYPE() : base("IES.F006_CONTROL_TYPE")
		{
		}

		protected F006_CONTROL_TYPE( string DataName ) : base( DataName )
		{
		}
		
		protected F006_CONTROL_TYPE( IObjectDescription od, Apartment apartment, object pkValue ) : base( od, apartment, pkValue )
		{
		}

		protected F006_CONTROL_TYPE(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{	
		}

		/// <summary>
		/// Let the base create F006_CONTROL_TYPE objects, either loaded with description, apartment
		/// and key or carrying over DataName.
		/// </summary>
		protected override BaseObject KernelGetObject( IObjectDescription od, Apartment apartment, object pkValue )
		{
			return new F006_CONTROL_TYPE( od, apartment, pkValue );
		}

		protected override BaseObject KernelGetObject()
		{
			return new F006_CONTROL_TYPE( DataName );
		}

		#endregion
		#region Public properties
		
		/// <summary>
		/// Each getter casts the entry under its constant; a mismatch between the description's
		/// field type and the cast throws InvalidCastException.
		/// </summary>
		public IntField IDVID
		{
			get{ return (IntField) Fields[aIDVID]; }
		}
		
		public StringField VIDNAME
		{
			get{ return (StringField) Fields[aVIDNAME]; }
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
		/// Guid identifier, separate from the integer IDVID.
		/// </summary>
		public GuidField F006ControlTypeID
		{
			get{ return (GuidField) Fields[aF006ControlTypeID]; }
		}
		
		public StringField MigratedEntityName
		{
			get{ return (StringField) Fields[aMigratedEntityName]; }
		}
		
		public DecimalField WorkCoef
		{
			get{ return (DecimalField) Fields[aWorkCoef]; }
		}
		
		public BoolField IsMDE
		{
			get{ return (BoolField) Fields[aIsMDE]; }
		}
		
		public ChoiceField ControlType
		{
			get{ return (ChoiceField) Fields[chControlType]; }
		}
	

		#endregion
		#region Public Static Properties

		/// <summary>
		/// A null apartment selects BaseObject.GetInstance; otherwise the apartment supplies the
		/// instance, with isNew passed through.
		/// </summary>
		public static F006_CONTROL_TYPE GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F006_CONTROL_TYPE)BaseObject.GetInstance(_Entity, isNew);
			}
			return (F006_CONTROL_TYPE)apartment.GetInstance(_Entity, isNew);		
		}

		/// <summary>
		/// Loads by primary key; a key whose compile-time type is bool resolves to the overload
		/// above instead.
		/// </summary>
		public static F006_CONTROL_TYPE GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
			{
				return (F006_CONTROL_TYPE)GetInstance(_Entity, primaryKey);
			}			
			return (F006_CONTROL_TYPE)apartment.GetInstance(_Entity, primaryKey);
		}
		

		#endregion

		#region Public Static Methods
		public override PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			//Не переименовывать, не удалять: Начало кода для метода
			PathsCollection paths = base.GetRequiredAttributes(context);
			// Appended to the base list, so every attribute the base requires stays required and
			// ControlType is added; if the base already lists it, it is added again here.
			paths.Add(new Path(sichControlType));
			return paths;
			//Не переименовывать, не удалять: Конец кода для метода
		}
		#endregion

		#region Step-objects


		/// <summary>
		/// Step wrappers over the name constants, created once per type; sichControlType is the one
		/// GetRequiredAttributes turns into a Path.
		/// </summary>
		public static readonly StepString siaIDVID = new StepString(aIDVID);
		public static readonly StepString siaVIDNAME = new StepString(aVIDNAME);
		public static readonly StepString siaDATEBEG = new StepString(aDATEBEG);
		public static readonly StepString siaDATEEND = new StepString(aDATEEND);
		public static readonly StepString siaF006ControlTypeID = new StepString(aF006ControlTypeID);
		public static readonly StepString siaMigratedEntityName = new StepString(aMigratedEntityName);
		public static readonly StepString siaWorkCoef = new StepString(aWorkCoef);
		public static readonly StepString siaIsMDE = new StepString(aIsMDE);
		
		public static readonly StepString sichControlType = new StepString(chControlType);
		

		#endregion
	}
}
