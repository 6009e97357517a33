/*
 * Represents one record of the entity IES.V027_C_ZAB as an IESDataObject with five values: a Guid
 * key, an integer code, a string and two dates. Each value is read as a typed wrapper from the
 * base Fields collection. GetInstance forwards the entity name to BaseObject or to a given
 * Apartment and casts the result. The KernelGetObject overrides create this concrete type. Every
 * field name is repeated in a constant, a getter and a StepString.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Common.Fields;
using GEst.Expression;


namespace IXRARIX.Entities
{
	/// <summary>
	/// No instance fields are declared, so serialization carries only what the base holds.
	/// </summary>
	[Serializable]
	public class V027_C_ZAB : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V027_C_ZAB GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// The choice between global and apartment-scoped creation rests only on apartment
			// being null. GetInstance() with no arguments binds here, with isNew = true.
			if (apartment == null)
				return (V027_C_ZAB)BaseObject.GetInstance(_Entity, isNew);
			return (V027_C_ZAB)apartment.GetInstance(_Entity, isNew);
		}
		public static V027_C_ZAB GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Keyed overload. A null key binds here, not to the bool overload, and a wrongly typed
			// result makes the cast throw.
			if (apartment == null)
				return (V027_C_ZAB)BaseObject.GetInstance(_Entity, primaryKey);
			return (V027_C_ZAB)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV027CZabID = "V027CZabID";
		/// <summary>
		/// None of these four constants has a summary. The getters fix IDCZ as an int, N_CZ as a
		/// string and the two dates as DateTimeFields.
		/// </summary>
		public const string aIDCZ = "IDCZ";
		public const string aN_CZ = "N_CZ";
		public const string aDATEBEG = "DATEBEG";
		public const string aDATEEND = "DATEEND";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Характер заболевания";
	

		/// <summary>
		/// Passed by GetInstance as the entity to create, so it must name this entity. It is the
		/// same literal the public constructor passes to the base.
		/// </summary>
		public const string _Entity = "IES.V027_C_ZAB";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V027_C_ZAB() : base("IES.V027_C_ZAB")
		{
    }
		
		protected V027_C_ZAB(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Used by the keyed KernelGetObject override, which passes description, apartment and key
		/// through unchanged.
		/// </summary>
		protected V027_C_ZAB(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		protected V027_C_ZAB(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V027CZabID
    {
		  get {return (GuidField) Fields [aV027CZabID];}
    }
		
		public IntField IDCZ
    {
		  // IDCZ is an IntField, unlike IDPC in V025_KPC, which is a string. Code that compares
		  // codes across dictionaries has to respect the type.
		  get {return (IntField) Fields [aIDCZ];}
    }
		
		public StringField N_CZ
    {
		  get {return (StringField) Fields [aN_CZ];}
    }
		
		public DateTimeField DATEBEG
    {
		  // The getters return the field wrapper, not a DateTime, so callers work through the
		  // DateTimeField.
		  get {return (DateTimeField) Fields [aDATEBEG];}
    }
		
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
			// Override that makes objects built through this hook come out as V027_C_ZAB.
			return new V027_C_ZAB(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Gives the new object this object's DataName.
			return new V027_C_ZAB(DataName);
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
public static readonly StepString siaV027CZabID = new StepString("V027CZabID");
/// <summary>
/// Repeats the constant aIDCZ's field name verbatim. A renamed field must change here too.
/// </summary>
public static readonly StepString siaIDCZ = new StepString("IDCZ");
public static readonly StepString siaN_CZ = new StepString("N_CZ");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
