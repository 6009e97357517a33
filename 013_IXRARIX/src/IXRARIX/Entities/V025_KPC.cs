/*
 * Represents one record of the entity registered as IES.V025_KPC as an IESDataObject, exposing its
 * five stored values as typed field wrappers looked up by name in the base Fields collection.
 * Callers get instances from the static GetInstance overloads. These pass the entity name either
 * to BaseObject or to a supplied Apartment and cast the result back to this class. The
 * KernelGetObject overrides supply new objects of this concrete type. Each field name is written
 * out three times, as a string constant, in a property getter and in a StepString, so renaming a
 * field means editing all three places.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression ;


namespace IXRARIX.Entities
{
	/// <summary>
	/// Marked serializable, yet the class declares no instance fields of its own, so all its state
	/// lives in the base object's field collection.
	/// </summary>
	[Serializable]
	public class V025_KPC : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V025_KPC GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// A null apartment sends creation to BaseObject, otherwise the apartment creates the
			// object. A bool argument such as GetInstance(false) binds to this overload, and
			// GetInstance() with no arguments also lands here with isNew = true.
			if (apartment == null)
				return (V025_KPC)BaseObject.GetInstance(_Entity, isNew);
			return (V025_KPC)apartment.GetInstance(_Entity, isNew);
		}
		public static V025_KPC GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Same base-or-apartment choice, resolved by primary key. GetInstance(null) binds to
			// this overload, because null cannot convert to bool. The explicit cast throws
			// InvalidCastException if the returned object is not a V025_KPC.
			if (apartment == null)
				return (V025_KPC)BaseObject.GetInstance(_Entity, primaryKey);
			return (V025_KPC)apartment.GetInstance(_Entity, primaryKey);
		}
/*-----------------------
* Static Part: end
*------------------------*/
		#endregion

//***
	
		#region Attribute names & descriptions
/*---------------------------------
* Attribute names & descriptions: begin
*----------------------------------*/
		/// <summary>
		/// PK. 
		/// </summary>
		public const string aV025KpcID = "V025KpcID";
		/// <summary>
		/// BK обязательное, уникальное 
		/// </summary>
		public const string aIDPC = "IDPC";
		/// <summary>
		/// N_PC has no summary. Its getter below fixes it as a StringField, like IDPC.
		/// </summary>
		public const string aN_PC = "N_PC";
		/// <summary>
		/// Дата включения в справочник 
		/// </summary>
		public const string aDATEBEG = "DATEBEG";
		/// <summary>
		/// Дата исключения из справочника 
		/// </summary>
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Классификатор целей посещения";
	

		/// <summary>
		/// GetInstance passes this name, so it must identify this entity: if it named another one,
		/// the casts in GetInstance would throw. The public constructor repeats the same literal
		/// instead of referring to this constant, so the two must be changed together.
		/// </summary>
		public const string _Entity = "IES.V025_KPC";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V025_KPC() : base("IES.V025_KPC")
		{
    }
		
		/// <summary>
		/// Used by the parameterless KernelGetObject to give a new object the current object's
		/// DataName.
		/// </summary>
		protected V025_KPC(string DataName): base (DataName)
		{
		}

		protected V025_KPC(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization constructor. It only forwards to the base, since this class adds no
		/// instance fields to restore.
		/// </summary>
		protected V025_KPC(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

/*----------------------------
* Constructors: end
*-----------------------------*/
		#endregion

//***

		#region Public properties
/*------------------------------------
* Public properties: begin
*-------------------------------------*/
		
		/// <summary>
    /// PK. 
    /// </summary>
		public GuidField V025KpcID
    {
		  // Each getter indexes Fields by its attribute constant and casts. The cast throws if the
		  // field registered under that name is not a GuidField.
		  get {return (GuidField) Fields [aV025KpcID];}
    }
		
		/// <summary>
    /// BK обязательное, уникальное 
    /// </summary>
		public StringField IDPC
    {
		  // The code is a StringField here, whereas the code fields IDCZ, IDVN and IDMET in the
		  // other dictionaries are IntFields.
		  get {return (StringField) Fields [aIDPC];}
    }
		
		public StringField N_PC
    {
		  get {return (StringField) Fields [aN_PC];}
    }
		
		/// <summary>
    /// Дата включения в справочник 
    /// </summary>
		public DateTimeField DATEBEG
    {
		  get {return (DateTimeField) Fields [aDATEBEG];}
    }
		
		/// <summary>
    /// Дата исключения из справочника 
    /// </summary>
		public DateTimeField DATEEND
    {
		  get {return (DateTimeField) Fields [aDATEEND];}
    }
/*------------------------------------
* Public properties: end
*-------------------------------------*/
		#endregion

//***

		#region Interception of GetFields()
/*-----------------------------------------
* Get Interception of GetFields(): begin
*------------------------------------------*/

		protected override BaseObject KernelGetObject(IObjectDescription od,  Apartment apartment, object pkValue)
		{
			// Override that returns a V025_KPC built from the given description, apartment and
			// key, so any caller of this hook receives this concrete type rather than a bare
			// BaseObject.
			return new V025_KPC(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Passes this object's DataName, not the _Entity constant, to the new instance.
			return new V025_KPC(DataName);
		}
/*-----------------------------------------
* Get Interception of GetFields(): end
*------------------------------------------*/
	#endregion      

//***

		#region Steps
/*-------------------------
* Steps: begin
*--------------------------*/
public static readonly StepString siaV025KpcID = new StepString("V025KpcID");
/// <summary>
/// Each StepString holds the bare field name of the matching a-constant verbatim. Keep them
/// identical when a field is renamed.
/// </summary>
public static readonly StepString siaIDPC = new StepString("IDPC");
public static readonly StepString siaN_PC = new StepString("N_PC");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
