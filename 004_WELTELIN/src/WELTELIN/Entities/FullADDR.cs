/*
 * Typed wrapper for an address-string record of the GEst object layer. Properties look their
 * constant name up in the inherited Fields and cast it. GetInstance creates or loads records
 * through BaseObject or a supplied Apartment, and the KernelGetObject overrides keep created
 * objects of this class.
 */
using System;

using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common;


namespace WELTELIN.Entities {
	[System.SerializableAttribute]
	public class FullADDR : WELTELINDataObject {
		public const string aAOGUID        	= "AOGUID"         	;
		public const string aAddrString    	= "AddrString"     	;
		public const string aAddrID        	= "AddrID"         	;
		public const string aHouseGuid     	= "HouseGuid"      	;
		public const string aActual        	= "Actual"         	;
		public const string ObjectDescription			= "Справочник адресных объектов";
		/// <summary>
		/// Same string as the public constructor's literal, and used by both GetInstance overloads.
		/// </summary>
		public const string _Entity = "WELTELIN.FullADDR";
		
		public FullADDR() : base("WELTELIN.FullADDR") { }

		protected FullADDR(string DataName) : base (DataName) { }

		protected FullADDR(IObjectDescription od, Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }

		/// <summary>
		/// Deserialization constructor that only forwards to the base.
		/// </summary>
		protected FullADDR(SerializationInfo info, StreamingContext context) : base (info, context) { }

		/// <summary>
		/// Base-layer hook returning this class for a given description, Apartment and key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
			return new FullADDR (od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() {
			return new FullADDR(DataName);
		}

		#region Fields

		public GuidField AOGUID {
			get { return (GuidField)Fields[aAOGUID]; }
		}

		public StringField AddrString {
			get { return (StringField)Fields[aAddrString]; }
		}

		/// <summary>
		/// A GuidField here, whereas FullADDR2 stores AddrID as a LongField. Code written against
		/// one class cannot read the other's AddrID with the same type.
		/// </summary>
		public GuidField AddrID {
			get { return (GuidField)Fields[aAddrID]; }
		}

		/// <summary>
		/// A plain GuidField holding the key value, not a linked HOUSE object as in
		/// DEL_ROOM.HouseGUID.
		/// </summary>
		public GuidField HouseGuid {
			get { return (GuidField)Fields[aHouseGuid]; }
		}

		public BoolField Actual {
			get { return (BoolField)Fields[aActual]; }
		}


		#endregion Fields

		#region GetInstance Methods

		/// <summary>
		/// Calling GetInstance() with no arguments resolves to this overload and requests a new
		/// record, because the key overload requires an argument.
		/// </summary>
		public static new FullADDR GetInstance(bool isNew = true, Apartment apartment = null) {
			if (apartment == null)
				return (FullADDR)BaseObject.GetInstance(_Entity, isNew);
			return (FullADDR)apartment.GetInstance(_Entity, isNew);
		}

		public static new FullADDR GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null)
				return (FullADDR)BaseObject.GetInstance(_Entity, primaryKey);
			return (FullADDR)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion GetInstance Methods

		#region Step Instances

		/// <summary>
		/// One StepString per column name, created during static initialization.
		/// </summary>
		public static readonly StepString siaAOGUID        	= new StepString(aAOGUID        	);
		public static readonly StepString siaAddrString    	= new StepString(aAddrString    	);
		public static readonly StepString siaAddrID        	= new StepString(aAddrID        	);
		public static readonly StepString siaHouseGuid     	= new StepString(aHouseGuid     	);
		public static readonly StepString siaActual        	= new StepString(aActual        	);

		#endregion Step Instances
	}
}
