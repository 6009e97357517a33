/*
 * Represents one record of the entity IES.V026_KPG as an IESDataObject. Six plain values are read
 * through typed field wrappers, and one linked V006_MEDICAL_TERMS object is read and written
 * through a field's Value. Instances come from the GetInstance overloads, which hand the entity
 * name to BaseObject or to a given Apartment and cast the result. The KernelGetObject overrides
 * return this concrete type. Every field name appears three times, as a constant, in a property
 * and in a StepString, and all three spellings must match.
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
	/// Serializable but holds no instance fields. The linked medical-terms object has no backing
	/// field here and is reached only through Fields.
	/// </summary>
	[Serializable]
	public class V026_KPG : IESDataObject, IFederalDictionary
	{
//***

		#region Static Part
/*-----------------------
* Static Part: begin
*------------------------*/

		public static V026_KPG GetInstance(bool isNew=true, Apartment apartment=null)
		{
			// Whether creation goes through BaseObject or through the apartment depends only on
			// whether apartment is null. Passing a bool literal selects this overload over the
			// object-key one.
			if (apartment == null)
				return (V026_KPG)BaseObject.GetInstance(_Entity, isNew);
			return (V026_KPG)apartment.GetInstance(_Entity, isNew);
		}
		public static V026_KPG GetInstance(object primaryKey, Apartment apartment=null)
		{
			// Key lookup overload. A boxed bool or a null key also binds here, because both are
			// typed as object. A result of another type makes the cast throw.
			if (apartment == null)
				return (V026_KPG)BaseObject.GetInstance(_Entity, primaryKey);
			return (V026_KPG)apartment.GetInstance(_Entity, primaryKey);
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
		public const string aV026KpgID = "V026KpgID";
		/// <summary>
		/// K_KPG, N_KPG and KOEF_Z have no summaries. The getters below type them as string, string
		/// and decimal.
		/// </summary>
		public const string aK_KPG = "K_KPG";
		public const string aN_KPG = "N_KPG";
		public const string aKOEF_Z = "KOEF_Z";
		/// <summary>
		///  Дата включения в справочник
		/// </summary>
		public const string aDATEBEG = "DATEBEG";
		/// <summary>
		///  Дата исключения из справочника, NULL - значение отсутствует 
		/// </summary>
		public const string aDATEEND = "DATEEND";
		/// <summary>
		/// Мастер V026 - Классификатор клинико-профильных групп. 
		/// </summary>
		public const string pV006MedicalTerms = "V006MedicalTerms";
/*---------------------------------
* Attribute names & descriptions: end
*----------------------------------*/
		#endregion

		#region Class attributes

		public const string ObjectDescription = "Классификатор клинико-профильных групп";
	

		/// <summary>
		/// The name GetInstance hands over. It must name this entity, or the casts to V026_KPG
		/// throw InvalidCastException. It equals the literal in the public constructor.
		/// </summary>
		public const string _Entity = "IES.V026_KPG";


	#endregion


//***

		#region Constructors
/*----------------------------
* Constructors: begin
*-----------------------------*/
		public V026_KPG() : base("IES.V026_KPG")
		{
    }
		
		protected V026_KPG(string DataName): base (DataName)
		{
		}

		/// <summary>
		/// Used by the keyed KernelGetObject override. Description, apartment and key go to the
		/// base unchanged.
		/// </summary>
		protected V026_KPG(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Deserialization hook. Nothing is read here, because the class adds no fields of its own.
		/// </summary>
		protected V026_KPG(SerializationInfo info, StreamingContext context): base(info, context)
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
		public GuidField V026KpgID
    {
		  get {return (GuidField) Fields [aV026KpgID];}
    }
		
		public StringField K_KPG
    {
		  get {return (StringField) Fields [aK_KPG];}
    }
		
		public StringField N_KPG
    {
		  get {return (StringField) Fields [aN_KPG];}
    }
		
		/// <summary>
		/// The only DecimalField in these dictionaries. The cast throws if the field registered as
		/// KOEF_Z has another type.
		/// </summary>
		public DecimalField KOEF_Z
    {
		  get {return (DecimalField) Fields [aKOEF_Z];}
    }
		
		/// <summary>
    ///  Дата включения в справочник
    /// </summary>
		public DateTimeField DATEBEG
    {
		  get {return (DateTimeField) Fields [aDATEBEG];}
    }
		
		/// <summary>
    ///  Дата исключения из справочника, NULL - значение отсутствует 
    /// </summary>
		public DateTimeField DATEEND
    {
		  get {return (DateTimeField) Fields [aDATEEND];}
    }
		
		/// <summary>
    /// Мастер V026 - Классификатор клинико-профильных групп. 
    /// </summary>
		public V006_MEDICAL_TERMS V006MedicalTerms
    {
		  // Unlike the getters above, this returns the field's Value rather than the field itself,
		  // cast to V006_MEDICAL_TERMS. A null Value gives null, and a Value of another type
		  // throws.
		  get {return (V006_MEDICAL_TERMS) Fields [pV006MedicalTerms].Value;}
		  // Assigns the linked object straight to the field's Value. No check happens in this
		  // class, so whatever the field does on assignment is all that applies.
		  set {Fields [pV006MedicalTerms].Value = value;}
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
			// Hook override that makes objects built from a description, apartment and key come
			// out as V026_KPG.
			return new V026_KPG(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Copies the current DataName into the new instance.
			return new V026_KPG(DataName);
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
public static readonly StepString siaV026KpgID = new StepString("V026KpgID");
public static readonly StepString siaK_KPG = new StepString("K_KPG");
public static readonly StepString siaN_KPG = new StepString("N_KPG");
public static readonly StepString siaKOEF_Z = new StepString("KOEF_Z");
public static readonly StepString siaDATEBEG = new StepString("DATEBEG");
public static readonly StepString siaDATEEND = new StepString("DATEEND");
/// <summary>
/// The sip prefix pairs with the p-prefixed reference constant, while the sia steps pair with the
/// a-constants. Both kinds hold the bare field name.
/// </summary>
public static readonly StepString sipV006MedicalTerms = new StepString("V006MedicalTerms");
/*-------------------------
* Steps: end
*--------------------------*/
		#endregion

	}
}
