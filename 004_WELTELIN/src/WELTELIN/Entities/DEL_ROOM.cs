/*
 * Wraps one room record of the GEst object layer as a typed class. String constants name its
 * columns, and each property looks its name up in the inherited Fields collection and casts the
 * result to a field type. HouseGUID and Normdoc instead read and write a linked object through the
 * field's Value. The static GetInstance overloads create or load records through BaseObject or
 * through a given Apartment, and the KernelGetObject overrides let the base layer build instances
 * of this class. StepString instances and the _LiveStatus codes give other code ready-made names
 * and values.
 */
using System;

using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common;


namespace WELTELIN.Entities {
	/// <summary>
	/// Constant prefixes follow the property kind: 'a' backs a plain typed field, 'ch' the
	/// ChoiceField, and 'p' a linked-object property. The StepString fields below reuse the same
	/// prefixes after 'si'.
	/// </summary>
	[System.SerializableAttribute]
	public class DEL_ROOM : WELTELINDataObject {
		public const string aRoomID                	= "RoomID"                	;
		public const string aRoomGUID              	= "RoomGUID"              	;
		public const string aREGIONCODE            	= "REGIONCODE"            	;
		public const string aFLATNUMBER            	= "FLATNUMBER"            	;
		public const string aFLATTYPE              	= "FLATTYPE"              	;
		public const string aROOMNUMBER            	= "ROOMNUMBER"            	;
		public const string aROOMTYPE              	= "ROOMTYPE"              	;
		public const string aPOSTALCODE            	= "POSTALCODE"            	;
		public const string aUPDATEDATE            	= "UPDATEDATE"            	;
		public const string aPREVID                	= "PREVID"                	;
		public const string aNEXTID                	= "NEXTID"                	;
		public const string aStartDate             	= "StartDate"             	;
		public const string aEndDate               	= "EndDate"               	;
		public const string aCadNum                	= "CadNum"                	;
		public const string aIsDelete              	= "IsDelete"              	;
		public const string chLiveStatus           	= "LiveStatus"            	;
		public const string pHouseGUID             	= "HouseGUID"             	;
		public const string pNormdoc               	= "Normdoc"               	;
		public const string ObjectDescription			= "Сведения по помещениям";
		/// <summary>
		/// Passed as the entity name in both GetInstance overloads. It is the same string as the
		/// literal in the public constructor, so the two must change together.
		/// </summary>
		public const string _Entity = "WELTELIN.DEL_ROOM";
		
		public DEL_ROOM() : base("WELTELIN.DEL_ROOM") { }

		/// <summary>
		/// KernelGetObject() uses this to make a blank instance under this object's current
		/// DataName rather than the fixed literal.
		/// </summary>
		protected DEL_ROOM(string DataName) : base (DataName) { }

		/// <summary>
		/// The three-argument KernelGetObject uses this and forwards the description, Apartment and
		/// key unchanged.
		/// </summary>
		protected DEL_ROOM(IObjectDescription od, Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }

		/// <summary>
		/// Runtime deserialization constructor. It forwards both arguments to the base and restores
		/// nothing itself.
		/// </summary>
		protected DEL_ROOM(SerializationInfo info, StreamingContext context) : base (info, context) { }

		/// <summary>
		/// Hook that returns a new DEL_ROOM, so an object built here is of this class wherever the
		/// base layer calls it.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
			return new DEL_ROOM (od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() {
			return new DEL_ROOM(DataName);
		}

		#region Fields

		/// <summary>
		/// Each field property looks up Fields on every call and casts the result. If the field
		/// stored under the name has another type, the cast throws InvalidCastException.
		/// </summary>
		public GuidField RoomID {
			get { return (GuidField)Fields[aRoomID]; }
		}

		public GuidField RoomGUID {
			get { return (GuidField)Fields[aRoomGUID]; }
		}

		public StringField REGIONCODE {
			get { return (StringField)Fields[aREGIONCODE]; }
		}

		public StringField FLATNUMBER {
			get { return (StringField)Fields[aFLATNUMBER]; }
		}

		public IntField FLATTYPE {
			get { return (IntField)Fields[aFLATTYPE]; }
		}

		public StringField ROOMNUMBER {
			get { return (StringField)Fields[aROOMNUMBER]; }
		}

		public StringField ROOMTYPE {
			get { return (StringField)Fields[aROOMTYPE]; }
		}

		public StringField POSTALCODE {
			get { return (StringField)Fields[aPOSTALCODE]; }
		}

		public DateTimeField UPDATEDATE {
			get { return (DateTimeField)Fields[aUPDATEDATE]; }
		}

		public GuidField PREVID {
			get { return (GuidField)Fields[aPREVID]; }
		}

		public GuidField NEXTID {
			get { return (GuidField)Fields[aNEXTID]; }
		}

		public DateTimeField StartDate {
			get { return (DateTimeField)Fields[aStartDate]; }
		}

		public DateTimeField EndDate {
			get { return (DateTimeField)Fields[aEndDate]; }
		}

		public StringField CadNum {
			get { return (StringField)Fields[aCadNum]; }
		}

		public BoolField IsDelete {
			get { return (BoolField)Fields[aIsDelete]; }
		}

		/// <summary>
		/// The integer constants for this name are grouped in _LiveStatus at the end of the class.
		/// </summary>
		public ChoiceField LiveStatus {
			get { return (ChoiceField)Fields[chLiveStatus]; }
		}

		/// <summary>
		/// The getter returns the linked HOUSE from the field's Value, and the setter stores into
		/// Value. A null Value casts to null, while a Value of another type throws
		/// InvalidCastException.
		/// </summary>
		public HOUSE HouseGUID {
			get { return (HOUSE)Fields[pHouseGUID].Value; }
			set {  Fields[pHouseGUID].Value = value;}
		}

		/// <summary>
		/// Same Value-based access as HouseGUID, for the linked NORMDOC.
		/// </summary>
		public NORMDOC Normdoc {
			get { return (NORMDOC)Fields[pNormdoc].Value; }
			set { Fields[pNormdoc].Value = value;}
		}


		#endregion Fields

		#region GetInstance Methods

		/// <summary>
		/// Hides the inherited static GetInstance with a typed one. GetInstance() with no arguments
		/// resolves here because the other overload requires a key, and it asks for a new record by
		/// default.
		/// </summary>
		public static new DEL_ROOM GetInstance(bool isNew = true, Apartment apartment = null) {
			// With no Apartment the static BaseObject factory is used; otherwise the given
			// Apartment serves the request.
			if (apartment == null)
				return (DEL_ROOM)BaseObject.GetInstance(_Entity, isNew);
			return (DEL_ROOM)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key. A bool argument binds to the overload above instead, because bool
		/// matches more exactly than object.
		/// </summary>
		public static new DEL_ROOM GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null)
				return (DEL_ROOM)BaseObject.GetInstance(_Entity, primaryKey);
			return (DEL_ROOM)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion GetInstance Methods

		#region Step Instances

		/// <summary>
		/// One StepString per column constant, built once during static initialization from the
		/// same string.
		/// </summary>
		public static readonly StepString siaRoomID                	= new StepString(aRoomID                	);
		public static readonly StepString siaRoomGUID              	= new StepString(aRoomGUID              	);
		public static readonly StepString siaREGIONCODE            	= new StepString(aREGIONCODE            	);
		public static readonly StepString siaFLATNUMBER            	= new StepString(aFLATNUMBER            	);
		public static readonly StepString siaFLATTYPE              	= new StepString(aFLATTYPE              	);
		public static readonly StepString siaROOMNUMBER            	= new StepString(aROOMNUMBER            	);
		public static readonly StepString siaROOMTYPE              	= new StepString(aROOMTYPE              	);
		public static readonly StepString siaPOSTALCODE            	= new StepString(aPOSTALCODE            	);
		public static readonly StepString siaUPDATEDATE            	= new StepString(aUPDATEDATE            	);
		public static readonly StepString siaPREVID                	= new StepString(aPREVID                	);
		public static readonly StepString siaNEXTID                	= new StepString(aNEXTID                	);
		public static readonly StepString siaStartDate             	= new StepString(aStartDate             	);
		public static readonly StepString siaEndDate               	= new StepString(aEndDate               	);
		public static readonly StepString siaCadNum                	= new StepString(aCadNum                	);
		public static readonly StepString siaIsDelete              	= new StepString(aIsDelete              	);
		public static readonly StepString sichLiveStatus           	= new StepString(chLiveStatus           	);
		public static readonly StepString sipHouseGUID             	= new StepString(pHouseGUID             	);
		public static readonly StepString sipNormdoc               	= new StepString(pNormdoc               	);

		#endregion Step Instances

		#region _LiveStatus
		/// <summary>
		/// Named values 0 and 1 grouped under the LiveStatus name. This class does not check the
		/// ChoiceField against them.
		/// </summary>
		public static class _LiveStatus {
			public const int _0 = 0;
			public const int _1 = 1;
		}
		#endregion _LiveStatus
	}
}
