/*
 * Typed wrapper for a second address-string record of the GEst object layer. It keeps the GUID
 * columns of FullADDR and adds long-typed identifiers. Each property casts the Fields entry under
 * its constant name. GetInstance routes creation or loading through BaseObject or a passed
 * Apartment, and the KernelGetObject overrides make the base layer produce FullADDR2 objects.
 */
using System;

using System.Runtime.Serialization;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Common;


namespace WELTELIN.Entities {
	[System.SerializableAttribute]
	public class FullADDR2 : WELTELINDataObject {
		public const string aAOGUID      	= "AOGUID"       	;
		/// <summary>
		/// Besides the GUID keys, this class carries long identifiers AOID and HouseID, and its
		/// AddrID is a long rather than a Guid.
		/// </summary>
		public const string aAOID        	= "AOID"         	;
		public const string aAddrString  	= "AddrString"   	;
		public const string aAddrID      	= "AddrID"       	;
		public const string aHouseGuid   	= "HouseGuid"    	;
		public const string aHouseID     	= "HouseID"      	;
		public const string aActual      	= "Actual"       	;
		public const string ObjectDescription			= "Справочник адресных объектов 2";
		/// <summary>
		/// Matches the public constructor's literal and is the name used by both GetInstance
		/// overloads.
		/// </summary>
		public const string _Entity = "WELTELIN.FullADDR2";
		
		public FullADDR2() : base("WELTELIN.FullADDR2") { }

		/// <summary>
		/// KernelGetObject() passes this object's DataName here, so a blank copy keeps the name
		/// this one has.
		/// </summary>
		protected FullADDR2(string DataName) : base (DataName) { }

		protected FullADDR2(IObjectDescription od, Apartment apartment, object pkValue) : base (od, apartment, pkValue) { }

		protected FullADDR2(SerializationInfo info, StreamingContext context) : base (info, context) { }

		/// <summary>
		/// Base-layer hook that builds a FullADDR2 for a known description and key.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue) {
			return new FullADDR2 (od, apartment, pkValue);
		}

		protected override BaseObject KernelGetObject() {
			return new FullADDR2(DataName);
		}

		#region Fields

		public GuidField AOGUID {
			get { return (GuidField)Fields[aAOGUID]; }
		}

		/// <summary>
		/// Like every field property here, it looks up Fields on each call. A field of another type
		/// under "AOID" throws InvalidCastException.
		/// </summary>
		public LongField AOID {
			get { return (LongField)Fields[aAOID]; }
		}

		public StringField AddrString {
			get { return (StringField)Fields[aAddrString]; }
		}

		/// <summary>
		/// LongField, unlike FullADDR.AddrID, which is a GuidField under the same column name.
		/// </summary>
		public LongField AddrID {
			get { return (LongField)Fields[aAddrID]; }
		}

		public GuidField HouseGuid {
			get { return (GuidField)Fields[aHouseGuid]; }
		}

		public LongField HouseID {
			get { return (LongField)Fields[aHouseID]; }
		}

		public BoolField Actual {
			get { return (BoolField)Fields[aActual]; }
		}


		#endregion Fields

		#region GetInstance Methods

		/// <summary>
		/// Without an Apartment the static BaseObject factory serves the request; with one, that
		/// Apartment does.
		/// </summary>
		public static new FullADDR2 GetInstance(bool isNew = true, Apartment apartment = null) {
			if (apartment == null)
				return (FullADDR2)BaseObject.GetInstance(_Entity, isNew);
			return (FullADDR2)apartment.GetInstance(_Entity, isNew);
		}

		/// <summary>
		/// Loads by primary key. Note that a bool argument binds to the isNew overload instead.
		/// </summary>
		public static new FullADDR2 GetInstance(object primaryKey, Apartment apartment = null) {
			if (apartment == null)
				return (FullADDR2)BaseObject.GetInstance(_Entity, primaryKey);
			return (FullADDR2)apartment.GetInstance(_Entity, primaryKey);
		}

		#endregion GetInstance Methods

		#region Step Instances

		/// <summary>
		/// One StepString per column constant, each built once from the same string.
		/// </summary>
		public static readonly StepString siaAOGUID      	= new StepString(aAOGUID      	);
		public static readonly StepString siaAOID        	= new StepString(aAOID        	);
		public static readonly StepString siaAddrString  	= new StepString(aAddrString  	);
		public static readonly StepString siaAddrID      	= new StepString(aAddrID      	);
		public static readonly StepString siaHouseGuid   	= new StepString(aHouseGuid   	);
		public static readonly StepString siaHouseID     	= new StepString(aHouseID     	);
		public static readonly StepString siaActual      	= new StepString(aActual      	);

		#endregion Step Instances
	}
}
