/*
 * Wraps one land-plot record of the GEst object layer as a typed class. Each constant names a
 * column, and each property looks that name up in the inherited Fields and casts it to the field
 * type. NORMDOC is the only member that goes through the field's Value to a linked object.
 * GetInstance creates or loads records through BaseObject or through a passed Apartment, and the
 * KernelGetObject overrides make the base layer produce DEL_STEAD objects. StepString instances
 * and the _DIVTYPE and _LIVESTATUS codes expose names and values for building requests elsewhere.
 */
using System;

using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common;


namespace WELTELIN.Entities {
	/// <summary>
	/// As in the sibling entities, 'a' constants back plain fields, 'ch' the two ChoiceFields and
	/// 'p' the linked NORMDOC. Unlike DEL_ROOM there is no house link.
	/// </summary>
	[System.SerializableAttribute]
	public class DEL_STEAD : WELTELINDataObject {
		public const string aSTEADGUID           	= "STEADGUID"            	;
		public const string aNUMBER              	= "NUMBER"               	;
		public const string aREGIONCODE          	= "REGIONCODE"           	;
		public const string aPOSTALCODE          	= "POSTALCODE"           	;
		public const string aIFNSFL              	= "IFNSFL"               	;
		public const string aTERRIFNSFL          	= "TERRIFNSFL"           	;
		public const string aIFNSUL              	= "IFNSUL"               	;
		public const string aTERRIFNSUL          	= "TERRIFNSUL"           	;
		public const string aOKATO               	= "OKATO"                	;
		public const string aOKTMO               	= "OKTMO"                	;
		public const string aUPDATEDATE          	= "UPDATEDATE"           	;
		public const string aPARENTGUID          	= "PARENTGUID"           	;
		public const string aSTEADID             	= "STEADID"              	;
		public const string aPREVID              	= "PREVID"               	;
		public const string aNEXTID              	= "NEXTID"               	;
		public const string aOPERSTATUS          	= "OPERSTATUS"           	;
		public const string aSTARTDATE           	= "STARTDATE"            	;
		public const string aENDDATE             	= "ENDDATE"              	;
		public const string aCADNUM              	= "CADNUM"               	;
		public const string aIsDelete            	= "IsDelete"             	;
		public const string chLIVESTATUS         	= "LIVESTATUS"           	;
		public const string chDIVTYPE            	= "DIVTYPE"              	;
		public const string pNORMDOC             	= "NORMDOC"              	;
		public const string ObjectDescription			= "Сведения по земельным участкам";
		/// <summary>
		/// Used by both GetInstance overloads. It matches the literal in the public constructor,
		/// and the two must stay equal.
		/// </summary>
		public const string _Entity = "WELTELIN.DEL_STEAD";
		
		public DEL_STEAD() : base("WELTELIN.DEL_STEAD") { }

		/// <summary>
		/// KernelGetObject() uses this to carry this object's DataName into a fresh blank instance.
		/// </summary>
		protected DEL_STEAD(string DataName) : base (DataName) { }

		protected DEL_STEAD(IObjectDescription od, Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }

		/// <summary>
		/// Runtime deserialization constructor that only forwards to the base.
		/// </summary>
		protected DEL_STEAD(SerializationInfo info, StreamingContext context) : base (info, context) { }

		/// <summary>
		/// Called by the base layer for a known description and key. It returns a DEL_STEAD so the
		/// object is of this class.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
			return new DEL_STEAD (od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() {
			return new DEL_STEAD(DataName);
		}

		#region Fields

		/// <summary>
		/// Every field property does a fresh Fields lookup and a cast. A field of another type
		/// under the same name throws InvalidCastException when read.
		/// </summary>
		public GuidField STEADGUID {
			get { return (GuidField)Fields[aSTEADGUID]; }
		}

		public StringField NUMBER {
			get { return (StringField)Fields[aNUMBER]; }
		}

		public StringField REGIONCODE {
			get { return (StringField)Fields[aREGIONCODE]; }
		}

		public StringField POSTALCODE {
			get { return (StringField)Fields[aPOSTALCODE]; }
		}

		public StringField IFNSFL {
			get { return (StringField)Fields[aIFNSFL]; }
		}

		public StringField TERRIFNSFL {
			get { return (StringField)Fields[aTERRIFNSFL]; }
		}

		public StringField IFNSUL {
			get { return (StringField)Fields[aIFNSUL]; }
		}

		public StringField TERRIFNSUL {
			get { return (StringField)Fields[aTERRIFNSUL]; }
		}

		public StringField OKATO {
			get { return (StringField)Fields[aOKATO]; }
		}

		public StringField OKTMO {
			get { return (StringField)Fields[aOKTMO]; }
		}

		public DateTimeField UPDATEDATE {
			get { return (DateTimeField)Fields[aUPDATEDATE]; }
		}

		/// <summary>
		/// Exposed as a plain GuidField, not a linked object, so reading it gives the stored field,
		/// not a parent record.
		/// </summary>
		public GuidField PARENTGUID {
			get { return (GuidField)Fields[aPARENTGUID]; }
		}

		public GuidField STEADID {
			get { return (GuidField)Fields[aSTEADID]; }
		}

		public GuidField PREVID {
			get { return (GuidField)Fields[aPREVID]; }
		}

		public GuidField NEXTID {
			get { return (GuidField)Fields[aNEXTID]; }
		}

		/// <summary>
		/// A plain IntField with no named constants in this class, unlike the two ChoiceFields
		/// below.
		/// </summary>
		public IntField OPERSTATUS {
			get { return (IntField)Fields[aOPERSTATUS]; }
		}

		public DateTimeField STARTDATE {
			get { return (DateTimeField)Fields[aSTARTDATE]; }
		}

		public DateTimeField ENDDATE {
			get { return (DateTimeField)Fields[aENDDATE]; }
		}

		public StringField CADNUM {
			get { return (StringField)Fields[aCADNUM]; }
		}

		public BoolField IsDelete {
			get { return (BoolField)Fields[aIsDelete]; }
		}

		/// <summary>
		/// Its integer codes are listed in _LIVESTATUS.
		/// </summary>
		public ChoiceField LIVESTATUS {
			get { return (ChoiceField)Fields[chLIVESTATUS]; }
		}

		/// <summary>
		/// Its integer codes are listed in _DIVTYPE.
		/// </summary>
		public ChoiceField DIVTYPE {
			get { return (ChoiceField)Fields[chDIVTYPE]; }
		}

		/// <summary>
		/// The property shares its name with its type NORMDOC, which C# allows. The getter casts
		/// the field's Value to that type, giving null for a null Value and InvalidCastException
		/// for any other type, and the setter writes Value directly.
		/// </summary>
		public NORMDOC NORMDOC {
			get { return (NORMDOC)Fields[pNORMDOC].Value; }
			set { Fields[pNORMDOC].Value = value;}
		}


		#endregion Fields

		#region GetInstance Methods

		/// <summary>
		/// Typed replacement for the inherited static GetInstance. With no arguments it resolves
		/// here, since the key overload needs a primaryKey, and isNew defaults to true.
		/// </summary>
		public static new DEL_STEAD GetInstance(bool isNew = true, Apartment apartment = null) {
			// The Apartment decides which factory serves the request: null falls back to the
			// static BaseObject one.
			if (apartment == null)
				return (DEL_STEAD)BaseObject.GetInstance(_Entity, isNew);
			return (DEL_STEAD)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Fetches by primary key. A bool passed as a key lands in the overload above, since bool
		/// is the closer match.
		/// </summary>
		public static new DEL_STEAD GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null)
				return (DEL_STEAD)BaseObject.GetInstance(_Entity, primaryKey);
			return (DEL_STEAD)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion GetInstance Methods

		#region Step Instances

		/// <summary>
		/// Built once at type initialization, each from the same string as its constant.
		/// </summary>
		public static readonly StepString siaSTEADGUID           	= new StepString(aSTEADGUID           	);
		public static readonly StepString siaNUMBER              	= new StepString(aNUMBER              	);
		public static readonly StepString siaREGIONCODE          	= new StepString(aREGIONCODE          	);
		public static readonly StepString siaPOSTALCODE          	= new StepString(aPOSTALCODE          	);
		public static readonly StepString siaIFNSFL              	= new StepString(aIFNSFL              	);
		public static readonly StepString siaTERRIFNSFL          	= new StepString(aTERRIFNSFL          	);
		public static readonly StepString siaIFNSUL              	= new StepString(aIFNSUL              	);
		public static readonly StepString siaTERRIFNSUL          	= new StepString(aTERRIFNSUL          	);
		public static readonly StepString siaOKATO               	= new StepString(aOKATO               	);
		public static readonly StepString siaOKTMO               	= new StepString(aOKTMO               	);
		public static readonly StepString siaUPDATEDATE          	= new StepString(aUPDATEDATE          	);
		public static readonly StepString siaPARENTGUID          	= new StepString(aPARENTGUID          	);
		public static readonly StepString siaSTEADID             	= new StepString(aSTEADID             	);
		public static readonly StepString siaPREVID              	= new StepString(aPREVID              	);
		public static readonly StepString siaNEXTID              	= new StepString(aNEXTID              	);
		public static readonly StepString siaOPERSTATUS          	= new StepString(aOPERSTATUS          	);
		public static readonly StepString siaSTARTDATE           	= new StepString(aSTARTDATE           	);
		public static readonly StepString siaENDDATE             	= new StepString(aENDDATE             	);
		public static readonly StepString siaCADNUM              	= new StepString(aCADNUM              	);
		public static readonly StepString siaIsDelete            	= new StepString(aIsDelete            	);
		public static readonly StepString sichLIVESTATUS         	= new StepString(chLIVESTATUS         	);
		public static readonly StepString sichDIVTYPE            	= new StepString(chDIVTYPE            	);
		public static readonly StepString sipNORMDOC             	= new StepString(pNORMDOC             	);

		#endregion Step Instances

		#region _DIVTYPE
		/// <summary>
		/// Named values 0, 1 and 2 for the DIVTYPE choice name. Nothing here ties them to the field
		/// or validates them.
		/// </summary>
		public static class _DIVTYPE {
			public const int _0 = 0;
			public const int _1 = 1;
			public const int _2 = 2;
		}
		#endregion _DIVTYPE

		#region _LIVESTATUS
		/// <summary>
		/// Named values 0 and 1 for LIVESTATUS, mirroring DEL_ROOM._LiveStatus.
		/// </summary>
		public static class _LIVESTATUS {
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion _LIVESTATUS
	}
}
